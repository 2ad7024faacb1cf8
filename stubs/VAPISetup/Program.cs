// Stand-in for the scanner maker's scanner-API (VX/IDeal-API) installer, which frmVAPI of the installation
// wizard runs (directly, or from the package's batch file) and waits for. It installs no driver: it waits the
// seconds given as its second argument (default 1) and ends with the exit code given as its first (default 0).
using System;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int iExitCode = (args.Length > 0) ? int.Parse(args[0]) : 0;
        int iSeconds = (args.Length > 1) ? int.Parse(args[1]) : 1;
        Console.WriteLine("Scanner-API installer stand-in: waiting " + iSeconds + " s, exit code " + iExitCode);
        Thread.Sleep(iSeconds * 1000);
        return iExitCode;
    }
}
