// Stand-in for the bank's CyberArk file-transfer client: the program that 006 runs as an account's "PathSafe", with the
// path of one of its services ini files (services/*.ini beside it) as argument. The bank's safe is the folder Vault
// beside it. Given an upload ini (ActionType=2) it moves the files matching FilePattern in FolderName (the "To Bank"
// folder) into Vault/<SafeName>, writes "<dd/MM/yyyy HH:mm:ss> Distributing file from <file>" for each to
// logs/<Name>.log beside it, and leaves the bank's answer, <file name>.HTM, in the FolderName of the download ini
// (ActionType=1, the "From Bank" folder). A download ini has nothing more to fetch. The ini files are windows-1255.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

static class Program
{
    static readonly Encoding s_hebrew = Encoding.GetEncoding(1255);
    static readonly string s_home = AppDomain.CurrentDomain.BaseDirectory;

    static Dictionary<string, string> ReadIni(string file) =>
        File.ReadAllLines(file, s_hebrew).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
            .GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.First()[1].Trim());

    static string Folder(string name) => Path.Combine(s_home, name.Replace('\\', Path.DirectorySeparatorChar));

    static int Main(string[] args)
    {
        Dictionary<string, string> ini = ReadIni(args[0]);
        if (ini["ActionType"] != "2")
            return 0;
        Dictionary<string, string> download = Directory.GetFiles(Path.Combine(s_home, "services"), "*.ini").Select(ReadIni)
            .FirstOrDefault(s => s.ContainsKey("ActionType") && s["ActionType"] == "1");
        string vault = Directory.CreateDirectory(Path.Combine(s_home, "Vault", ini["SafeName"])).FullName;
        string log = Path.Combine(Directory.CreateDirectory(Path.Combine(s_home, "logs")).FullName, ini["Name"] + ".log");
        foreach (string file in Directory.GetFiles(Folder(ini["FolderName"]), ini["FilePattern"]))
        {
            string name = Path.GetFileName(file);
            long size = new FileInfo(file).Length;
            File.Copy(file, Path.Combine(vault, name), true);
            File.Delete(file);
            File.AppendAllText(log, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) +
                " Distributing file from " + file + " to safe " + ini["SafeName"] + "\r\n", s_hebrew);
            if (download != null)
                File.WriteAllText(Path.Combine(Folder(download["FolderName"]), name + ".HTM"),
                    "<html><body>" + ini["SafeName"] + ": received " + name + ", " + size + " bytes</body></html>");
        }
        return 0;
    }
}
