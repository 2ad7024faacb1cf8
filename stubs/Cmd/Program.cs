// Stand-in for Windows' command interpreter cmd.exe, which is the host's and not on Linux. "Cmd.exe /c <file>"
// runs the batch file's lines with the shell (/bin/sh, fed the file on its input, in the current folder) and
// ends with the shell's exit code, as cmd ends with the batch's. The batch file is read through Mono, so a
// Windows-form path (backslashes, other letter case) is found under MONO_IOMAP=all.
using System;
using System.Diagnostics;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        int iCmd = Array.FindIndex(args, a => a.Equals("/c", StringComparison.OrdinalIgnoreCase));
        if (iCmd < 0 || iCmd + 1 >= args.Length)
        {
            Console.Error.WriteLine("cmd stand-in: only \"/c <batch file>\" is supported");
            return 1;
        }
        string strBatch = File.ReadAllText(string.Join(" ", args, iCmd + 1, args.Length - iCmd - 1));

        ProcessStartInfo psi = new ProcessStartInfo("/bin/sh", "-s");
        psi.UseShellExecute = false;
        psi.RedirectStandardInput = true;
        using (Process sh = Process.Start(psi))
        {
            sh.StandardInput.Write(strBatch.Replace("\r\n", "\n"));
            sh.StandardInput.Close();
            sh.WaitForExit();
            return sh.ExitCode;
        }
    }
}
