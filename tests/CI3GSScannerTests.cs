using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalriNia;
using PRIRENIX;
using Xunit;

/// <summary>CI3GS (011): the scanners (VX family and CM reader) from the main window, behind the licence check.</summary>
public class CI3GSScannerTests
{
    /// <summary>A working folder with the sample config (scanner type as given) and the VX device's list.</summary>
    static string Station(string name, string strScannerType, params string[] astrDevice)
    {
        string dir = TestUtil.NewDir(name);
        string strCfg = File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml")).Replace("<ScannerType>VisionX</ScannerType>", "<ScannerType>" + strScannerType + "</ScannerType>");
        File.WriteAllText(Path.Combine(dir, "CI3GS_Config.xml"), strCfg);
        File.WriteAllText(Path.Combine(dir, "PRIRENIX.ini"), File.ReadAllText(Path.Combine(TestUtil.BinDir, "PRIRENIX.ini")).Replace("AppEn=1", "AppEn=0"));
        if (astrDevice.Length > 0) File.WriteAllLines(Path.Combine(dir, "VXScanner.txt"), astrDevice);
        Directory.SetCurrentDirectory(dir);
        FileConfig.Gen_strFileName = @".\CI3GS_Config.xml";
        return dir;
    }

    static frmMain Loaded()
    {
        frmMain frm = new frmMain();
        frm.Show();   // its Load: config, init
        return frm;
    }

    static bool Pump(Func<bool> until, int iMs = 5000)
    {
        var sw = Stopwatch.StartNew();
        while (!until() && sw.ElapsedMilliseconds < iMs) { Application.DoEvents(); Thread.Sleep(10); }
        return until();
    }

    class Log : TraceListener
    {
        public readonly List<string> Lines = new List<string>();
        public override void Write(string s) { lock (Lines) Lines.Add(s); }
        public override void WriteLine(string s) { lock (Lines) Lines.Add(s); }
        public bool Has(string s) { lock (Lines) return Lines.Any(l => l.Contains(s)); }
        public int Count(string s) { lock (Lines) return Lines.Count(l => l.Contains(s)); }
    }

    static string Status(frmMain frm, string name) => TestUtil.Get<ToolStripStatusLabel>(frm, name).Text;

    [Fact]
    public void VX_ConnectShowsTheDevice_FeedsItsDocuments_Disconnect()
    {
        Station("vx_connect", "VisionX", "type=VX", "serial=VX0000001", "firmware=Rel.02.001", "printer=inkjet", "head=in",
                "doc=:0000001234<12:34511>0000567890<;;", "doc=:0000001235<12:34511>0000567890<;;");
        Log log = new Log(); Trace.Listeners.Add(log);
        try
        {
            frmMain frm = Loaded();
            TestUtil.Get<Button>(frm, "btnVXConnect").PerformClick();
            Assert.Equal("Device Info: VX (SN VX0000001, FW Rel.02.001).", Status(frm, "stst_lblDevInfo"));
            Assert.True(Pump(() => log.Count("sclsVXOpr_EvtDlgt_DocReady]: End") >= 2));
            TestUtil.Get<Button>(frm, "btnVXDisconnect").PerformClick();
            Assert.Equal("No Device Info...", Status(frm, "stst_lblDevInfo"));
            frm.Close();
        }
        finally { Trace.Listeners.Remove(log); foreach (var l in log.Lines) Console.WriteLine(l); }
    }
}
