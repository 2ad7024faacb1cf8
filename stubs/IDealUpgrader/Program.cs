// Stand-in for the scanner maker's firmware upgrader IDealUpgrader*.exe, which PRIRENIX_UpdateIDFW (004) runs
// and waits for. It updates no device: it waits the seconds given as its first argument (default 5) and ends.
using System;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int iSeconds = (args.Length > 0) ? int.Parse(args[0]) : 5;
        Console.WriteLine("IDealUpgrader stand-in: waiting " + iSeconds + " s");
        Thread.Sleep(iSeconds * 1000);
        return 0;
    }
}
