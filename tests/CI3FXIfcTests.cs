using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalleRo;
using FX = CI3FX_Ifc.sclsCI3FX_Ifc;

/// <summary>012 CI3FX_Ifc over the real 006 (CI3FX.dll), in a work folder holding its sample data.</summary>
public class CI3FXIfcTests
{
    /// <summary>
    /// 006's single-copy mutex; OtherThreadTakesMutex opens it by this name, and the lock file
    /// carries it too.
    /// </summary>
    const string c_strMutexName = "{34F523CF-AB07-481B-B966-DDB3CC80B810}";

    /// <summary>A work folder with 006's sample configuration, watching In\*.txt, in silent mode (no message boxes).</summary>
    static void WorkDir(string name)
    {
        Directory.SetCurrentDirectory(TestUtil.NewDir(name));
        Directory.CreateDirectory("In");
        Directory.CreateDirectory("Archive");
        foreach (string f in new[] { "Default_sftp.xml", "CI3GS.ini" })
            File.Copy(Path.Combine(TestUtil.BinDir, f), f);
        File.WriteAllText("CI3GS_Config.xml", File.ReadAllText(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"))
            .Replace("<AutoRunEnable>OFF", "<AutoRunEnable>ON").Replace("<SilentMode>OFF", "<SilentMode>ON"));
    }

    /// <summary>
    /// 006 also locks a file in the temp folder for its single running copy, and refuses a second copy with a
    /// message box: wait while another process (a test run of another checkout) holds it.
    /// </summary>
    static void WaitForSingleCopyLock()
    {
        string strLock = Path.Combine(Path.GetTempPath(), c_strMutexName + ".lock");
        // Up to 600 tries half a second apart, about five minutes; after that the wait gives up
        // and Init goes ahead.
        for (int i = 0; i < 600; i++)
        {
            // Shared read/write lets the probe open the file while another process holds it; only
            // the byte lock tells whether it is taken.
            using (var f = new FileStream(strLock, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                // The first byte is locked and at once unlocked, so it is free again before Init
                // takes it.
                try { f.Lock(0, 1); f.Unlock(0, 1); return; }
                catch (IOException) { }
            }
            Thread.Sleep(500);
        }
    }

    /// <summary>Inits 006 on this thread, runs the body and finalizes on the same thread (the mutex is the thread's).</summary>
    static void WithApi(Action body)
    {
        bool bRes = false;
        WaitForSingleCopyLock();
        Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.API_eInit(ref bRes, "id", "hw", "sw"));
        try { body(); }
        finally { ZalleRoAPI.cancelWaitForFileSystemChanges(); FX.API_eFinalize(); }
    }

    static DepositProcessor Processor() => TestUtil.Get<DepositProcessor>(typeof(ZalleRoAPI), "s_processor");

    static bool OtherThreadTakesMutex()
    {
        bool bTaken = false;
        // The probe runs on a new thread because a Mutex is re-entrant for its owner: the test
        // thread would take it even while holding it. WaitOne(0) does not block, and a taken mutex
        // is released at once.
        var t = new Thread(() => { var m = new Mutex(false, c_strMutexName); bTaken = m.WaitOne(0); if (bTaken) m.ReleaseMutex(); });
        t.Start(); t.Join();
        return bTaken;
    }

    [Fact]
    public void Startup_CI3FXDllFound_OnlyWhenItStandsInTheWorkingFolder()
    {
        try
        {
            Directory.SetCurrentDirectory(TestUtil.BinDir);
            // Running the type initializer again repeats the startup search from the current
            // folder. The finally repeats it from the bin folder so later tests find the DLL.
            typeof(FX).TypeInitializer.Invoke(null, null);
            Assert.True(FX.CI3FX_bExist);
            // The version reported is that of the assembly holding ZalleRoAPI.
            Assert.Equal(typeof(ZalleRoAPI).Assembly.GetName().Version, FX.eDLLVersion_CI3FX);

            Directory.SetCurrentDirectory(TestUtil.NewDir("fx_nodll"));
            typeof(FX).TypeInitializer.Invoke(null, null);
            Assert.False(FX.CI3FX_bExist);
            // Without the DLL the version is an empty Version.
            Assert.Equal(new Version(), FX.eDLLVersion_CI3FX);
        }
        finally
        {
            Directory.SetCurrentDirectory(TestUtil.BinDir);
            typeof(FX).TypeInitializer.Invoke(null, null);
        }
    }

    [Fact]
    public void Init_TakesTheSingleCopyMutex_FinalizeReleasesIt_ASecondFinalizeIsAnError()
    {
        bool bRes = false;
        WaitForSingleCopyLock();
        Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.API_eInit(ref bRes, "id", "hw", "sw"));
        Assert.True(bRes);
        Assert.True(FX.CI3FX_bInitOK);
        // While 006 is initialized, no other thread can take the mutex.
        Assert.False(OtherThreadTakesMutex());

        Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.API_eFinalize());
        Assert.True(OtherThreadTakesMutex());

