using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CI3RC;
using CM_Interface;
using PRIRENIX;
using Xunit;

/// <summary>
/// CI3GS (011): the scanners from the main window's buttons, behind the licence check: the VX family through its
/// stand-in (VXScanner.txt in the station), the CM reader through its stand-in on a pseudo-terminal.
/// </summary>
public class CI3GSScannerTests : IDisposable
{
    const string c_strDoc1 = ":0000001234<12:34511>0000567890<", c_strDoc2 = ":0000001235<12:34511>0000567891<";
    const string c_strChq1 = "Cheque-Details OK (Bank=\"12\", Branch=\"345\", Op=\"11\", Acc=\"0000567890\", Chq=\"0000001234\")";
    const string c_strChq2 = "Cheque-Details OK (Bank=\"12\", Branch=\"345\", Op=\"11\", Acc=\"0000567891\", Chq=\"0000001235\")";

    readonly Log m_log = new Log();
    readonly List<Form> m_forms = new List<Form>();

    public CI3GSScannerTests() { Trace.Listeners.Add(m_log); }

    public void Dispose()
    {
        foreach (Form f in m_forms) { f.Close(); f.Dispose(); }
        Trace.Listeners.Remove(m_log);
        WindowsFormsSynchronizationContext.AutoInstall = true;
        frmMain.m_License_eDocCheckEn = LicenseDocCheckEnTypes.Disabled;
        // The flow without its dialog leaves the dialog's (static) mode at partial, read-only.
        frmChequeDetails.DlgOprMode_eFieldsDispTyp = frmChequeDetails.DlgOprMode_FieldDispTypes.Full;
        frmChequeDetails.DlgOprMode_eFieldsEditEn = true;
    }

    class Log : TraceListener
    {
        readonly List<string> m_lines = new List<string>();
        public override void Write(string s) { lock (m_lines) m_lines.Add(s); }
        public override void WriteLine(string s) { Write(s); }
        public bool Has(string s) { lock (m_lines) return m_lines.Any(l => l.Contains(s)); }
    }

    /// <summary>
    /// While it stands, each message box the test's loop shows is noted (its caption) and closed, and each other
    /// visible dialog goes to onDialog (a timer of the test's thread: Mono raises Idle on every thread's loop).
    /// </summary>
    sealed class Boxes : IDisposable
    {
        public readonly List<string> Captions = new List<string>();
        readonly System.Windows.Forms.Timer m_tmr = new System.Windows.Forms.Timer { Interval = 50 };
        readonly Action<Form> m_onDialog;
        public Boxes(Action<Form> onDialog = null) { m_onDialog = onDialog; m_tmr.Tick += OnTick; m_tmr.Start(); }
        void OnTick(object s, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
            {
                if (f.GetType().FullName.Contains("MessageBox")) { Captions.Add(f.Text); f.Close(); }
                else m_onDialog?.Invoke(f);
            }
        }
        public void Dispose() { m_tmr.Dispose(); }
    }

    /// <summary>The station: the sample config with the scanner type, program 1 as cfg makes it, the VX device's list.</summary>
    static string Station(string name, string strScannerType, Func<string, string> cfg, params string[] astrDevice)
    {
        string dir = CI3GSTests.Station(name, s => cfg(s.Replace("<ScannerType>VisionX</ScannerType>", "<ScannerType>" + strScannerType + "</ScannerType>")));
        if (astrDevice.Length > 0) File.WriteAllLines("VXScanner.txt", astrDevice);
        foreach (string f in new[] { "F1.jpg", "R1.jpg" })
            using (var bmp = new Bitmap(120, 60)) bmp.Save(f, System.Drawing.Imaging.ImageFormat.Jpeg);
        return dir;
    }

    /// <summary>Program 1 takes a cheque whose code line checks out without its dialog (dialog only on a failed check).</summary>
    static string NoDialog(string cfg) => cfg.Replace("<Window>On</Window>", "<Window>On_Reject</Window>");

    /// <summary>
    /// The test's thread as the program's window thread: what the devices' threads post or send to it runs here (as
    /// Windows Forms' context does for the thread of Application.Run; Mono's marshals to the first such thread only).
    /// </summary>
    sealed class UiContext : SynchronizationContext
    {
        readonly Control m_ctl = new Control();
        public UiContext() { m_ctl.CreateControl(); }
        public override void Post(SendOrPostCallback d, object state) { m_ctl.BeginInvoke(d, state); }
        public override void Send(SendOrPostCallback d, object state) { m_ctl.Invoke(d, state); }
    }

