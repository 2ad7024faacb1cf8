// Stand-in for the INI-file calls of Windows' kernel32.dll (GetPrivateProfileString, WritePrivateProfileString),
// which are the host's and not on Linux. Same contract: sections and keys match without regard to case, a value
// is read trimmed and without enclosing quotes, and the read returns the count of characters copied (the default
// when the key is missing; at most size - 1, a longer value is cut). The write replaces the key's line, or adds
// the key at the end of its section, or adds the section at the end of the file, keeps every other line, and
// returns non-zero on success. The file is read and written in the system's default encoding, as the ANSI calls do,
// and written without a byte-order mark.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Kernel32Ini
{
    public static class Kernel32
    {
        public static int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath)
        {
            string strValue = def ?? "";
            if (File.Exists(filePath))
            {
                List<string> lstLines = ReadLines(filePath, out string strNewLine);
                int iLine = FindKey(lstLines, section, key, out int iSectionEnd);
                if (iLine >= 0)
                {
                    string strLine = lstLines[iLine];
                    strValue = strLine.Substring(strLine.IndexOf('=') + 1).Trim();
                    if (strValue.Length >= 2 && (strValue[0] == '"' || strValue[0] == '\'') && strValue[strValue.Length - 1] == strValue[0])
                        strValue = strValue.Substring(1, strValue.Length - 2);
                }
            }
            if (size <= 0)
                return 0;
            if (strValue.Length > size - 1)
                strValue = strValue.Substring(0, size - 1);
            retVal.Clear().Append(strValue);
            return strValue.Length;
        }

        public static long WritePrivateProfileString(string section, string key, string val, string filePath)
        {
            try
            {
                string strNewLine = Environment.NewLine;
                List<string> lstLines = File.Exists(filePath) ? ReadLines(filePath, out strNewLine) : new List<string>();
                int iLine = FindKey(lstLines, section, key, out int iSectionEnd);
                string strLine = key + "=" + val;
                if (iLine >= 0)
                    lstLines[iLine] = strLine;
                else if (iSectionEnd >= 0)
                    lstLines.Insert(iSectionEnd, strLine);
                else
                    lstLines.AddRange(new[] { "[" + section + "]", strLine });
                File.WriteAllBytes(filePath, Encoding.Default.GetBytes(string.Join(strNewLine, lstLines) + strNewLine));
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        private static List<string> ReadLines(string filePath, out string strNewLine)
        {
            string strText = File.ReadAllText(filePath, Encoding.Default);
            strNewLine = strText.Contains("\r\n") ? "\r\n" : "\n";
            List<string> lstLines = new List<string>(strText.Split(new[] { strNewLine }, StringSplitOptions.None));
            if (lstLines.Count > 0 && lstLines[lstLines.Count - 1].Length == 0)
                lstLines.RemoveAt(lstLines.Count - 1);
            return lstLines;
        }

        /// <summary>
        /// The line of the key in the section, or -1; iSectionEnd is where a new key of the
        /// section goes (after its last non-empty line), or -1 when there is no such section.
        /// </summary>
        private static int FindKey(List<string> lstLines, string section, string key, out int iSectionEnd)
        {
            bool bInSection = false;
            iSectionEnd = -1;
            for (int i = 0; i < lstLines.Count; i++)
            {
                string strLine = lstLines[i].Trim();
                if (strLine.StartsWith("[") && strLine.IndexOf(']') > 0)
                {
                    if (bInSection)
                        return -1;
                    bInSection = string.Equals(strLine.Substring(1, strLine.IndexOf(']') - 1).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                        iSectionEnd = i + 1;
                }
                else if (bInSection && strLine.Length > 0)
                {
                    iSectionEnd = i + 1;
                    int iEq = strLine.IndexOf('=');
                    if (iEq > 0 && string.Equals(strLine.Substring(0, iEq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }
            return -1;
        }
    }
}