        // A second finalize fails and records its method and a message in sLastError.
        Assert.Equal(FX.CI3FXIFC_ResultType.ERR_CI3FX_General, FX.API_eFinalize());
        Assert.Equal(FX.CI3FX_Methode.API_Finalize, FX.sLastError.eMethode);
        Assert.NotEmpty(FX.sLastError.strMsgErr);
    }

    [Fact]
    public void StartDeposit_HandsWaitModeGuiAndBanksTo006_AndRecordsTheResult()
    {
        WorkDir("fx_dep");
        WithApi(() =>
        {
            bool bRes = false;
            // The three flags map to wait mode, stand-alone and GUI mode. In " 12,x,31 " the
            // spaces are trimmed and "x" is dropped, giving 12 and 31.
            Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.eStartDeposit(ref bRes, true, false, false, " 12,x,31 "));
            Configuration conf = Processor().InputConfiguration;
            Assert.True(conf.WaitForFileChange);
            Assert.False(conf.StandAlone);
            Assert.False(conf.GUIMode);
            // The permitted banks as numbers, a bad entry dropped.
            Assert.Equal(new List<int> { 12, 31 }, conf.AllowedBanksList);
            Assert.Equal(FX.CI3FX_Methode.StartDeposit, FX.sLastError.eMethode);
            Assert.Equal(bRes, FX.sLastError.bRtnRes);
        });
    }

    [Fact]
    public void StopDepositWait_Cancels006sWatch_ButNotWhileAFileIsBeingHandled()
    {
        WorkDir("fx_stop");
        WithApi(() =>
        {
            bool bRes = false;
            FX.eStartDeposit(ref bRes, true, false, false, "");
            DepositProcessor proc = Processor();

            // Holding the handling event plays a file in progress: the stop is refused (bRes
            // false), and the watch goes on until the event is set again.
            proc.m_fileSystemHandlingEvent.WaitOne();
            Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.eStopDepositWait(ref bRes));
            Assert.False(bRes);
            Assert.False(proc.FileWatchIsCancelled);
            proc.m_fileSystemHandlingEvent.Set();

            Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.eStopDepositWait(ref bRes));
            Assert.True(bRes);
            Assert.True(proc.FileWatchIsCancelled);
            Assert.Equal(FX.CI3FX_Methode.StopDepositWait, FX.sLastError.eMethode);
        });
    }

    [Fact]
    public void ASyncCommands_RunOnTheActThread_RaiseTheEventOnce_AndRefuseASecondStart()
    {
        WorkDir("fx_async");
        var results = new List<FX.CI3FX_Thread_Result>();
        var done = new AutoResetEvent(false);
        FX.ASyncCmdCompletedEventHandler h = (s, e) => { lock (results) results.Add(e.sASyncCmdResult); done.Set(); };
        FX.EVH_ASyncCmdCompleted += h;
        try
        {
            WithApi(() =>
            {
                // The archive screen opens on the Act thread and stays until it is closed.
                Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.eStartArchive_ASync(true, "12,31"));
                Form form = null;
                // Poll up to ten seconds (200 × 50 ms) for the archive screen.
                for (int i = 0; i < 200 && form == null; i++) { Thread.Sleep(50); form = Application.OpenForms.OfType<ArchiveForm>().FirstOrDefault(); }
                Assert.NotNull(form);
                Assert.True(FX.Threads_bAreActive(true));

                // While the Act thread is busy, a second start is refused and recorded in
                // sLastErrorA, and no event is raised.
                Assert.Equal(FX.CI3FXIFC_ResultType.ERR_Threads_AlreadyActive, FX.eStartDeposit_ASync(true, false, false, ""));
                Assert.Equal(FX.CI3FXIFC_ResultType.ERR_Threads_AlreadyActive, FX.sLastErrorA.eIfcRes);
                Assert.Empty(results);

                // The form belongs to the Act thread, so it is closed through Invoke.
                form.Invoke(new Action(form.Close));
                Assert.True(done.WaitOne(20000));
                // The event can come before the thread has ended; wait up to five seconds for it.
                for (int i = 0; i < 100 && FX.Threads_bAreActive(false); i++) Thread.Sleep(50);
                Assert.Single(results);
                Assert.True(results[0].bValid && results[0].bThreadOK && results[0].bResMethode);
                Assert.Equal(FX.CI3FX_Methode.StartArchive, results[0].eMethode);

                Assert.Equal(FX.CI3FXIFC_ResultType.OK, FX.eStartDeposit_ASync(true, false, false, "12"));
                Assert.True(done.WaitOne(20000));
                // A short pause so that a stray extra event would arrive before the count is
                // checked.
                Thread.Sleep(200);
                Assert.Equal(2, results.Count);
                Assert.True(results[1].bValid && results[1].bThreadOK);
                Assert.Equal(FX.CI3FX_Methode.StartDeposit, results[1].eMethode);
                Assert.Equal(new List<int> { 12 }, Processor().InputConfiguration.AllowedBanksList);
            });
        }
        finally { FX.EVH_ASyncCmdCompleted -= h; }
    }
}
