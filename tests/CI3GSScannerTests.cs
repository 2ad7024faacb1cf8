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

    /// <summary>While it stands, each message box the test's loop shows is noted (its caption) and closed.</summary>
    sealed class Boxes : IDisposable
    {
        public readonly List<string> Captions = new List<string>();
        readonly System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer { Interval = 50 };
        public Boxes() { m_tmr.Tick += OnTick; m_tmr.Start(); }
        void OnTick(object s, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName.Contains("MessageBox")).ToArray())
            {
                Captions.Add(f.Text);
                f.Close();
            }
        }
        public void Dispose() { m_tmr.Dispose(); }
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

    /// <summary>The CM stand-in on a pseudo-terminal pair made by socat; CMIfc's port setting points at the other end.</summary>
    sealed class CMDevice : IDisposable
    {
        readonly Process m_socat, m_device;

        public CMDevice(params string[] astrDocs)
        {
            string dir = TestUtil.NewDir("cm");
            File.WriteAllLines(Path.Combine(dir, "documents.txt"), astrDocs);
            CM_Interface.CMIfc.CM_strPortName = Path.Combine(dir, "ttyCM");
            m_socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={dir}/ttyCM pty,raw,echo=0,link={dir}/ttyCM.dev") { UseShellExecute = false });
            for (int i = 0; (i < 50) && !File.Exists(dir + "/ttyCM.dev"); i++) Thread.Sleep(100);
            var opened = new ManualResetEventSlim();
            m_device = new Process { StartInfo = new ProcessStartInfo("mono", $"{Path.Combine(TestUtil.BinDir, "CMDevice.exe")} {dir}/ttyCM.dev {dir}/documents.txt") { UseShellExecute = false, RedirectStandardOutput = true } };
            m_device.OutputDataReceived += (s, e) => opened.Set();
            m_device.Start();
            m_device.BeginOutputReadLine();
            Assert.True(opened.Wait(10000), "the stand-in opens its end");
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_device, m_socat })
                try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
        }
    }

    [Fact]
    public void CM_ConnectShowsTheReader_FeedsItsDocuments()
    {
        Station("cm_connect", "CM");
        Log log = new Log(); Trace.Listeners.Add(log);
        try
        {
            using (new CMDevice(":0000001234<12:34511>0000567890<", ":0000001235<12:34511>0000567890<"))
            {
                frmMain frm = Loaded();
                TestUtil.Get<Button>(frm, "btnVXConnect").PerformClick();
                Assert.Equal("Device Info: ChequeMate (CM2).", Status(frm, "stst_lblDevInfo"));
                Assert.True(Pump(() => log.Count("sclsVXOpr_EvtDlgt_DocReady]: End") >= 2));
                TestUtil.Get<Button>(frm, "btnVXDisconnect").PerformClick();
                Assert.Equal("No Device Info...", Status(frm, "stst_lblDevInfo"));
                frm.Close();
            }
        }
        finally { Trace.Listeners.Remove(log); foreach (var l in log.Lines) Console.WriteLine(l); }
    }

    [Fact]
    public void VX_Errors_Feeding40Restarts_JamShowsItsTextAndEjects()
    {
        Station("vx_errors", "VisionX", "type=VS", "serial=VS0000002", "firmware=Rel.03", "printer=none",
                "err=40;Feeding stopped", "doc=:0000001234<12:34511>0000567890<;;", "err=7;Document jammed");
        Log log = new Log(); Trace.Listeners.Add(log);
        try
        {
            using (Boxes boxes = new Boxes())
            {
                frmMain frm = Loaded();
                TestUtil.Get<Button>(frm, "btnVXConnect").PerformClick();
                Assert.True(Pump(() => log.Has("sclsVXOpr_EvtDlgt_DocReady]: Start(Doc 1)")));   // fed again after 40
                Assert.Empty(boxes.Captions);
                Assert.True(Pump(() => boxes.Captions.Count == 1));
                Assert.Equal("[CI3SG]: שגיאה...", boxes.Captions[0]);
                Assert.Equal("Doc Jam...", Status(frm, "stst_lblStatus"));
                Assert.True(log.Has("[frmMain-btnEject_Click]: Eject Done."));
                string strDoc = TestUtil.Get<Label>(TestUtil.Get<Form>(frm, "m_frmDevErrTyp"), "lblErrDescDoc").Text;
                Assert.Contains("מסמך תקוע", strDoc);
                Assert.Contains("(Document jammed)", strDoc);
                frm.Close();
            }
        }
        finally { Trace.Listeners.Remove(log); }
    }
}