    /// <summary>The main window, without the start's licence check (CI3GSLicenceTests).</summary>
    frmMain Main()
    {
        WindowsFormsSynchronizationContext.AutoInstall = false;   // the window's controls keep it
        SynchronizationContext.SetSynchronizationContext(new UiContext());
        frmMain frm = new frmMain();
        frm.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), frm, "frmMain_Shown");
        m_forms.Add(frm);
        return frm;
    }

    frmMain Shown()
    {
        frmMain frm = Main();
        frm.Show();
        return frm;
    }

    static bool Pump(Func<bool> until, int iMs = 10000)
    {
        var sw = Stopwatch.StartNew();
        while (!until() && sw.ElapsedMilliseconds < iMs) { Application.DoEvents(); Thread.Sleep(10); }
        return until();
    }

    static void Click(frmMain frm, string strButton) => TestUtil.Get<Button>(frm, strButton).PerformClick();
    static ToolStripStatusLabel Label(frmMain frm, string name) => TestUtil.Get<ToolStripStatusLabel>(frm, name);
    static string DevErrText(frmMain frm, string strControl) => TestUtil.Get<Control>(TestUtil.Get<Form>(frm, "m_frmDevErrTyp"), strControl).Text;

    /// <summary>The clerk's program, a user app of the config ("cheques"), with the focus: it takes the keystrokes.</summary>
    Form ClerksWindow()
    {
        var frm = new Form { Text = "cheques" };
        frm.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill });
        m_forms.Add(frm);
        frm.Show();
        Pump(() => false, 300);
        Xdotool("windowfocus --sync " + frm.Handle.ToInt64());
        return frm;
    }

    static void Xdotool(string strArgs) => Process.Start(new ProcessStartInfo("xdotool", strArgs) { UseShellExecute = false }).WaitForExit();

    [Fact]
    public void VX_ConnectShowsTheDevice_TwoChequesThroughTheFlow_Stop_Disconnect()
    {
        string dir = Station("vx_docs", "VisionNext", NoDialog, "type=VN", "serial=VN0000001", "firmware=Rel.02.001", "printer=multiline", "head=in",
                             "doc=" + c_strDoc1 + ";F1.jpg;R1.jpg", "doc=" + c_strDoc2 + ";F1.jpg;R1.jpg");
        using (Boxes boxes = new Boxes())
        {
            frmMain frm = Shown();
            ClerksWindow();
            Click(frm, "btnVXConnect");
            Assert.Equal("Device Info: VN (SN VN0000001, FW Rel.02.001).", Label(frm, "stst_lblDevInfo").Text);
            Assert.Equal(Color.LightGreen, Label(frm, "stst_lblDevConnection").BackColor);
            Assert.Equal(Color.LightGreen, Label(frm, "stst_lblPrinterState").BackColor);

            // Feeding started with the connection: each document through the cheque flow into the archive.
            Assert.True(Pump(() => m_log.Has(c_strChq2)));
            Assert.True(m_log.Has(c_strChq1));
            foreach (string strChq in new[] { "0000567890/CHQ_12_345_11_0000567890_0000001234", "0000567891/CHQ_12_345_11_0000567891_0000001235" })
            {
                Assert.True(File.Exists(Path.Combine(dir, "Archive/12/345/" + strChq + "_F1.jpg")));
                Assert.True(File.Exists(Path.Combine(dir, "Archive/12/345/" + strChq + "_R1.jpg")));
            }

            Click(frm, "btnVXStop");
            Assert.Equal("Feeding Stopped.", Label(frm, "stst_lblStatus").Text);
            Assert.Equal("Idle", Label(frm, "stst_lblDeviceState").Text);
            Click(frm, "btnVXDisconnect");
            Assert.Equal("No Device Info...", Label(frm, "stst_lblDevInfo").Text);
            Assert.Equal(SystemColors.Control, Label(frm, "stst_lblDevConnection").BackColor);
            Assert.Equal("Disconnected", Label(frm, "stst_lblDeviceState").Text);
            Assert.Empty(boxes.Captions);
        }
    }

    [Fact]
    public void VX_Error40RestartsFeeding_JamShowsItsTextAndEjects_29DisconnectsAndReloadsTheLicence()
    {
        Station("vx_errors", "VisionX", NoDialog, "type=VS", "serial=VS0000002", "firmware=Rel.03", "printer=none",
                "err=40;Feeding stopped", "doc=" + c_strDoc1 + ";F1.jpg;R1.jpg", "err=7;Document jammed", "err=29;Device lost");
        using (Boxes boxes = new Boxes())
        {
            frmMain frm = Shown();
            ClerksWindow();
            Click(frm, "btnVXConnect");

            // 40: no box, feeding again, the next document through the flow.
            Assert.True(Pump(() => m_log.Has(c_strChq1)));
            Assert.Empty(boxes.Captions);

            // 7 (after the document the next feed): the box, its Hebrew text with the device's, the jam ejected.
            Assert.True(Pump(() => boxes.Captions.Count == 1));
            Assert.Equal("[CI3SG]: שגיאה...", boxes.Captions[0]);
            Assert.Equal("Doc Jam...", Label(frm, "stst_lblStatus").Text);
            Assert.True(m_log.Has("[frmMain-btnEject_Click]: Eject Done."));
            Assert.Equal("\n[שגיאת סורק 7]\nמסמך תקוע בסורק - המסמך יוצא...\n(Document jammed)\n", DevErrText(frm, "lblErrDescDoc"));

            // 29: the device is gone: the connection closed, the box, the licence checked again (from the file's
            // licence, the server out of reach: the program goes on).
            LicenceFromFile(1, 40);
            sclsCI3RC.WebUtilsProps_RC_strURIBase = "http://127.0.0.1:" + FreePort();
            Click(frm, "btnVXStart");
            Assert.True(Pump(() => boxes.Captions.Count == 2));
            Assert.Equal("Device Not-Detected, connection closed...", Label(frm, "stst_lblStatus").Text);
            Assert.Equal("No Device Info...", Label(frm, "stst_lblDevInfo").Text);
            Assert.True(m_log.Has("[frmMain-License_Load_bIsAppEnabled]: Start(LoadTyp=Weak, GUI ON, ExitApp-if-Disabled)."));
            Assert.True(m_log.Has("License-Info: This App is Enabled."));
            Assert.False(frm.IsDisposed);
        }
    }

    [Fact]
    public void VX_NoDevice_ConnectFails_TheLibrarysErrorInTheDeviceErrorWindow()
    {
        Station("vx_nodevice", "IDeal", NoDialog);
        frmMain frm = Shown();
        Click(frm, "btnVXConnect");
        Assert.Equal("Connection Failure...", Label(frm, "stst_lblStatus").Text);
        Assert.StartsWith("[Cmd Open]: (DocNo=0) , (ApiErrCode=29) No device (", DevErrText(frm, "tbxErrDesc"));
        Assert.Equal("Device Info...", Label(frm, "stst_lblDevInfo").Text);
        Click(frm, "btnVXStart");
        Assert.False(m_log.Has("Feeding Started."));
    }

    [Fact]
    public void IDeal_ListedFirmwareAndUpdaterFiles_OfferYesStartsTheUpdaterAndExits()
    {
        string dir = Station("ideal_fw", "IDeal", NoDialog, "type=IDeal", "serial=ID0000003", "firmware=Rel.01.255.73", "printer=multiline", "head=in");
        File.Copy(Path.Combine(TestUtil.BinDir, "PRIRENIX_UpdateIDFW.exe"), Path.Combine(dir, "PRIRENIX_UpdateIDFW.exe"));
        File.Copy(Path.Combine(TestUtil.BinDir, "IDealUpgrader.exe"), Path.Combine(dir, "IDealUpgrader_7.exe"));
        // As the program runs it (Application.Run), since Yes ends the application.
        frmMain frm = Main();
        frm.Shown += (s, e) => Click(frm, "btnVXConnect");
        string strQuestion = null;
        using (new Boxes(f =>
        {
            strQuestion = string.Join("|", f.Controls.OfType<Label>().Select(l => l.Text));
            m_forms.Add(f);
            ((frmMsgBox2_YN)f).AcceptButton.PerformClick();
        }))
        {
            Application.Run(frm);
        }
        Assert.Contains("קיימת גירסת עדכון קושחה לסורק - האם לעדכן?\n\nrel.01.255.73", strQuestion);
        Assert.True(frm.IsDisposed);
        Assert.True(m_log.Has("[frmMain-bUpdateIDealFW]: User Accepted updating."));

        // The updater (004) runs from the station; it is stopped here with what it started.
        Process[] updaters = null;
        Assert.True(Pump(() => (updaters = Processes(dir, "PRIRENIX_UpdateIDFW.exe")).Length == 1));
        Pump(() => false, 1000);
        foreach (Process p in updaters.Concat(Processes(dir, "IDealUpgrader_7.exe"))) { p.Kill(); p.WaitForExit(5000); }
    }

    [System.Runtime.InteropServices.DllImport("libc")] static extern int readlink(string path, byte[] buf, int len);

    /// <summary>The processes running a program in the folder.</summary>
    static Process[] Processes(string dir, string strProgram) =>
        Process.GetProcesses().Where(p =>
        {
            byte[] abyCwd = new byte[4096];
            int iLen = readlink("/proc/" + p.Id + "/cwd", abyCwd, abyCwd.Length);
            try { return (iLen > 0) && System.Text.Encoding.UTF8.GetString(abyCwd, 0, iLen) == dir && File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(strProgram); }
            catch (IOException) { return false; }
        }).ToArray();

    /// <summary>The CM stand-in on a pseudo-terminal pair made by socat; CMIfc's port setting points at the other end.</summary>
    sealed class CMDevice : IDisposable
    {
        readonly Process m_socat, m_device;

        public CMDevice(params string[] astrDocs)
        {
            string dir = TestUtil.NewDir("cm");
            File.WriteAllLines(Path.Combine(dir, "documents.txt"), astrDocs);
            CMIfc.CM_strPortName = Path.Combine(dir, "ttyCM");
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
    public void CM_TwoChequesThroughTheFlow_EighthJamInARowStops_TheScanStartKeyFeedsAgain()
    {
        // No images from this reader (archive off); program 1 checks each cheque without its dialog.
        Station("cm_docs", "CM", cfg => cfg.Replace("<Window>On</Window>", "<Window>Off</Window>").Replace("<Enable>True</Enable>\n      <Path>./Archive</Path>", "<Enable>False</Enable>\n      <Path>./Archive</Path>"));
        using (new CMDevice(new[] { c_strDoc1, c_strDoc2 }.Concat(Enumerable.Repeat("ERR1B", 8)).Concat(new[] { ":0000001236<12:34511>0000567892<" }).ToArray()))
        using (Boxes boxes = new Boxes())
        {
            frmMain frm = Shown();
            ClerksWindow();
            Click(frm, "btnVXConnect");
            Assert.Equal("Device Info: ChequeMate (CM2).", Label(frm, "stst_lblDevInfo").Text);
            Assert.Equal(Color.LightGreen, Label(frm, "stst_lblKbdHook").BackColor);

            // The documents, then seven jams taken as unreadable documents, the eighth stops with the box.
            Assert.True(Pump(() => boxes.Captions.Count == 1, 20000));
            Assert.True(m_log.Has(c_strChq1) && m_log.Has(c_strChq2));
            Assert.Equal("\n[שגיאת קריאה]\nמסמך תקוע בקורא...\n", DevErrText(frm, "lblErrDescDoc"));
            Assert.False(Pump(() => m_log.Has("Chq=\"0000001236\""), 1000));

            // The clerk's scan-start key (Caps Lock, held as a hand does) reads on.
            Xdotool("keydown Caps_Lock sleep 0.1 keyup Caps_Lock");
            Assert.True(Pump(() => m_log.Has("Chq=\"0000001236\")")));

            Click(frm, "btnVXDisconnect");
            Assert.Equal("No Device Info...", Label(frm, "stst_lblDevInfo").Text);
            Assert.Equal(SystemColors.Control, Label(frm, "stst_lblKbdHook").BackColor);
            Xdotool("keydown Caps_Lock sleep 0.1 keyup Caps_Lock");   // the lock as it was
        }
    }

    /// <summary>An error of the VX reading path (code 0) keeps its own text; no scanner run reaches it.</summary>
    [Fact]
    public void DeviceErrorText_VXReadingPathKeepsItsOwnText()
    {
        frmMain frm = new frmMain();
        m_forms.Add(frm);
        Assert.Equal("\n[שגיאת קריאה]\nx\n", (string)TestUtil.Call(frm, "strGetUserDesc_VXDevErr_Heb",
            new PRIRENIX.VX.OprS.VXEventArgsErr { dwErrCode = 0, strErrDesc = "\n[שגיאת קריאה]\nx\n" }));
    }

    static int FreePort()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int iPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return iPort;
    }

    /// <summary>A licence as the server would send it, loaded by CI3RC from a file (as CI3GSLicenceTests).</summary>
    static void LicenceFromFile(int iAuthorized, int iDays)
    {
        string strFile = Path.GetFullPath("licence.json");
        File.WriteAllText(strFile, "{\"id\":\"7\",\"hw_serial_number\":\"DEV7\",\"sw_serial_number\":\"SN-7\",\"authorized\":" + iAuthorized +
            ",\"support\":0,\"days\":" + iDays + ",\"allbanks\":1,\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\"}");
        try { Assert.Equal(sclsCI3RC.RCTransResult.OK, sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile)); }
        finally { ZalleRo.ZalleRoAPI.finalizeApi(); }
    }
}
