using System;
using System.Collections.Generic;
using System.IO;

namespace Ini
{
    /// <summary>
    /// Reads and writes "[Section]" / "Key=Value" files as the Windows profile calls do (names without
    /// case, ';' comments), in managed code.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Sets Key in Section, adding the section or the key where missing; the file is made if needed.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int iSection = -1, iEnd = lines.Count;
            for (int i = 0; i < lines.Count; i++)
            {
                string s = lines[i].Trim();
                if (s.StartsWith("["))
                {
                    if (iSection >= 0) { iEnd = i; break; }
                    if (string.Equals(s.TrimStart('[').TrimEnd(']').Trim(), Section, StringComparison.OrdinalIgnoreCase)) { iSection = i; }
                }
                else if (iSection >= 0 && bIsKey(s, Key))
                {
                    lines[i] = Key + "=" + Value;
                    File.WriteAllLines(path, lines);
                    return;
                }
            }
            if (iSection < 0)
            {
                lines.Add("[" + Section + "]");
                iEnd = lines.Count;
            }
            lines.Insert(iEnd, Key + "=" + Value);
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// The value of Key in Section, or "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) { return ""; }
            bool bInSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string s = line.Trim();
                if (s.StartsWith("["))
                {
                    bInSection = string.Equals(s.TrimStart('[').TrimEnd(']').Trim(), Section, StringComparison.OrdinalIgnoreCase);
                }
                else if (bInSection && bIsKey(s, Key))
                {
                    return s.Substring(s.IndexOf('=') + 1).Trim();
                }
            }
            return "";
        }

        private static bool bIsKey(string strLine, string Key)
        {
            int iEq = strLine.IndexOf('=');
            return !strLine.StartsWith(";") && iEq > 0 && string.Equals(strLine.Substring(0, iEq).Trim(), Key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
