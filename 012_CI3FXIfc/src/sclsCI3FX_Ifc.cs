using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;                   // For List<T> class.
using System.Threading;                             // For Backgroundworker.
using System.ComponentModel;                        // For Backgroundworker.
using System.Runtime.CompilerServices;              // For LockTaken.

// -------

using CI3DF_Ifc;                                    // For CI3DF_Ifc.sclsCI3DF_Ifc.strDLLVersion.
using CI3FX_Ifc.Utils.DebugViewer;                  // For DebugView api.
using ZalleRo;                                    // For ZalleRoAPI.

namespace CI3FX_Ifc
{
    /// <summary>
    /// Every member is static, so all callers in the process share one set of results, one pair of
    /// workers and one completion event; there is no per-instance state, and two callers issuing
    /// commands at once see and overwrite each other's last-error and result records.
    /// </summary>
    public class sclsCI3FX_Ifc
    {
        // -------------------------- Programming Notes --------------------------
        //
        // DLL to be hosted: "sclsCI3FX_Ifc.cls".
        //
        // -----------------------------------------------------------------------

        #region Definitions - Constants

        public const string c_CI3FX_DllName = @".\CI3FX.dll";                   // DLL name.
        /// <summary>
        /// Both names are relative paths, so File.Exists and ReflectionOnlyLoadFrom resolve the DLL
        /// name against the process's current directory, not against this assembly's folder; the
        /// config name is passed to ZalleRoAPI exactly as written, together with the literal second
        /// file name used by the deposit and archive calls.
        /// </summary>
        public const string c_CI3FX_ConfigFileName = @".\CI3GS_Config.xml";     // Config-File-Name.

        #endregion Definitions - Constants

        #region Definitions - Event Handling Passage(Legacy)

        /// <summary>
        /// Completion callback signature; OnASyncCmdCompleted passes the boxed int 0 as sender
        /// rather than a class reference, so handlers must take all their information from the
        /// event args, which wrap a copy of the CI3FX_Thread_Result.
        /// </summary>
        public delegate void ASyncCmdCompletedEventHandler(object sender, CI3FX_IFC_ASyncCmdCompletedEventArgs e);
        /// <summary>
        /// Static event raised once per a-sync command, from m_ci3fx_thread_Mid_RunWorkerCompleted
        /// through OnASyncCmdCompleted; when nobody has subscribed, the outcome is still kept and
        /// can be read through the sResult property.
        /// </summary>
        public static event ASyncCmdCompletedEventHandler EVH_ASyncCmdCompleted; // Event "ASyncCmdCompleted".

        #endregion Definitions - Event Handling Passage(Legacy)

        #region Definitions - Result & Error Codes

        #region Definitions - Result & Error Codes - Interface Return-Cdoes

        /// <summary>
        /// Result codes are compared numerically throughout the class: a value below 1000 is
        /// treated as success when choosing log levels, and the a-sync starts only launch work
        /// while the code is still below 2000. Any new code must therefore be placed inside its
        /// band, between that band's start and end markers, or these checks will misclassify it.
        /// </summary>
        public enum CI3FXIFC_ResultType
        {
            /// <summary>
            /// OK is the only member below 1000, so it is the only code that the End log lines
            /// report at info level.
            /// </summary>
            OK = 0,    // OK(or Info state)...

            /// <summary>
            /// Counting on from 1000, WRN_General is 1001 and WRN_End 1002. eStopDepositWait
            /// returns WRN_General from its outer catch; a test for below 1000 then treats it as
            /// failure, while a test for below 2000 treats it as non-fatal.
            /// </summary>
            WRN_Start = 1000,   // START OF WARNING MESSAGES...
            WRN_General,        // General Exception.
            WRN_End,            // END OF WARNING MESSAGES...

            /// <summary>
            /// Counting on from 2000: ERR_InputParams 2001, ERR_Threads_StartFailure 2002,
            /// ERR_Threads_AlreadyActive 2003, ERR_Threads_AlreadyActive_Act 2004,
            /// ERR_Threads_AlreadyActive_Mid 2005, ERR_Threads_InputParams 2006, ERR_CI3FX_General
            /// 2007, ERR_General 2008 and ERR_End 2009.
            /// </summary>
            ERR_Start = 2000,       // START OF ERROR MESSAGES...

            ERR_InputParams,                // User Input Error: Input Parameters Error.
            ERR_Threads_StartFailure,       // CMD not performed - Thread Start-Up fail error.
            ERR_Threads_AlreadyActive,      // No Command issued - Threads Already Active.
            ERR_Threads_AlreadyActive_Act,  // No Command issued - Thread \"ThrdAct\" already active.
            ERR_Threads_AlreadyActive_Mid,  // No Command issued - Thread \"ThrdMid\" already active.
            ERR_Threads_InputParams,        // No Command issued - Thread missing arguments Data Structure.

            /// <summary>
            /// ERR_CI3FX_General marks an exception thrown by the ZalleRoAPI call itself, caught by
            /// the inner try around that call, while ERR_General marks an exception caught by a
            /// method's outer try anywhere else.
            /// </summary>
            ERR_CI3FX_General,          // Cmd SuperClass Error.
            ERR_General,                // General Error.

            ERR_End         // END OF ERROR MESSAGES...
        }

        #endregion Definitions - Result & Error Codes - Interface Return-Cdoes

        #region Definitions - Result & Error Codes - Last-Error Struct

        /// <summary>
        /// Tags which command produced a last-error or thread record. The a-sync start methods put
        /// the plain StartDeposit or StartArchive value into the request, and the Act thread's
        /// switch accepts both the plain and the _ASync values; any other value ends in that
        /// switch's unknown-command branch.
        /// </summary>
        public enum CI3FX_Methode       // for "@see CI3FX_LastError" record structure.
        {
            /// <summary>
            /// Unknown is -1 so it differs from default(CI3FX_Methode), which is 0 and therefore
            /// API_Init; only the int constructors of the three structs set Unknown, so a struct
            /// made with default(...) would look like an API_Init record.
            /// </summary>
            Unknown = -1,               // Unknown Calling methode...

            API_Init = 0,               // Method: sclsCI3FX_Ifc::API_eInit().
            API_Finalize,               // Method: sclsCI3FX_Ifc::API_eFinalize().
            StartDeposit,               // Method: sclsCI3FX_Ifc::eStartDeposit().
            StartDeposit_ASync,         // Method: sclsCI3FX_Ifc::eStartDeposit_ASync() - Thread-based command.
            StartArchive,               // Method: sclsCI3FX_Ifc::eStartArchive().
            StartArchive_ASync,         // Method: sclsCI3FX_Ifc::eStartArchive_ASync() - Thread-based command.
            StopDepositWait,            // Method: sclsCI3FX_Ifc::eStopDepositWait().
            HISTORYSCANS_ASYNC,         // Command: history scans (a-sync) - no method here runs it; CI3GS skips it.
            Silent,                     // Command: deposit-file silent mode (the auto-run wait) - CI3GS runs it as StartDeposit.
            VALIDATE_DOC_ONLINE,        // Command: the same wait started at CI3GS's licence check - CI3GS runs it as StartDeposit.
        }
        /// <summary>
        /// Snapshot of the most recent call; one copy lives in m_sLastError for the synchronous
        /// methods and another in m_sLastErrorA for the a-sync starts. Being a struct, each
        /// property read hands the caller its own copy, which later writes here do not change.
        /// </summary>
        public struct CI3FX_LastError
        {
            public CI3FX_Methode eMethode;          // Calling CI3FX-Method.
            public CI3FXIFC_ResultType eIfcRes;     // IFC result obtained.
            public bool bRtnRes;                    // Return result in case function do return it (e.g. in case of "sclsCI3FX_Ifc::eStartDeposit(...)" & "sclsCI3FX_Ifc::eStartArchive(...)".
            public string strMsgErr;                // Last message associated with this error.

            #region Constructor - Core

            /// <summary>
            /// Public Constructor.
            /// </summary>
            /// <param name="x">Dummy input field (no use).</param>
            public CI3FX_LastError(int x)
            {
                // new CI3FX_LastError(0) is how every method here obtains the presets; the int
                // argument is ignored. default(CI3FX_LastError) would instead give eMethode
                // API_Init (0) and a null strMsgErr rather than an empty string.
                eMethode = CI3FX_Methode.Unknown;
                eIfcRes = CI3FXIFC_ResultType.OK;
                bRtnRes = false;
                strMsgErr = "";
            }

            #endregion Constructor - Core

            #region Auxiliary Functions

            /// <summary>
            /// ToString Function - Return structure content.
            /// </summary>
            /// <returns>Report-String</returns>
            public override string ToString()
            {
                try
                {
                    string rtnString = "";

                    // Example: an init whose library call threw gives [API_Init]:
                    // ERR_CI3FX_General(RtnRes=False) - "<exception message>". with the quoted
                    // part taken from strMsgErr.
                    rtnString = $"[{eMethode.ToString()}]: {eIfcRes.ToString()}(RtnRes={bRtnRes.ToString()}) - \"{strMsgErr}\".";

                    // End...
                    return rtnString;
                }
                catch (Exception ex)
                {
                    // Error...
                    string strMsg = $"Fatal Error (Struct)...{ex.Message}";
                    // A failure while formatting is logged and its text returned in place of the
                    // report, so callers that embed ToString in their own log lines get a string
                    // back instead of the exception.
                    DebugView.Write(DebugView.MsgTypes.Error,
                                    DebugView.MsgSubTypes.None,
                                    "CI3FX.CI3FX_LastError",
                                    "ToString",
                                    strMsg);

                    return strMsg;
                }
            }

            #endregion Auxiliary Functions
        }

        #endregion Definitions - Result & Error Codes - Last-Error Struct

        #endregion Definitions - Result & Error Codes

        #region Definitions - Thread-based functionality

        // Shared Synchronize Data.
        public static Thread m_ci3fx_thread_Act;
        /// <summary>
        /// m_ci3fx_thread_Act is replaced by a new Thread before each command, because a started
        /// Thread object cannot be started again; m_ci3fx_thread_Mid is created once in the static
        /// constructor and reused, since a BackgroundWorker can run again as soon as IsBusy is
        /// false.
        /// </summary>
        public static BackgroundWorker m_ci3fx_thread_Mid;

        /// <summary>
        /// Guards the backing fields of the read-only properties. The locked getters copy a value
        /// under it, so a reader never sees a struct half-written by another thread; it is public,
        /// so outside code can take the same lock.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();
        /// <summary>
        /// Monitor object for the Act-thread handshake: m_ci3fx_thread_Mid_DoWork waits on it, and
        /// the Act thread's finally block clears m_ci3fx_threadAct_bActive and pulses it;
        /// Threads_bAbort also clears the flag under it.
        /// </summary>
        private static readonly object m_lock_CI3FX_objThrdSync = new object();
        /// <summary>
        /// Guards m_CI3FX_sASyncResult, the hand-off slot written by the Act and Mid workers and
        /// read by the completion handler.
        /// </summary>
        private static readonly object m_lock_CI3FX_objDataAccess = new object();
        /// <summary>
        /// True from just before the Act thread is started until its finally block or
        /// Threads_bAbort clears it; the Mid worker's wait loop keeps waiting while it is true and
        /// no cancel is pending.
        /// </summary>
        private static bool m_ci3fx_threadAct_bActive = false;

        // Shared Data.
        public static CI3FX_Thread_Result m_CI3FX_sASyncResult = new CI3FX_Thread_Result(0);   // Stores a-sync cmd ci3fx-iface results.  

        /// <summary>
        /// Request passed by value to the workers: an a-sync start fills it, stores a copy in
        /// m_sReq, and passes it boxed through RunWorkerAsync and then Thread.Start, where each
        /// worker unboxes its own copy, so changing m_sReq later does not affect a running command.
        /// </summary>
        public struct CI3FX_Thread_ReqParams
        {
            /// <summary>
            /// The a-sync starts store StartDeposit or StartArchive here, and the Act thread's
            /// switch treats each _ASync value the same as its plain one.
            /// </summary>
            public CI3FX_Methode eMethode;                  // Only "StartDeposit_ASync" or "StartArchive_ASync" are legal.
            public string strPermittedBankNums;             // For "StartDeposit_ASync" only (in Start-Archive: Skipped).

            /// <summary>
            /// No method here assigns this field, so it keeps the empty string from the constructor
            /// and appears as ArchPath="" in ToString.
            /// </summary>
            public string strArchivePath;                   // Legacy! For "StartArchive_ASync" only (Not used, Skipped!).

            public bool OprMode_bWait;                      // For "StartDeposit_ASync" only (in Start-Archive: Skipped).
            public bool OprMode_bStandAlone;                // For "StartDeposit_ASync" only (in Start-Archive: Skipped).

            /// <summary>
            /// Used by both commands: forwarded to processDeposits and to processArchive alike.
            /// </summary>
            public bool OprMode_bGUI;

            #region Constructor - Core

            /// <summary>
            /// Public Constructor.
            /// </summary>
            /// <param name="x">Dummy input field (no use).</param>
            public CI3FX_Thread_ReqParams(int x)
            {
                // new CI3FX_Thread_ReqParams(0) is also the reset value written to m_sReq at the
                // start of each a-sync request and by ClearProps_All.
                eMethode = CI3FX_Methode.Unknown;
                strPermittedBankNums = "";
                strArchivePath = "";

                OprMode_bWait = false;
                OprMode_bStandAlone = false;
                OprMode_bGUI = false;
            }

            #endregion Constructor - Core

            #region Auxiliary Functions

            /// <summary>
            /// ToString Function - Return structure content.
            /// </summary>
            /// <returns>Report-String</returns>
            public override string ToString()
            {
                try
                {
                    string rtnString = "";

                    // Example output: Methode="StartDeposit", Banks="3,17", ArchPath="",
                    // Wait="True", SA="False", GUI="False".
                    rtnString = $"Methode=\"{eMethode.ToString()}\"" +
                                $", Banks=\"{strPermittedBankNums}\"" +
                                $", ArchPath=\"{strArchivePath}\"" +
                                $", Wait=\"{OprMode_bWait.ToString()}\"" +
                                $", SA=\"{OprMode_bStandAlone.ToString()}\"" +
                                $", GUI=\"{OprMode_bGUI.ToString()}\".";

                    // End...
                    return rtnString;
                }
                catch (Exception ex)
                {
                    // Error...
                    string strMsg = $"Fatal Error (Struct)...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Error,
                                    DebugView.MsgSubTypes.None,
                                    "CI3FX.CI3FX_Thread_ReqParams",
                                    "ToString",
                                    strMsg);

                    return strMsg;
                }
            }

            #endregion Auxiliary Functions
        }

        /// <summary>
        /// Outcome of one a-sync command, passed from the workers through m_CI3FX_sASyncResult to
        /// m_sResult and into the event args. bThreadOK reports whether the worker path itself
        /// succeeded, while bResMethode holds the bool the library call returned.
        /// </summary>
        public struct CI3FX_Thread_Result
        {
            /// <summary>
            /// Each final write by the Act thread, by the Mid worker's failure path or by either
            /// fatal catch sets this true, while the resets at the start of a request leave it
            /// false; a caller polling sResult can therefore tell a finished command from one still
            /// running.
            /// </summary>
            public bool bValid;                             // Represent structure validity (TRUE => BOM has started).

            public CI3FX_Methode eMethode;                  // Only "StartDeposit_ASync" or "StartArchive_ASync" are legal.
            public bool bThreadOK;                          // Represent ThreadAct-activity... (TRUE => OK...)...
            public bool bResMethode;                        // Over all CI3FX-class-related results...
            public string strMsgErr;                        // Last message associated with this cmd.

            #region Constructor - Core

            /// <summary>
            /// Public Constructor.
            /// </summary>
            /// <param name="x">Dummy input field (no use).</param>
            public CI3FX_Thread_Result(int x)
            {
                bValid = false;

                eMethode = CI3FX_Methode.Unknown;
                bThreadOK = false;
                bResMethode = false;
                strMsgErr = "";
            }

            #endregion Constructor - Core

            #region Auxiliary Functions

            /// <summary>
            /// ToString Function - Return structure content.
            /// </summary>
            /// <returns>Report-String</returns>
            public override string ToString()
            {
                try
                {
                    string rtnString = "";

                    // Example: a deposit whose library call returned false without throwing gives
                    // Valid, Methode="StartDeposit", ThrdOK="True", ResMthd="False",
                    // ErrMsg="StartDeposit Result: OK".
                    rtnString = (bValid ? "Valid" : "NonValid") +
                                $", Methode=\"{eMethode.ToString()}\"" +
                                $", ThrdOK=\"{bThreadOK.ToString()}\"" +
                                $", ResMthd=\"{bResMethode.ToString()}\"" +
                                $", ErrMsg=\"{strMsgErr}\".";

                    // End...
                    return rtnString;
                }
                catch (Exception ex)
                {
                    // Error...
                    string strMsg = $"Fatal Error (Struct)...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Error,
                                    DebugView.MsgSubTypes.None,
                                    "CI3FX.CI3FX_Thread_Result",
                                    "ToString",
                                    strMsg);

                    return strMsg;
                }
            }

            #endregion Auxiliary Functions
        };

        #endregion Definitions - Thread-based functionality

        #region PublicShared Functions - Get-Props & Read-Only-Props

        /// <summary>
        /// The three version getters read without a lock; each Version is swapped whole in
        /// SetModuleVersion, so a reader gets either the old object or the new one.
        /// </summary>
        public static Version eDLLVersion     // [RO].
        {
            get {
                return m_eDLLVersion;
            }
        }
        public static Version eDLLVersion_CI3FX // [RO].
        {
            get {
                return m_eDLLVersion_CI3FX;
            }
        }
        public static Version eDLLVersion_CI3DF_IFC
        {
            get {   // [RO].
                return m_eDLLVersion_CI3DF_IFC;
            }
        }

        /// <summary>
        /// Set by the static constructor from File.Exists on c_CI3FX_DllName; it reflects the file
        /// as found when the type was loaded and is not checked again by this class.
        /// </summary>
        public static bool CI3FX_bExist         // [RO].
        {
            get {   // Well-Behave get function-pointer (Plus Synchronization backup).

                // Lock & Get & Release...
                lock (m_lockGenAccess)
                {
                    return (m_CI3FX_bExist);
                }
            }
        }
        /// <summary>
        /// True only after the latest API_eInit got true back from ZalleRoAPI.initApi; API_eInit
        /// clears it first, so it reads false while an init is running and stays false if that call
        /// throws.
        /// </summary>
        public static bool CI3FX_bInitOK              // [RO].
        {
            get {
                lock (m_lockGenAccess)
                {
                    return m_CI3FX_bInitOK;
                }
            }
        }
        /// <summary>
        /// Returns a copy of the last a-sync request saved by eStartDeposit_ASync or
        /// eStartArchive_ASync; it is reset at the start of each such call, so after a refused
        /// request it shows the default values.
        /// </summary>
        public static CI3FX_Thread_ReqParams sReq     // [RO].
        {
            get {   // Well-Behave get function-pointer (Plus Synchronization backup).

                // Lock & Get & Release...
                lock (m_lockGenAccess)
                {
                    return (m_sReq);
                }
            }
        }
        /// <summary>
        /// Changes to a finished result only when the Mid worker's completion handler runs; it is
        /// reset when a request starts and when the Act thread begins, so it lags
        /// m_CI3FX_sASyncResult until RunWorkerCompleted has copied it.
        /// </summary>
        public static CI3FX_Thread_Result sResult     // [RO].
        {
            get {   // Well-Behave get function-pointer (Plus Synchronization backup).

                // Lock & Get & Release...
                lock (m_lockGenAccess)
                {
                    return (m_sResult);
                }
            }
        }
        /// <summary>
        /// Last error of the synchronous methods, including the calls the Act thread makes on
        /// behalf of an a-sync command, so an a-sync run overwrites this record as well.
        /// </summary>
        public static CI3FX_LastError sLastError      // [RO].
        {
            get {   // Well-Behave get function-pointer (Plus Synchronization backup).

                // Lock & Get & Release...
                lock (m_lockGenAccess)
                {
                    return (m_sLastError);
                }
            }
        }
        /// <summary>
        /// Last error of the a-sync start methods only; it says whether the worker was started, not
        /// how the command ended, which sResult carries instead.
        /// </summary>
        public static CI3FX_LastError sLastErrorA     // [RO].
        {
            get {   // Well-Behave get function-pointer (Plus Synchronization backup).

                // Lock & Get & Release...
                lock (m_lockGenAccess)
                {
                    return (m_sLastErrorA);
                }
            }
        }

        #endregion PublicShared Functions - Get-Props & Read-Only-Props

        #region General Private Attributes

        // Ci3fx-Version..
        private static Version m_eDLLVersion = new Version();
        /// <summary>
        /// All three version fields start as 0.0 and keep that value whenever SetModuleVersion
        /// cannot read the matching version.
        /// </summary>
        private static Version m_eDLLVersion_CI3FX = new Version();
        private static Version m_eDLLVersion_CI3DF_IFC = new Version();

        // CI3FX OprState...
        private static bool m_CI3FX_bExist;

        /// <summary>
        /// Written only by API_eInit, under m_lockGenAccess.
        /// </summary>
        private static bool m_CI3FX_bInitOK = false;

        // Structs values (returned with the read-only props)...
        private static CI3FX_Thread_ReqParams m_sReq = new CI3FX_Thread_ReqParams(0);            // Last a-sync request.
        /// <summary>
        /// m_sResult is filled by the completion handler; it is reset by each a-sync start, by the
        /// Act thread on entry and by ClearProps_All.
        /// </summary>
        private static CI3FX_Thread_Result m_sResult = new CI3FX_Thread_Result(0);               // Last a-sync result.
        /// <summary>
        /// Because the a-sync starts write only m_sLastErrorA, a synchronous call made meanwhile
        /// leaves the record of the last a-sync start intact.
        /// </summary>
        private static CI3FX_LastError m_sLastError = new CI3FX_LastError(0);                    // Last error of the sync commands.
        private static CI3FX_LastError m_sLastErrorA = new CI3FX_LastError(0);                   // Last error of the a-sync commands.

        #endregion General Private Attributes

        #region Constructor - sclsCI3FX_Ifc Constructor

        /// <summary>
        /// Runs once, before the first use of any static member. Its body sits in a try, so a
        /// failure is logged and the type still loads with whatever was set up so far; the worker
        /// objects are created last, so a failure earlier leaves both worker fields null and later
        /// thread calls fail inside their own catches.
        /// </summary>
        static sclsCI3FX_Ifc()
        {
            try
            {
                // Preset DLL presence (verified below)...
                m_CI3FX_bExist = true;

                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);


                // Local. 
                bool bError, bWarning;


                // Set Props to Default (Shared)...
                bError = false;
                bWarning = false;

                lock (m_lockGenAccess)
                {
                    m_sLastError = new CI3FX_LastError(0);          // "Not-valid" last error.
                    m_sLastErrorA = new CI3FX_LastError(0);         // "Not-valid" last error.
                } // End lock...


                // Get Version of this module...(Also set in properties...)
                SetModuleVersion();
                // SetModuleVersion has just stored the versions under the lock; they are read back
                // the same way for the start banner.
                string strCurSoftVer, strCurCI3FX_dllVer, strCurCI3DF_IFC_dllVer;

                lock (m_lockGenAccess)
                {
                    strCurSoftVer = m_eDLLVersion.ToString();
                    strCurCI3FX_dllVer = m_eDLLVersion_CI3FX.ToString();
                    strCurCI3DF_IFC_dllVer = m_eDLLVersion_CI3DF_IFC.ToString();
                } // End lock...

                // iMsgTypes stays 0 for the whole banner, so the blank line, separator and version
                // lines all use the same message type.
                int iMsgTypes = 0;  // DebugView.MsgTypes.Info
                DebugView.Write((DebugView.MsgTypes)iMsgTypes,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                "");

                strMessage = "------------------------------------------------";
                DebugView.Write((DebugView.MsgTypes)iMsgTypes,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);

                strMessage = $"CI3FX_Ifc-Class Start - V{strCurSoftVer}";
                DebugView.Write((DebugView.MsgTypes)iMsgTypes,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);

                strMessage = $"CI3FX.dll - V{strCurCI3FX_dllVer}";
                DebugView.Write((DebugView.MsgTypes)iMsgTypes,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);

                strMessage = $"CI3DF_Ifc-Class       - V{strCurCI3DF_IFC_dllVer}";
                DebugView.Write((DebugView.MsgTypes)iMsgTypes,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);


                // Get and view assembly location...(For clarity)
                try
                {
                    int iDebugMsgTypes = 0;
                    strMessage = $"Calling assembly: {Assembly.GetCallingAssembly().GetName()?.ToString()}";
                    DebugView.Write((DebugView.MsgTypes)iDebugMsgTypes,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "sclsCI3FX_Ifc(constructor)",
                                    strMessage);

                    // GetEntryAssembly can return null, for example when the process was started
                    // by unmanaged code, and then GetName throws; the surrounding catch drops that
                    // so the banner simply ends early.
                    strMessage = $"Entry assembly: {Assembly.GetEntryAssembly().GetName()?.ToString()}";
                    DebugView.Write((DebugView.MsgTypes)iDebugMsgTypes,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "sclsCI3FX_Ifc(constructor)",
                                    strMessage);
                }
                catch
                {
                    // "Fail Silently..."
                }


                // Check if Process-Engine DLL's do exist (in same path)...
                bool bSFTP_dllFileExist = false;

                // The double negation reads: the DLL counts as present only when the name is not
                // blank and File.Exists finds it. File.Exists returns false rather than throwing
                // for a missing file or an invalid path, so a missing DLL is not an exception
                // here.
                if (!((string.IsNullOrWhiteSpace(c_CI3FX_DllName)) || !(File.Exists(c_CI3FX_DllName)))) bSFTP_dllFileExist = true;

                lock (m_lockGenAccess)
                {
                    // This replaces the true preset set at the top of the constructor; if anything
                    // before this point threw, that preset true remains in place.
                    m_CI3FX_bExist = bSFTP_dllFileExist;
                } // End lock...

                strMessage = $"CI3FX.DLL Init: DLL ";
                strMessage += (bSFTP_dllFileExist ? "Exist, " : "Missing... , ");

                // bWarning is preset false and not changed in this constructor, so the cast yields
                // message type 2 whether the DLL exists or not.
                DebugView.Write((DebugView.MsgTypes)((bSFTP_dllFileExist && bWarning) ? 0 : 2),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);



                // Init SubSystems...

                // Thread-Ctl structs...
                ThreadAct_Init();
                // Both worker objects must exist before any a-sync start or Threads_bAreActive
                // call; the Act thread created here is not started and reports IsAlive false until
                // the Mid worker replaces it with a new one and starts that.
                ThreadMid_Init();


                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc(constructor)",
                                strMessage);
            }
        } // End - Constructor - sclsCI3FX_Ifc Constructor...

        #endregion Constructor - sclsCI3FX_Ifc Constructor

        #region Destructor - sclsCI3FX_Ifc Destructor - eDoManual

        /// <summary>
        /// Manual shutdown sequence: cancels any pending file-system wait first, then finalizes the
        /// library. eRes from the cancel is overwritten by the finalize result, and API_eFinalize
        /// also replaces m_sLastError, so the returned code and the last error both reflect the
        /// finalize step alone.
        /// </summary>
        public static CI3FXIFC_ResultType sclsCI3FX_Ifc_Destructor_eDoManual()
        {
            try
            {
                // LOCAL...
                bool bError;
                CI3FXIFC_ResultType eRes;

                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc_Destructor_eDoManual",
                                strMessage);

                // Preset locals...
                eRes = CI3FXIFC_ResultType.OK;

                // Cancel any possible Card-in-Place Query Wait...
                bError = false;
                // The cancel call is made while the library has not yet been finalized; bError
                // receives its bool but is not looked at afterwards.
                eRes = eStopDepositWait(ref bError);


                // Finalize CI3FX-Api...
                eRes = API_eFinalize();


                // End...
                int iMsgMode = ((int)eRes < 1000) ? 1 : 2;  // Info / Error
                // iMsgMode is 1 when eRes is below 1000 and 2 otherwise; here eRes can only be OK,
                // ERR_CI3FX_General or ERR_General, the codes API_eFinalize returns.
                strMessage = $"End({eRes.ToString()}).";
                DebugView.Write((DebugView.MsgTypes)iMsgMode,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc_Destructor_eDoManual",
                                strMessage);

                strMessage = "------------------------------------------------";
                DebugView.Write((DebugView.MsgTypes)iMsgMode,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc_Destructor_eDoManual",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "sclsCI3FX_Ifc_Destructor_eDoManual",
                                strMessage);

                // Both called methods catch their own exceptions, so this path is reached mainly
                // when logging itself throws.
                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - Destructor - sclsCI3FX_Ifc Destructor - eDoManual...

        #endregion Destructor - sclsCI3FX_Ifc Destructor - eDoManual

        #region Mgt-Props - SetModuleVersion

        /// <summary>
        /// Set the updated Class-Version.
        /// </summary>
        public static void SetModuleVersion()
        {
            // Each of the three reads below has its own try, so one failure leaves that version at
            // 0.0 without stopping the others; all three values are published together under one
            // lock at the end.
            try
            {
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "SetModuleVersion",
                                strMessage);


                // Local...
                bool bVersionStringValid;

                Version CurVersion = new Version();
                Version CurVersion_CI3FX_dll = new Version();
                Version CurVersion_CI3DF_IFC = new Version();
                string strCurVersionPlusModifier;


                // Get this program name and version...
                try
                {
                    // The executing assembly is this interface DLL, so this is its own
                    // AssemblyVersion.
                    CurVersion = Assembly.GetExecutingAssembly().GetName().Version;
                }
                catch (Exception ex)
                {
                    // Error...
                    strMessage = $"Failure getting \"CI3FX_Ifc.dll\"version..." +
                                 $"{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "SetModuleVersion",
                                    strMessage);
                }


                // Get "Ci3fx.dll" version...
                try
                {
                    // ReflectionOnlyLoadFrom reads the DLL's metadata without running its code,
                    // which is enough to get the version from its AssemblyName; a file that is not
                    // a managed assembly makes it throw, and that lands in the catch below.
                    if (!((string.IsNullOrWhiteSpace(c_CI3FX_DllName)) || !(File.Exists(c_CI3FX_DllName))))
                        CurVersion_CI3FX_dll = Assembly.ReflectionOnlyLoadFrom(c_CI3FX_DllName).GetName().Version;
                    else
                    {   // Name mismatch or file is missing...
                        // CurVersion_CI3FX_dll is still the 0.0 preset at this point, so this
                        // message ends in V0.0.
                        strMessage = $"\".\\CI3FX.dll\" Name-Mismatch or Missing...V{CurVersion_CI3FX_dll.ToString()}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "SetModuleVersion",
                                        strMessage);
                    } // End if ((string.IsNullOrWhiteSpace(c_CI3FX_DllName)) || File.Exists(c_CI3FX_DllName))...
                }
                catch (Exception ex)
                {
                    // Error...
                    strMessage = $"Failure getting \"CI3FX.dll\"version..." +
                                 $"{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                     DebugView.MsgSubTypes.None,
                                     "sclsCI3FX_Ifc",
                                     "SetModuleVersion",
                                     strMessage);
                }


                // Get "Ci3DF_IFC.dll" version...
                try
                {
                    // Parses strDLLVersion leniently: trims it, lower-cases it and drops one
                    // leading 'v'. Example: " V1.2.3 " becomes "v1.2.3", then "1.2.3", then
                    // Version 1.2.3; "v" alone becomes empty and is reported as a mismatch.
                    bVersionStringValid = true;

                    strCurVersionPlusModifier = CI3DF_Ifc.sclsCI3DF_Ifc.strDLLVersion;
                    // When the string is null or blank this block is skipped and the flag stays
                    // true, so new Version below throws and the catch logs that failure instead of
                    // the mismatch message.
                    if (!(string.IsNullOrWhiteSpace(strCurVersionPlusModifier)))
                    {
                        strCurVersionPlusModifier = strCurVersionPlusModifier.Trim().ToLower();

                        // Indexing [0] is safe here because the trimmed string is already known to
                        // be non-blank.
                        if (strCurVersionPlusModifier[0] == 'v') strCurVersionPlusModifier = strCurVersionPlusModifier.Substring(1);

                        if (string.IsNullOrWhiteSpace(strCurVersionPlusModifier)) bVersionStringValid = false;
                    }

                    // System.Version needs two to four dot-separated numbers; text such as
                    // "1.2.3-beta" makes it throw FormatException, caught below, and the version
                    // stays 0.0.
                    if (bVersionStringValid)
                    { CurVersion_CI3DF_IFC = new Version(strCurVersionPlusModifier); }
                    else
                    {   // Erroneous Version-String...
                        strMessage = $"\"CI3DF_IFC.dll\" Version-String Mismatch...\"{strCurVersionPlusModifier}\"" +
                                     $"...V{CurVersion_CI3DF_IFC.ToString()}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "SetModuleVersion",
                                        strMessage);
                    } // End if (bVersionStringValid)...
                }
                catch (Exception ex)
                {
                    // Error...
                    strMessage = $"Failure getting \"CI3DF_IFC.dll\" Version..." +
                                 $"{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "SetModuleVersion",
                                    strMessage);
                }


                // Get Lck & Save & Release...
                lock (m_lockGenAccess)
                {
                    // Publishing all three versions in one lock means a reader never sees a mix of
                    // values from two different calls.
                    m_eDLLVersion = CurVersion;
                    m_eDLLVersion_CI3FX = CurVersion_CI3FX_dll;
                    m_eDLLVersion_CI3DF_IFC = CurVersion_CI3DF_IFC;
                } // End lock...


                // End...
                strMessage = $"End(Cur=V{CurVersion.ToString()} , CI3FX.dll=V{CurVersion_CI3FX_dll.ToString()} , CI3DF_IFC.dll=V{CurVersion_CI3DF_IFC.ToString()}).";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "SetModuleVersion",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "SetModuleVersion",
                                strMessage);
            }
        } // End - SetModuleVersion...

        #endregion Mgt-Props - SetModuleVersion

        #region Aux Props Funcs - PermittedBanks_<Conv-Opr>

        /// <summary>
        /// Converts a \"List(int)\" to a \"string\" (with ',' delimiters).
        /// </summary>
        /// <param name="aiBankNo">List(int) Array.</param>
        /// <returns>String</returns>
        public static string PermittedBanks_ToStr(List<int> aiBankNo)
        {
            // Joins the list with commas and no spaces; null and an empty list both give "", and
            // the exception path returns "" too, so the result cannot tell those cases apart.
            try
            {
                string strMessage;
                strMessage = $"Start(NofItems={((aiBankNo == null) ? "NULL" : aiBankNo.Count.ToString())}).";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToStr",
                                strMessage);


                // Local...
                bool bReEntry;
                string strRes;

                bReEntry = false;
                strRes = "";


                if (!((aiBankNo == null) || (aiBankNo.Count <= 0)))
                {   // List is valid & has items...
                    foreach (int iBankNo in aiBankNo)
                    {
                        // bReEntry puts a comma before every item but the first. Example: [3, 17,
                        // 42] gives "3,17,42"; duplicates and negative numbers are written as they
                        // are.
                        if (bReEntry) strRes += ","; else bReEntry = true;

                        strRes += iBankNo.ToString();
                    } // End foreach (int iBankNo in aiBankNo)...
                } // End if (aiBankNo != null)...


                // End...
                strMessage = $"End(\"{strRes}\").";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToStr",
                                strMessage);

                return strRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToStr",
                                strMessage);

                return "";
            }
        } // End - PermittedBanks_ToStr...


        /// <summary>
        /// Converts a \"string\" (with ',' delimiters) to a \"List(int)\" Array.
        /// </summary>
        /// <param name="strPermittedBanks">String</param>
        /// <returns>List(int) Array.</returns>
        public static List<int> PermittedBanks_ToArray(string strPermittedBanks)
        {
            // Inverse of PermittedBanks_ToStr that tolerates bad entries: each comma-separated
            // piece is parsed on its own, and pieces that fail are logged and skipped. It never
            // returns null; blank input and a fatal error both give an empty list.
            try
            {
                string strMessage;
                strMessage = $"Start(\"{strPermittedBanks}\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToArray",
                                strMessage);


                // Local...
                int iBankNo;

                List<int> aRes = new List<int>();


                if (!(string.IsNullOrWhiteSpace(strPermittedBanks)))
                {   // Has non-empty string...
                    // Trim only removes the outer whitespace; spaces around each piece are still
                    // accepted, because int.Parse's default style allows leading and trailing
                    // white space.
                    strPermittedBanks = strPermittedBanks.Trim();

                    // String.Split never returns null and gives at least one element, so the guard
                    // below always passes; "3,,17" yields an empty middle piece that fails to
                    // parse and is skipped.
                    string[] strBankNums = strPermittedBanks.Split(',');
                    if (!((strBankNums == null) || (strBankNums.Length <= 0)))
                    {   // Converted elements exist...
                        foreach (string strBankNum in strBankNums)
                        {
                            try
                            {
                                // Example: " 3, x ,17" splits into "3", " x " and "17"; " x "
                                // throws FormatException and is skipped, giving [3, 17]. A number
                                // beyond the int range throws OverflowException and is skipped the
                                // same way.
                                iBankNo = int.Parse(strBankNum);

                                // Order and duplicates are kept, so "5,5" yields two entries.
                                aRes.Add(iBankNo);
                            }
                            catch (Exception ex)
                            {
                                // Error...
                                strMessage = $"BankNo Strint-To-Int Conversion Failure (\"{strBankNum}\")...{ex.Message}";
                                DebugView.Write(DebugView.MsgTypes.Warning,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3FX_Ifc",
                                                "PermittedBanks_ToArray",
                                                strMessage);
                            }
                        } // End foreach (string strBankNum in strBankNums)...
                    } // End if (strBankNums != null)...
                } // End if (!(string.IsNullOrWhiteSpace(strPermittedBanks)))...


                // End...
                strMessage = $"End(NofItems={((aRes != null) ? aRes.Count.ToString() : "NULL")}).";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToArray",
                                strMessage);

                return aRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "PermittedBanks_ToArray",
                                strMessage);

                return (new List<int>());
            }
        } // End - PermittedBanks_ToArray...

        #endregion Aux Props Funcs - PermittedBanks_<Conv-Opr>

        #region Aux Props Funcs - ClearProps_<X>

        /// <summary>
        /// Resets only the two last-error records; m_sReq and m_sResult keep their values, which
        /// ClearProps_All resets as well.
        /// </summary>
        public static void ClearProps_LastError()
        {
            try
            {
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_LastError",
                                strMessage);

                // Set Props to Default (Shared)...
                lock (m_lockGenAccess)
                {
                    m_sLastError = new CI3FX_LastError(0);
                    m_sLastErrorA = new CI3FX_LastError(0);
                } // End lock...

                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_LastError",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_LastError",
                                strMessage);
            }
        }

        /// <summary>
        /// Resets all four property structs in one lock, so no reader sees some cleared and some
        /// not. A worker still running is not affected and may write m_sResult again when it
        /// completes.
        /// </summary>
        public static void ClearProps_All()
        {
            try
            {
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_All",
                                strMessage);

                // Set Props to Default (Shared)...
                lock (m_lockGenAccess)
                {
                    m_sLastError = new CI3FX_LastError(0);
                    m_sLastErrorA = new CI3FX_LastError(0);
                    m_sReq = new CI3FX_Thread_ReqParams(0);
                    m_sResult = new CI3FX_Thread_Result(0);
                } // End lock...

                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_All",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ClearProps_All",
                                strMessage);
            }
        }

        #endregion Aux Props Funcs - ClearProps_<X>

        #region General Operation - SHARED Oprs - API_eInit
        /// <summary>
        /// Incharge of initializing the CI3FX-Api for operation (one time task).
        /// </summary>
        /// <param name="bRes">Returns the Interface Status (\'true\' = Legal).</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType API_eInit(ref bool bRes, string id, string hw_serial_number, string sw_serial_number)
        {
            // Initializes the library with the three identifiers passed straight to
            // ZalleRoAPI.initApi. The method returns OK whenever initApi does not throw, even if
            // it returned false, so success needs both bRes true and a code below 1000.
            try
            {
                // Preset Results...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eInit",
                                strMessage);

                // bRes is cleared first so that an exception before the final assignment leaves it
                // false.
                bRes = false;
                bool bRtnRes = false;

                CI3FXIFC_ResultType eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";

                CI3FX_LastError sLastError = new CI3FX_LastError(0);


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Init InitBOM details...
                    m_CI3FX_bInitOK = false;

                    // Preset Last Error...
                    m_sLastError = new CI3FX_LastError(0);
                } // End lock(m_lockGenAccess)...


                // Init...
                try
                {
                    // initApi's bool is the init outcome; it becomes bRes, the last error's
                    // bRtnRes and m_CI3FX_bInitOK.
                    bRtnRes = ZalleRoAPI.initApi(id, hw_serial_number, sw_serial_number);
                }
                catch (Exception ex)
                {
                    // Command Exception...
                    bRtnRes = false;

                    // A throw from initApi is reported as ERR_CI3FX_General with the exception
                    // message kept for the last error, rather than falling through to the outer
                    // catch's ERR_General.
                    eRes = CI3FXIFC_ResultType.ERR_CI3FX_General;

                    strErrMessage = $"{ex.Message}";
                    strMessage = $"Cmd-Error(ZalleRoAPI.initApi())...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "API_eInit",
                                    strMessage);
                } // End try...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.API_Init;
                sLastError.eIfcRes = eRes;
                sLastError.bRtnRes = bRtnRes;
                sLastError.strMsgErr = strErrMessage;

                // The last error and the init flag are published in two separate locks, so a
                // reader between them can see the new last error while m_CI3FX_bInitOK still reads
                // false.
                lock (m_lockGenAccess)
                {
                    m_sLastError = sLastError;
                } // End lock(m_lockGenAccess)...


                // Exit...
                bRes = bRtnRes;


                // Set Shared Props...
                lock (m_lockGenAccess)
                {
                    m_CI3FX_bInitOK = bRes;
                } // End lock(m_lockGenAccess)...


                // End...
                strMessage = $"End ({eRes.ToString()}) - RtnRes={bRes.ToString()}.";
                // Logged at info only when both the bool and the code show success; initApi
                // returning false without throwing gives eRes OK but an error-level line.
                DebugView.Write(((bRes && ((int)eRes < 1000)) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eInit",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    // Outer catch: records ERR_General as the last error, and the inner try keeps
                    // a second failure from escaping. m_CI3FX_bInitOK keeps its false preset
                    // unless the exception came after it was set.
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.API_Init;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastError = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eInit",
                                strMessage);

                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - API_eInit...

        #endregion Api-Setup - Operations - SHARED Oprs - API_eInit

        #region Api-Setup - Operations - SHARED Oprs - API_eFinalize
        /// <summary>
        /// Incharge of finalizing the CI3FX-Api for operation (one time task).
        /// </summary>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType API_eFinalize()
        {
            // Calls ZalleRoAPI.finalizeApi and records the outcome as API_Finalize. finalizeApi
            // returns no value, so bRtnRes in this last error is always the false preset and
            // success is judged from the result code alone; m_CI3FX_bInitOK is not changed here.
            try
            {
                // Preset Results...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eFinalize",
                                strMessage);

                CI3FXIFC_ResultType eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";

                CI3FX_LastError sLastError = new CI3FX_LastError(0);


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastError = new CI3FX_LastError(0);
                } // End lock(m_lockGenAccess)...


                // Finalize...
                try
                {
                    ZalleRoAPI.finalizeApi();
                }
                catch (Exception ex)
                {
                    // Command Exception...
                    eRes = CI3FXIFC_ResultType.ERR_CI3FX_General;

                    // A throw from finalizeApi is reported as ERR_CI3FX_General, with its message
                    // kept for the last error.
                    strErrMessage = $"{ex.Message}";
                    strMessage = $"Cmd-Error(ZalleRoAPI.API_eFinalize())...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "API_eFinalize",
                                    strMessage);
                } // End try...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.API_Finalize;
                sLastError.eIfcRes = eRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastError = sLastError;
                } // End lock(m_lockGenAccess)...


                // End...
                strMessage = $"End ({eRes.ToString()}" +
                             $"{((int)eRes < 1000 ? ")." : ")...")}";
                // No bool is involved here, so the level depends only on eRes: OK gives info, and
                // ERR_CI3FX_General gives error.
                DebugView.Write(((((int)eRes) < 1000) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eFinalize",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.API_Finalize;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastError = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "API_eFinalize",
                                strMessage);

                // The outer catch has already stored ERR_General with the exception text as the
                // last error before returning the same code.
                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - API_eFinalize...

        #endregion Api-Setup - Operations - SHARED Oprs - API_eFinalize

        #region API-Intf - I/O Functionality - SHARED Oprs - eStartDeposit

        /// <summary>
        /// Starts Deposit API.
        /// </summary>
        /// <param name="bRes">Returns the Interface Status (\'true\' = Legal).</param>
        /// <param name="OprMode_bWait">true - Wait for client card to arrive; false -  Check for client card and exit immediately.</param>
        /// <param name="OprMode_bStandAlone">true - Execute <I>ZalleRoAPI.cancelWaitForFileSystemChanges()</I> first to cancel pending commands; false - Act with any pending commands as well.</param>
        /// <param name="strPermittedBanks">Delimited String of permitted banks for handling, leaving this empty indicates to support all available.</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType eStartDeposit(ref bool bRes, bool OprMode_bWait, bool OprMode_bStandAlone, bool OprMode_bGUI, string strPermittedBanks)
        {
            // Runs a deposit synchronously on the calling thread: converts the bank string to a
            // list, calls ZalleRoAPI.processDeposits with the config file name, the literal
            // "sftp.xml" and the three mode flags, then records the outcome as StartDeposit. The
            // a-sync path reaches this same method from the Act thread.
            try
            {
                // Local...

                // Preset Results...
                string strMessage = $"Start(Wait {((OprMode_bWait) ? "ON" : "OFF")}" +
                                    $", SA {((OprMode_bStandAlone) ? "ON" : "OFF")}" +
                                    $", GUI {((OprMode_bGUI) ? "ON" : "OFF")}" +
                                    (string.IsNullOrWhiteSpace(strPermittedBanks) ? ", Banks=Empty...)." : $", Banks=\"{strPermittedBanks}\").");

                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit",
                                strMessage);

                // Both bools start false, so any path that never reaches the library call reports
                // failure.
                bool bRtnRes = false;
                bRes = false;


                CI3FXIFC_ResultType eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";

                // When strPermittedBanks is blank this empty list is passed on unchanged; a string
                // whose pieces all fail to parse also ends up as an empty list, which the library
                // receives in the same form.
                List<int> aPermittedBanks = new List<int>();

                CI3FX_LastError sLastError = new CI3FX_LastError(0);


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastError = new CI3FX_LastError(0);
                } // End lock(m_lockGenAccess)...


                // Set Banking-No to ARRAY...
                if (!(string.IsNullOrWhiteSpace(strPermittedBanks)))
                {
                    aPermittedBanks = PermittedBanks_ToArray(strPermittedBanks);

                    strMessage = $"Bank-List Has {aPermittedBanks.Count.ToString()} items.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartDeposit",
                                    strMessage);
                }
                else
                {
                    // A blank bank list only logs a warning; the deposit still runs.
                    strMessage = $"Bank-List Empty...";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartDeposit",
                                    strMessage);
                }


                // Start Deposit...
                try
                {
                    // Start Process...
                    bRtnRes = ZalleRoAPI.processDeposits(c_CI3FX_ConfigFileName,
                                                           "sftp.xml",
                                                           OprMode_bWait,
                                                           OprMode_bStandAlone,
                                                           OprMode_bGUI,
                                                           aPermittedBanks);
                }
                catch (Exception ex)
                {
                    // Command-Function Exception...
                    bRtnRes = false;

                    // A throw from processDeposits sets ERR_CI3FX_General; a normal false return
                    // leaves eRes at OK, so callers must check bRes as well as the code.
                    eRes = CI3FXIFC_ResultType.ERR_CI3FX_General;

                    strErrMessage = $"{ex.Message}";
                    strMessage = $"Cmd-Error(ZalleRoAPI.processDeposits())...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartDeposit",
                                    strMessage);
                } // End try...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.StartDeposit;
                sLastError.eIfcRes = eRes;
                sLastError.bRtnRes = bRtnRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastError = sLastError;
                } // End lock(m_lockGenAccess)...


                // Exit...
                bRes = bRtnRes;


                // End...
                strMessage = $"End ({eRes.ToString()}) - RtnRes={bRtnRes.ToString()}.";
                // Info level only when processDeposits returned true and did not throw.
                DebugView.Write(((bRtnRes && ((int)eRes < 1000)) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.StartDeposit;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastError = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }
                

                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit",
                                strMessage);

                // bRes keeps whatever it held when the exception happened, which is false unless
                // the throw came after the final assignment.
                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - eStartDeposit...

        #endregion API-Intf  - I/O Functionality - SHARED Oprs - eStartDeposit

        #region API-Intf - I/O Functionality - SHARED Oprs - eStartArchive

        /// <summary>
        /// Starts Archive API.
        /// </summary>
        /// <param name="bRes">Returns the Interface Status (\'true\' = Legal).</param>
        /// <param name="OprMode_bGUI">A X.M.L. signal of "gui" is only paired with a GUI-Interactivity.</param>
        /// <param name="strPermittedBanks">Delimited String of permitted banks for handling, leaving this empty indicates to support all available.</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType eStartArchive(ref bool bRes, bool OprMode_bGUI, string strPermittedBanks)
        {
            // Same pattern as eStartDeposit, but calls ZalleRoAPI.processArchive with only the GUI
            // flag and the bank list and records the outcome as StartArchive; the Act thread calls
            // it for a-sync archive requests.
            try
            {
                // Local...
                string strMessage = $"Start(GUI {((OprMode_bGUI) ? "ON" : "OFF")}" +
                                    (string.IsNullOrWhiteSpace(strPermittedBanks) ? ", Banks=Empty...)." : $", Banks=\"{strPermittedBanks}\").");

                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive",
                                strMessage);

                bool bRtnRes = false;
                bRes = false;


                CI3FXIFC_ResultType eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";

                List<int> aPermittedBanks = new List<int>();

                CI3FX_LastError sLastError = new CI3FX_LastError(0);


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastError = new CI3FX_LastError(0);
                } // End lock(m_lockGenAccess)...


                // Set Banking-No to ARRAY...
                if (!(string.IsNullOrWhiteSpace(strPermittedBanks)))
                {
                    // Unparsable pieces are dropped, so "3,x" hands processArchive [3]; the count
                    // logged next is taken after that conversion.
                    aPermittedBanks = PermittedBanks_ToArray(strPermittedBanks);
                    
                    strMessage = $"Bank-List Has {aPermittedBanks.Count.ToString()} items.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartArchive",
                                    strMessage);
                }
                else
                {
                    strMessage = $"Bank-List Empty...";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartArchive",
                                    strMessage);
                }


                // Start Archive...
                try
                {
                    // Start Process...
                    bRtnRes = ZalleRoAPI.processArchive(c_CI3FX_ConfigFileName,
                                                          "sftp.xml",
                                                          OprMode_bGUI,
                                                          aPermittedBanks);
                }
                catch (Exception ex)
                {
                    // Command-Function Exception...
                    bRtnRes = false;

                    // As on the deposit path, only a throw changes eRes; a false return shows up
                    // only in bRes and in the last error's bRtnRes.
                    eRes = CI3FXIFC_ResultType.ERR_CI3FX_General;

                    strErrMessage = $"{ex.Message}";
                    strMessage = $"Cmd-Error(ZalleRoAPI.processArchive())...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartArchive",
                                    strMessage);
                } // End try...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.StartArchive;
                sLastError.eIfcRes = eRes;
                sLastError.bRtnRes = bRtnRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastError = sLastError;
                } // End lock(m_lockGenAccess)...


                // Exit...
                bRes = bRtnRes;


                // End...
                strMessage = $"End ({eRes.ToString()}) - RtnRes={bRtnRes.ToString()}.";
                // Info level only when processArchive returned true and did not throw.
                DebugView.Write(((bRtnRes && ((int)eRes < 1000)) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.StartArchive;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastError = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive",
                                strMessage);

                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - eStartArchive...

        #endregion API-Intf  - I/O Functionality - SHARED Oprs - eStartArchive

        #region API-Intf - I/O Functionality - SHARED Oprs - eStopDepositWait

        /// <summary>
        /// Stops oS Service wait for card scenario.
        /// </summary>
        /// <param name="bRes">Returns the Interface Status (\'true\' = Legal).</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType eStopDepositWait(ref bool bRes)
        {
            // Calls ZalleRoAPI.cancelWaitForFileSystemChanges and records the result as
            // StopDepositWait. Unlike the other synchronous methods, bRes and bRtnRes are preset
            // true, and the outer catch returns WRN_General (1001) instead of ERR_General.
            try
            {
                // Local...

                // Preset Results...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStopDepositWait",
                                strMessage);

                // The true preset is replaced by the library's bool, or by false on a throw, so it
                // only remains when an exception escapes before the final assignment.
                bool bRtnRes = true;
                bRes = true;


                CI3FXIFC_ResultType eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";

                CI3FX_LastError sLastError = new CI3FX_LastError(0);


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastError = new CI3FX_LastError(0);
                } // End lock(m_lockGenAccess)...


                // Cancel Deposit Wait...
                try
                {
                    // This call does not touch m_ci3fx_thread_Mid or m_ci3fx_thread_Act; any
                    // effect on a deposit the workers are running comes only through the library.
                    bRtnRes = ZalleRoAPI.cancelWaitForFileSystemChanges();
                }
                catch (Exception ex)
                {
                    // Command Exception...
                    bRtnRes = false;

                    eRes = CI3FXIFC_ResultType.ERR_CI3FX_General;

                    strErrMessage = $"{ex.Message}";
                    strMessage = $"Cmd-Error(ZalleRoAPI.cancelWaitForFileSystemChanges())...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStopDepositWait",
                                    strMessage);
                } // End try...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.StopDepositWait;
                sLastError.eIfcRes = eRes;
                sLastError.bRtnRes = bRtnRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastError = sLastError;
                } // End lock(m_lockGenAccess)...


                // Exit...
                bRes = bRtnRes;


                // End...
                strMessage = $"End ({eRes.ToString()}) - Res={bRtnRes.ToString()}";
                DebugView.Write(((bRtnRes && ((int)eRes < 1000)) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStopDepositWait",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.StopDepositWait;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastError = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStopDepositWait",
                                strMessage);

                // WRN_General is 1001, so callers testing for a value below 1000 still see a
                // failure here, while a test for below 2000 treats it as non-fatal.
                return CI3FXIFC_ResultType.WRN_General;
            }
        } // End - eStopDepositWait...

        #endregion API-Intf  - I/O Functionality - SHARED Oprs - eStopDepositWait

        #region API-Intf - I/O Functionality - SHARED Oprs - eStartDeposit_ASync

        /// <summary>
        /// a-Sync command \'eStartDeposit()\' core workload.
        /// </summary>
        /// <param name="OprMode_bWait">true - Wait for client card to arrive; false -  Check for client card and exit immediately.</param>
        /// <param name="OprMode_bStandAlone">true - Execute <I>ZalleRoAPI.cancelWaitForFileSystemChanges()</I> first to cancel pending commands; false - Act with any pending commands as well.</param>
        /// <param name="strPermittedBanks">Delimited String of permitted banks for handling, leaving this empty indicates to support all available.</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType eStartDeposit_ASync(bool OprMode_bWait, bool OprMode_bStandAlone, bool OprMode_bGUI, string strPermittedBanks)
        {
            // Queues a deposit on the workers and returns at once; the outcome arrives later
            // through EVH_ASyncCmdCompleted and sResult. Returned codes: OK when the worker was
            // started, ERR_Threads_AlreadyActive when either worker is busy,
            // ERR_Threads_StartFailure when RunWorkerAsync throws, and ERR_General for anything
            // else.
            CI3FXIFC_ResultType eRes;

            CI3FX_Thread_ReqParams sThrdReq = new CI3FX_Thread_ReqParams(0);

            CI3FX_LastError sLastError = new CI3FX_LastError(0);
            try
            {
                // Preset Results...
                string strMessage = $"Start(Wait {((OprMode_bWait) ? "ON" : "OFF")}" +
                                    $", SA {((OprMode_bStandAlone) ? "ON" : "OFF")}" +
                                    $", GUI {((OprMode_bGUI) ? "ON" : "OFF")}" +
                                    (string.IsNullOrWhiteSpace(strPermittedBanks) ? ", Banks=Empty...)." : $", Banks=\"{strPermittedBanks}\").");

                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit_ASync",
                                strMessage);

                eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastErrorA = new CI3FX_LastError(0); // Thread-based only, kept apart from the sync last-error...

                    // Preset Request values...
                    m_sReq = new CI3FX_Thread_ReqParams(0);
                } // End lock(m_lockGenAccess)...


                // Check if thread already active...
                if (Threads_bAreActive(false))
                {
                    // Threads already active - abort request...
                    eRes = CI3FXIFC_ResultType.ERR_Threads_AlreadyActive;

                    // Threads_bAreActive(false) is the any-worker test, so a request is refused
                    // when the Mid worker is busy or when an Act thread is still alive, for
                    // example one still running after an earlier cancel.
                    strMessage = $"Threads Already active - Aborting Request.";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartDeposit_ASync",
                                    strMessage);
                } // End if (Threads_bAreActive(false))...


                // Start Thread work...
                if ((int)eRes < 2000)
                {   // No error before...

                    // Set Thread Param...
                    sThrdReq.eMethode = CI3FX_Methode.StartDeposit;
                    // The plain StartDeposit value is stored, not StartDeposit_ASync; the Act
                    // thread's switch accepts both, and it calls eStartDeposit with the fields set
                    // here.
                    sThrdReq.OprMode_bWait = OprMode_bWait;
                    sThrdReq.OprMode_bStandAlone = OprMode_bStandAlone;
                    sThrdReq.OprMode_bGUI = OprMode_bGUI;
                    // Only the outer whitespace is trimmed here; the individual pieces are parsed
                    // later, on the Act thread, by eStartDeposit.
                    sThrdReq.strPermittedBankNums = (string.IsNullOrWhiteSpace(strPermittedBanks) ? "" : strPermittedBanks.Trim());

                    // m_sReq and a reset m_sResult are written before RunWorkerAsync, so a caller
                    // reading sResult right after this method returns sees bValid false until the
                    // command completes.
                    lock (m_lockGenAccess)
                    {
                        // Save Thread Param...
                        m_sReq = sThrdReq;

                        // Reset Threads Status.
                        m_sResult = new CI3FX_Thread_Result(0);
                    } // End lock(m_lockGenAccess)...


                    // Start background thread.
                    strMessage = $"ASync-Cmd Req: {sThrdReq.ToString()}";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartDeposit_ASync",
                                    strMessage);

                    // RunWorkerAsync boxes the struct into e.Argument and returns once the worker
                    // is queued. If another request got past the busy check first, IsBusy makes it
                    // throw InvalidOperationException, reported as ERR_Threads_StartFailure;
                    // m_sReq then already holds this request.
                    try
                    {
                        // Invokes the run-worker event...
                        m_ci3fx_thread_Mid.RunWorkerAsync(sThrdReq);
                    }
                    catch (Exception ex)
                    {
                        // Error...
                        eRes = CI3FXIFC_ResultType.ERR_Threads_StartFailure;

                        strErrMessage = $"{ex.Message}";
                        strMessage = $"ASync-Request Failure...{ex.Message}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "eStartDeposit_ASync",
                                        strMessage);
                    } // End try-catch()...
                } // End if ((int)eRes < 2000)...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.StartDeposit_ASync;
                // The a-sync last error records only whether the start was accepted; its bRtnRes
                // stays false in every case.
                sLastError.eIfcRes = eRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastErrorA = sLastError;
                } // End lock(m_lockGenAccess)...


                // End...
                strMessage = $"End ({eRes.ToString()})" +
                             $"{(((int)eRes) < 1000 ? "." : "...")}";
                // Only OK is logged at info; a refused or failed start is logged at error level.
                DebugView.Write(((((int)eRes) < 1000) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit_ASync",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.StartDeposit_ASync;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastErrorA = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartDeposit_ASync",
                                strMessage);

                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - eStartDeposit_ASync...

        #endregion API-Intf  - I/O Functionality - SHARED Oprs - eStartDeposit_ASync

        #region API-Intf - I/O Functionality - SHARED Oprs - eStartArchive_ASync

        /// <summary>
        /// a-Sync command \'eStartArchive()\' core workload.
        /// </summary>
        /// <param name="OprMode_bGUI">A X.M.L. signal of "gui" is only paired with a GUI-Interactivity.</param>
        /// <param name="strPermittedBanks">Delimited String of permitted banks for handling, leaving this empty indicates to support all available.</param>
        /// <returns>Interface Status (@see:CI3FXIFC_ResultType)</returns>
        public static CI3FXIFC_ResultType eStartArchive_ASync(bool OprMode_bGUI, string strPermittedBanks)
        {
            // Archive counterpart of eStartDeposit_ASync, with the same busy check, request
            // storage and return codes; the request carries only the GUI flag and the banks,
            // leaving Wait and SA at their false presets.
            CI3FXIFC_ResultType eRes;

            CI3FX_Thread_ReqParams sThrdReq = new CI3FX_Thread_ReqParams(0);

            CI3FX_LastError sLastError = new CI3FX_LastError(0);
            try
            {
                // Preset Results...
                string strMessage = $"Start(GUI {((OprMode_bGUI) ? "ON" : "OFF")}" +
                                    (string.IsNullOrWhiteSpace(strPermittedBanks) ? ", Banks=Empty...)." : $", Banks=\"{strPermittedBanks}\").");

                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive_ASync",
                                strMessage);

                eRes = CI3FXIFC_ResultType.OK;
                string strErrMessage = "";


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Last Error...
                    m_sLastErrorA = new CI3FX_LastError(0); // Thread-based only, kept apart from the sync last-error...

                    // Preset Request values...
                    m_sReq = new CI3FX_Thread_ReqParams(0);
                } // End lock(m_lockGenAccess)...


                // Check if thread already active...
                if (Threads_bAreActive(false))
                {
                    // Threads already active - abort request...
                    eRes = CI3FXIFC_ResultType.ERR_Threads_AlreadyActive;

                    // Refused because a worker is busy: the request fields are not filled, so
                    // m_sReq keeps the reset values written just above.
                    strMessage = $"Threads Already active - Aborting Request.";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartArchive_ASync",
                                    strMessage);
                } // End if (Threads_bAreActive(false))...


                // Start Thread work...
                if ((int)eRes < 2000)
                {   // No error before...

                    // Set Thread Param...
                    sThrdReq.eMethode = CI3FX_Methode.StartArchive;
                    // StartArchive makes the Act thread call eStartArchive, which does not use the
                    // Wait and SA fields.
                    sThrdReq.OprMode_bGUI = OprMode_bGUI;
                    sThrdReq.strPermittedBankNums = (string.IsNullOrWhiteSpace(strPermittedBanks) ? "" : strPermittedBanks.Trim());

                    // As in the deposit start, the request and a reset result are stored before
                    // the worker is queued, so sResult reads bValid false from here until
                    // completion.
                    lock (m_lockGenAccess)
                    {
                        // Save Thread Param...
                        m_sReq = sThrdReq;

                        // Reset Threads Status.
                        m_sResult = new CI3FX_Thread_Result(0);
                    } // End lock(m_lockGenAccess)...


                    // Start background thread.
                    strMessage = $"ASync-Cmd Req: {sThrdReq.ToString()}";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "eStartArchive_ASync",
                                    strMessage);

                    try
                    {
                        // Invokes the run-worker event...
                        m_ci3fx_thread_Mid.RunWorkerAsync(sThrdReq);
                    }
                    catch (Exception ex)
                    {
                        // Error...
                        eRes = CI3FXIFC_ResultType.ERR_Threads_StartFailure;

                        // A failed queue leaves m_sReq holding this request while no worker runs
                        // it; the code returned is ERR_Threads_StartFailure.
                        strErrMessage = $"{ex.Message}";
                        strMessage = $"ASync-Request Failure...{ex.Message}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "eStartArchive_ASync",
                                        strMessage);
                    } // End try-catch()...
                } // End if ((int)eRes < 2000)...


                // Update last_error structure...
                sLastError.eMethode = CI3FX_Methode.StartArchive_ASync;
                sLastError.eIfcRes = eRes;
                sLastError.strMsgErr = strErrMessage;

                lock (m_lockGenAccess)
                {
                    m_sLastErrorA = sLastError;
                } // End lock(m_lockGenAccess)...


                // End...
                strMessage = $"End ({eRes.ToString()})" +
                             $"{(((int)eRes) < 1000 ? "." : "...")}";
                DebugView.Write(((((int)eRes) < 1000) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive_ASync",
                                strMessage);

                return eRes;
            }
            catch (Exception ex)
            {
                // Last-Error stored...
                try
                {
                    CI3FX_LastError sLErr = new CI3FX_LastError(0);
                    sLErr.eMethode = CI3FX_Methode.StartArchive_ASync;
                    sLErr.eIfcRes = CI3FXIFC_ResultType.ERR_General;
                    sLErr.strMsgErr = ex.Message;

                    lock (m_lockGenAccess)
                    {
                        m_sLastErrorA = sLErr;
                    } // End lock(m_lockGenAccess)...
                }
                catch { }


                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "eStartArchive_ASync",
                                strMessage);

                return CI3FXIFC_ResultType.ERR_General;
            }
        } // End - eStartArchive_ASync...

        #endregion API-Intf  - I/O Functionality - SHARED Oprs - eStartArchive_ASync

        #region API-Intf - Misc Threading Internals - ThreadAct_Init

        /// <summary>
        /// Act Thread Instantiation.
        /// </summary>
        private static void ThreadAct_Init()
        {
            // Builds a new, unstarted Act thread and replaces the field. The static constructor
            // calls it once, and the Mid worker calls it again before every command because a
            // Thread object can be started only once; the old reference is simply dropped.
            try
            {
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadAct_Init",
                                strMessage);

                // Create...
                m_ci3fx_thread_Act = new Thread(m_ci3fx_thread_Act_DoWork);

                // The apartment state has to be set before Start, since SetApartmentState cannot
                // change a thread that is already running; this is another reason the thread
                // object is rebuilt each time.
                m_ci3fx_thread_Act.SetApartmentState(ApartmentState.STA);
                // As a background thread it does not keep the process alive once all foreground
                // threads have ended.
                m_ci3fx_thread_Act.IsBackground = true;
                m_ci3fx_thread_Act.Priority = ThreadPriority.Normal;
                m_ci3fx_thread_Act.Name = "CI3GS-CI3FX-Thread: Activate Cmds(Act)";

                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadAct_Init",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadAct_Init",
                                strMessage);
            }
        } // End - ThreadAct_Init...

        /// <summary>
        /// Mid Thread Instantiation.
        /// </summary>
        private static void ThreadMid_Init()
        {
            // Creates the single BackgroundWorker reused for every a-sync command and attaches its
            // two handlers; only the static constructor calls this, so the handlers are attached
            // once.
            try
            {
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadMid_Init",
                                strMessage);

                // Create...
                m_ci3fx_thread_Mid = new BackgroundWorker();

                m_ci3fx_thread_Mid.WorkerReportsProgress = false;
                // Required by Threads_bAbort: with cancellation support, CancelAsync sets
                // CancellationPending, which the Mid worker's wait loop checks; without it
                // CancelAsync would throw InvalidOperationException.
                m_ci3fx_thread_Mid.WorkerSupportsCancellation = true;

                m_ci3fx_thread_Mid.DoWork += new DoWorkEventHandler(m_ci3fx_thread_Mid_DoWork);
                // RunWorkerCompleted is raised through the SynchronizationContext captured when
                // RunWorkerAsync was called, so when the start came from a UI thread the
                // completion handler and the event run on that UI thread; otherwise they run on a
                // thread-pool thread.
                m_ci3fx_thread_Mid.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_ci3fx_thread_Mid_RunWorkerCompleted);


                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadMid_Init",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "ThreadMid_Init",
                                strMessage);
            }
        } // End - ThreadMid_Init...

        #endregion API-Intf  - Misc Threading Internals - ThreadAct_Init

        #region API-Intf - Misc Threading Internals - Threads_<X>

        /// <summary>
        /// Check if <I>m_ci3fx_thread_Act</I> or <I>m_ci3fx_thread_Mid</I> (stand-alone or dependent) are active...
        /// </summary>
        /// <param name="bAll">The condition "AND" (true) or "OR" (false) to be checked between thread states.</param>
        /// <param name="bThrdActive_Act"></param>
        /// <param name="bThrdActive_Mid"></param>
        /// <returns></returns>
        public static bool Threads_bAreActive(bool bAll, ref bool bThrdActive_Act, ref bool bThrdActive_Mid)
        {
            // Samples both workers once: Act through Thread.IsAlive and Mid through
            // BackgroundWorker.IsBusy, combined with AND when bAll is true and with OR otherwise.
            // Example: Act free and Mid busy gives true for bAll false and false for bAll true.
            // The answer can change right after it is returned.
            try
            {
                // Local...
                bool bRes = false;          // Interface Status...

                bool bThreadIsActive_Act = false;   // Client Thrd_Act active indicator...
                bool bThreadIsActive_Mid = false;   // Client Thrd_Mid active indicator...

                // Preset Results...
                string strMessage = $"Start({((bAll) ? "All" : "Any")}).";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive",
                                strMessage);

                bRes = false;           // (false = InActive), (true = Active)...
                bThreadIsActive_Act = false;    // (false = Free), (true = Active)...            
                bThreadIsActive_Mid = false;    // (false = Free), (true = Active)...       
                // The out flags are cleared first, so every exit, including the outer catch,
                // leaves them defined.
                bThrdActive_Act = false;    // (false = Free), (true = Active)... - SYNC-OUT...           
                bThrdActive_Mid = false;    // (false = Free), (true = Active)... - SYNC-OUT...   


                // Check Threads Resources...
                try
                {
                    // A null field, as when the static constructor failed before creating the
                    // workers, raises NullReferenceException here and is counted as not active.
                    bThreadIsActive_Act = m_ci3fx_thread_Act.IsAlive;
                }
                catch (Exception ex)
                {
                    bThreadIsActive_Act = false;

                    // Error...
                    strMessage = $"\"m_ci3fx_thread_Act\" Failure...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAreActive",
                                    strMessage);
                } // End try-catch()...

                try
                {
                    bThreadIsActive_Mid = m_ci3fx_thread_Mid.IsBusy;
                }
                catch (Exception ex)
                {
                    bThreadIsActive_Mid = false;

                    // Error...
                    strMessage = $"\"m_ci3fx_thread_Mid\" Failure...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAreActive",
                                    strMessage);
                } // End try-catch()...


                // Update...
                bRes = (bAll) ? (bThreadIsActive_Mid && bThreadIsActive_Act) :
                                (bThreadIsActive_Mid || bThreadIsActive_Act);

                bThrdActive_Act = bThreadIsActive_Act;
                bThrdActive_Mid = bThreadIsActive_Mid;


                // End...
                strMessage = $"End({((bRes) ? "Active" : "Free")}) - " +
                             $"ThrdAct {((bThreadIsActive_Act) ? "Active" : "Free")} , ThrdMid {((bThreadIsActive_Mid) ? "Active." : "Free.")}";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive",
                                strMessage);

                return bRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive",
                                strMessage);

                bThrdActive_Act = false;    // Sync-Out...       
                bThrdActive_Mid = false;    // Sync-Out...       

                return false;
            }
        } // End - Threads_bAreActive(.., ..)...

        /// <summary>
        /// Convenience overload that discards the per-worker flags; the a-sync start methods call
        /// it with bAll false.
        /// </summary>
        public static bool Threads_bAreActive(bool bAll)
        {
            try
            {
                // Local...
                bool bRes = false;          // Interface Status...

                bool bThreadIsActive_Act = false;   // Client Thrd_Act active indicator...
                bool bThreadIsActive_Mid = false;   // Client Thrd_Mid active indicator...


                // Preset Results...
                string strMessage = $"Start({((bAll) ? "All" : "Any")}).";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive(slim)",
                                strMessage);

                bRes = false;           // (false = InActive), (true = Active)...
                bThreadIsActive_Act = false;    // (false = Free), (true = Active)...            
                bThreadIsActive_Mid = false;    // (false = Free), (true = Active)...       


                // Check...
                bRes = Threads_bAreActive(bAll, ref bThreadIsActive_Act, ref bThreadIsActive_Mid);


                // End...
                strMessage = $"End({((bRes) ? "Active" : "Free")}) - " +
                             $"ThrdAct {((bThreadIsActive_Act) ? "Active" : "Free")} , ThrdMid {((bThreadIsActive_Mid) ? "Active." : "Free.")}";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive(slim)",
                                strMessage);

                return bRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAreActive(slim)",
                                strMessage);

                return false;
            }
        } // End - Threads_bAreActive(...)...

        /// <summary>
        /// Abort <I>m_ci3fx_thread_Act</I> & <I>m_ci3fx_thread_Mid</I> (stand-alone or dependent).
        /// </summary>
        /// <param name="bThrdAbortOK_Act"></param>
        /// <param name="bThrdAbortOK_Mid"></param>
        /// <returns></returns>
        public static bool Threads_bAbort(ref bool bThrdAbortOK_Act, ref bool bThrdAbortOK_Mid)
        {
            // Stops whatever is running: a live Act thread is aborted with Thread.Abort, and a
            // busy Mid worker is asked to cancel with CancelAsync, which only sets a flag. Each
            // part reports its own success; a worker that was not running counts as success, so
            // the method returns true unless one of the two calls threw.
            try
            {
                // Preset...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort",
                                strMessage);

                bool bResAct_Abort = true;          // Sync-sfx: "_Act"...
                bool bResMid_Abort = true;          // Sync-sfx: "_Mid"...

                bool bRes = true;                   // Full operation state...

                bThrdAbortOK_Act = true;            // Sync-Out "m_ci3fx_thread_Act"...
                bThrdAbortOK_Mid = true;            // Sync-Out "m_ci3fx_thread_Mid"...


                // Abort - Thrd_Act (test 1st, only if active)...
                if (m_ci3fx_thread_Act.IsAlive)
                {
                    // Thrd_Act-wrk is active...
                    strMessage = $"Thread \"m_ci3fx_thread_Act\" Is Active - Aborting...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAbort",
                                    strMessage);

                    // If Abort takes effect, the Act thread's finally block still clears
                    // m_ci3fx_threadAct_bActive and pulses the Mid worker; if Abort throws, the
                    // catch below marks the Act part as failed and the flag is left as it was.
                    try
                    {
                        // Abort Thread work...
                        m_ci3fx_thread_Act.Abort();
                    }
                    catch (Exception ex)
                    {
                        // Error...
                        bResAct_Abort = false;

                        strMessage = $"Thread \"m_ci3fx_thread_Act\" Abort Failure...{ex.Message}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "Threads_bAbort",
                                        strMessage);
                    } // End try-catch()...
                }
                else
                {
                    // Thrd_Act-wrk not active...
                    strMessage = $"Thread \"m_ci3fx_thread_Act\" Is NOT Active - Skipping Command...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAbort",
                                    strMessage);
                } // End if (m_ci3fx_thread_Act.IsAlive)...


                // Abort - Thrd_Mid (test 2sd, only if active)...
                if (m_ci3fx_thread_Mid.IsBusy)
                {
                    // Thrd_Mid-wrk is active...
                    strMessage = $"Thread \"m_ci3fx_thread_Mid\" Is Active - Aborting...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAbort",
                                    strMessage);

                    // CancelAsync returns at once; the Mid worker notices CancellationPending on
                    // its next wake-up, within about one second given its Wait timeout, and then
                    // ends its wait without stopping the Act thread.
                    try
                    {
                        // Abort Thread work...
                        m_ci3fx_thread_Mid.CancelAsync();
                    }
                    catch (Exception ex)
                    {
                        // Error...
                        bResMid_Abort = false;

                        strMessage = $"Thread \"m_ci3fx_thread_Mid\" Abort Failure...{ex.Message}";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc",
                                        "Threads_bAbort",
                                        strMessage);
                    } // End try-catch()...
                }
                else
                {
                    // Thrd_Mid-wrk not active...
                    strMessage = $"Thread \"m_ci3fx_thread_Mid\" Is NOT Active - Skipping Command...";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc",
                                    "Threads_bAbort",
                                    strMessage);
                } // End if (m_ci3fx_thread_Mid.IsBusy)...


                // Update "m_ci3fx_threadAct_bActive" as needed...
                if (bResAct_Abort)
                {   // "m_ci3fx_thread_Act" has stopped...
                    // Cleared without a Pulse, so a Mid worker still waiting sees it on its next
                    // timeout; it is also cleared when no Act thread was alive.
                    lock (m_lock_CI3FX_objThrdSync)
                    {
                        m_ci3fx_threadAct_bActive = false;
                    } // End lock(m_lock_CI3FX_objThrdSync)...
                } // End if (bResAct_Abort)...


                // End...
                bRes = bResAct_Abort & bResMid_Abort;
                // The non-short-circuit & works on two bools already computed, so it gives the
                // same answer as &&: true only when both parts succeeded.
                strMessage = $"End({((bRes) ? "OK" : "Error")}) - " +
                             $"ThrdAct {((bResAct_Abort) ? "Done" : "Failure...")} , ThrdMid {((bResMid_Abort) ? "Done." : "Failure...")}";
                DebugView.Write(((bRes) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort",
                                strMessage);

                bThrdAbortOK_Act = bResAct_Abort;   // Sync-Out...        
                bThrdAbortOK_Mid = bResMid_Abort;   // Sync-Out...        

                return bRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort",
                                strMessage);

                // A throw outside the inner tries, such as a null worker field, reports both parts
                // as failed.
                bThrdAbortOK_Act = false;   // Sync-Out...        
                bThrdAbortOK_Mid = false;   // Sync-Out...        

                return false;
            }
        } // End - Threads_bAbort...

        /// <summary>
        /// Overload for callers that need only the combined answer; the per-worker outcomes appear
        /// in its log line.
        /// </summary>
        public static bool Threads_bAbort()
        {
            try
            {
                // Local...
                bool bRes = false;          // Interface Status...

                bool bResAct_Abort = true;          // Sync-sfx: "_Act"...
                bool bResMid_Abort = true;          // Sync-sfx: "_Mid"...


                // Preset Results...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort(slim)",
                                strMessage);

                bRes = true;                        // Full operation state...

                bResAct_Abort = true;               // Sync-sfx: "_Act"...
                bResMid_Abort = true;               // Sync-sfx: "_Mid"...


                // Command...
                bRes = Threads_bAbort(ref bResAct_Abort, ref bResMid_Abort);


                // End...
                strMessage = $"End({((bRes) ? "OK" : "Error")}) - " +
                             $"ThrdAct {((bResAct_Abort) ? "Done" : "Failure...")} , ThrdMid {((bResMid_Abort) ? "Done." : "Failure...")}";
                DebugView.Write(((bRes) ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning),
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort(slim)",
                                strMessage);

                return bRes;
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "Threads_bAbort(slim)",
                                strMessage);

                return false;
            }
        } // End - Threads_bAbort(..)...

        #endregion API-Intf- Misc Threading Internals - Threads_<X>

        #region API-Intf - Thread-Based Cmds Executors - xx_DoWork

        /// <summary>
        /// Background-Thrd_Act-function.
        /// </summary>
        /// <param name="objData"></param>
        public static void m_ci3fx_thread_Act_DoWork(object objData)
        {
            // Body of the Act thread, started by the Mid worker with the request boxed in objData.
            // It clears the shared result, unboxes the request, runs eStartDeposit or
            // eStartArchive on this thread and writes the outcome to m_CI3FX_sASyncResult. Its
            // finally block clears m_ci3fx_threadAct_bActive and pulses the monitor, which is what
            // ends the Mid worker's wait.
            try
            {
                // Preset Results...
                string strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc(Thread)",
                                "m_ci3fx_thread_Act_DoWork",
                                strMessage);


                // Local...
                bool bThrdOK = true;            // Full operation state...
                // bMethRes is set to false before each library call in the switch; the true preset
                // only remains on paths that never reach one.
                bool bMethRes = true;           // Command execution return indicator...

                CI3FXIFC_ResultType eThrdRes = CI3FXIFC_ResultType.OK;  // Command result indicator...
                string strErrMessage = "";                              // Information constructs...

                List<int> aPermittedBanks = new List<int>();


                // Define Activation Params Struct & Result OutputConclusions...
                CI3FX_Thread_ReqParams sThrdReq = new CI3FX_Thread_ReqParams(0);    // Request...
                CI3FX_Thread_Result sThrdRes = new CI3FX_Thread_Result(0);          // Result...


                // Reset last CI3FX-Outcome (Scope: Shared)...
                lock (m_lock_CI3FX_objDataAccess)
                {
                    // Both the hand-off slot and m_sResult are reset before any work, so a reader
                    // sees bValid false while the command runs.
                    m_CI3FX_sASyncResult = new CI3FX_Thread_Result(0);
                } // End lock(m_lock_CI3FX_objDataAccess)...


                // Preset \'Props\'...
                lock (m_lockGenAccess)
                {
                    // Preset Result Struct...
                    m_sResult = new CI3FX_Thread_Result(0);
                } // End lock(m_lockGenAccess)...


                // Get Request struct to local...
                try
                {
                    // Unboxing fails with NullReferenceException for a null argument or
                    // InvalidCastException for any other type; that is reported as
                    // ERR_Threads_InputParams and the switch below is skipped.
                    sThrdReq = (CI3FX_Thread_ReqParams)objData;

                    strMessage = $"Request: \"{sThrdReq.ToString()}\".";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Act_DoWork",
                                    strMessage);
                }
                catch (Exception ex)
                {
                    // Request-Cmd-Data Struct Failure...
                    bThrdOK = false;

                    eThrdRes = CI3FXIFC_ResultType.ERR_Threads_InputParams;

                    strErrMessage = $"Request-Data Failure...{ex.Message}";
                    strMessage = $"Request-Data Failure...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Act_DoWork",
                                    strMessage);
                } // End try-catch()...
                
                
                // Start Transaction...
                if (bThrdOK)
                {   // Pre-work completed OK...
                    // Dispatch on the request's method; the synchronous method called here also
                    // replaces m_sLastError, so an a-sync run leaves its details in sLastError as
                    // well as in the thread result.
                    switch (sThrdReq.eMethode)
                    {
                        case CI3FX_Methode.StartDeposit:
                        case CI3FX_Methode.StartDeposit_ASync:  // Only streamlined to basics, for the inner-technique  thread-based-cmds/marshalling are adapted...
                            try
                            {
                                // Local...
                                bMethRes = false;

                                // Command...
                                eThrdRes = eStartDeposit(ref bMethRes,
                                                         sThrdReq.OprMode_bWait,
                                                         sThrdReq.OprMode_bStandAlone,
                                                         sThrdReq.OprMode_bGUI,
                                                         sThrdReq.strPermittedBankNums);

                                // Results...
                                strErrMessage = $"StartDeposit Result: {eThrdRes.ToString()}";
                                // eThrdRes reaches the thread result only as text in strMsgErr,
                                // for example "StartDeposit Result: ERR_CI3FX_General"; the bool
                                // the library returned goes into bResMethode.
                                strMessage = $"\"sclsCI3FX_Ifc.bStartDeposit\" Done, Res={eThrdRes.ToString()}, RtnRes={bMethRes.ToString()}.";
                                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3FX_Ifc(Thread)",
                                                "m_ci3fx_thread_Act_DoWork",
                                                strMessage);
                            }
                            catch (Exception ex)
                            {
                                // Error...
                                bThrdOK = false;
                                bMethRes = false;

                                // Reached only if eStartDeposit lets an exception out past its own
                                // outer catch.
                                eThrdRes = CI3FXIFC_ResultType.ERR_General;

                                strErrMessage = $"\"bStartDeposit\"-Function Failure...{ex.Message}";
                                strMessage = $"\"bStartDeposit\"-Function Failure...{ex.Message}";
                                DebugView.Write(DebugView.MsgTypes.Warning,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3FX_Ifc(Thread)",
                                                "m_ci3fx_thread_Act_DoWork",
                                                strMessage);
                            } // End try-catch().... 
                            break;

                        case CI3FX_Methode.StartArchive:
                        case CI3FX_Methode.StartArchive_ASync:  // Only streamlined to basics, for the inner-technique  thread-based-cmds/marshalling are adapted...
                            try
                            {
                                // Local...
                                bMethRes = false;

                                // Command...
                                eThrdRes = eStartArchive(ref bMethRes,
                                                         sThrdReq.OprMode_bGUI,
                                                         sThrdReq.strPermittedBankNums);

                                // Results...
                                strErrMessage = $"StartArchive Result: {eThrdRes.ToString()}";
                                // As with the deposit, the result code is kept only as text, while
                                // bMethRes carries the bool returned by processArchive.
                                strMessage = $"\"sclsCI3FX_Ifc.bStartArchive\" Done, Res={eThrdRes.ToString()}, RtnRes={bMethRes.ToString()}.";
                                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3FX_Ifc(Thread)",
                                                "m_ci3fx_thread_Act_DoWork",
                                                strMessage);
                            }
                            catch (Exception ex)
                            {
                                // Error...
                                bThrdOK = false;
                                bMethRes = false;

                                eThrdRes = CI3FXIFC_ResultType.ERR_General;

                                strErrMessage = $"\"bStartArchive\"-Function Failure...{ex.Message}";
                                strMessage = $"\"bStartArchive\"-Function Failure...{ex.Message}";
                                DebugView.Write(DebugView.MsgTypes.Warning,
                                                DebugView.MsgSubTypes.None,
                                                "sclsCI3FX_Ifc(Thread)",
                                                "m_ci3fx_thread_Act_DoWork",
                                                strMessage);
                            } // End try-catch()...
                            break;

                        // Unknown, API_Init and any other method land here: bThrdOK false marks a
                        // thread-level failure with the message Unknown Cmd.
                        default:
                            // Illegal Command...
                            bThrdOK = false;

                            strErrMessage = $"Unknown Cmd...";
                            strMessage = $"Unknown Cmd...";
                            DebugView.Write(DebugView.MsgTypes.Warning,
                                            DebugView.MsgSubTypes.None,
                                            "sclsCI3FX_Ifc(Thread)",
                                            "m_ci3fx_thread_Act_DoWork",
                                            strMessage);
                            break;
                    } // End switch(sThrdReq.eMethode)...
                } // End if (bThrdOK)...
                
                
                // Final...
                sThrdRes.eMethode = sThrdReq.eMethode;
                sThrdRes.bThreadOK = bThrdOK;
                sThrdRes.bResMethode = bMethRes;
                sThrdRes.strMsgErr = strErrMessage;
                // bValid true marks this as a final result for the completion handler and for
                // callers polling sResult.
                sThrdRes.bValid = true;


                // Update "m_CI3FX_sASyncResult"...
                lock (m_lock_CI3FX_objDataAccess)
                {
                    // On the Mid worker's success path this is the result left in the slot; the
                    // completion handler copies it into m_sResult.
                    m_CI3FX_sASyncResult = sThrdRes;
                } // End lock(m_lock_CI3FX_objDataAccess)...


                // End...
                return;
            }
            catch (Exception ex)
            {
                // Error-Aware Defaults...
                CI3FX_Thread_Result sThrdRes = new CI3FX_Thread_Result(0);

                // Fatal path: the method is recorded as Unknown because the request may not have
                // been read.
                sThrdRes.eMethode = CI3FX_Methode.Unknown;
                sThrdRes.bThreadOK = false;
                sThrdRes.bResMethode = false;
                sThrdRes.strMsgErr = $"Thread-Act Fatal Error...{ex.Message}";
                sThrdRes.bValid = true;


                // Update "m_CI3FX_sASyncResult" (will be processed by EVHs)...
                lock (m_lock_CI3FX_objDataAccess)
                {
                    m_CI3FX_sASyncResult = sThrdRes;
                } // End lock(m_lock_CI3FX_objDataAccess)...


                // Error...
                string strMessage = $"Fatal Error(Result=\"{sThrdRes.ToString()}\"...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc(Thread)",
                                "m_ci3fx_thread_Act_DoWork",
                                strMessage);


                // Error termination...
                return;
            }
            finally
            {
                // Sync to indicate thread id over...
                try
                {
                    lock (m_lock_CI3FX_objThrdSync)
                    {
                        // Clearing the flag and pulsing while holding the lock wakes a Mid worker
                        // blocked in Monitor.Wait at once; Pulse must be called by the owner of
                        // the lock, which is why it sits inside this block.
                        m_ci3fx_threadAct_bActive = false;
                        Monitor.Pulse(m_lock_CI3FX_objThrdSync);    // Release wait...
                    } // End lock(m_lock_CI3FX_objThrdSync)...

                    // End...
                    DebugView.Write(DebugView.MsgTypes.Info,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Act_DoWork",
                                    "Thread-End(Finally-Block): End OK.");
                }
                catch (Exception ex)
                {
                    // Error...
                    string strMessage = $"Thread-End(Finally-Block): Fatal Error...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Act_DoWork",
                                    strMessage);
                }
            }
        } // End - m_ci3fx_thread_Act_DoWork - sclsCI3FX_Ifc Specific...


        /// <summary>
        /// Background-Thrd_Mid-function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void m_ci3fx_thread_Mid_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the BackgroundWorker's pool thread for each a-sync command. It unboxes the
            // request, refuses to run while an older Act thread is still alive, and otherwise
            // builds and starts a fresh Act thread and waits for it while watching for
            // cancellation. On success it leaves the Act thread's result in place; on failure it
            // writes its own result, and RunWorkerCompleted then publishes whatever the slot
            // holds.
            try
            {
                // Local...
                bool bThrdOK = true;            // Thread operation state...
                string strMessage, strErrMessage;       // Information constructs...


                // Define Activation Params Struct...
                CI3FX_Thread_ReqParams sThrdReq = new CI3FX_Thread_ReqParams(0);    // Request...
                CI3FX_Thread_Result sThrdRes = new CI3FX_Thread_Result(0);          // Result...


                // Get Request struct to local...
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc(Thread)",
                                "m_ci3fx_thread_Mid_DoWork",
                                strMessage);

                strErrMessage = "";
                try
                {
                    // e.Argument holds the struct boxed by RunWorkerAsync; a failed unbox stops
                    // the command with a failure result.
                    sThrdReq = (CI3FX_Thread_ReqParams)e.Argument;

                    strMessage = $"Request: {sThrdReq.ToString()}";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Mid_DoWork",
                                    strMessage);
                }
                catch (Exception ex)
                {
                    // Request-Cmd-Data Struct Failure...
                    bThrdOK = false;

                    strErrMessage = $"Request Failure...{ex.Message}";
                    strMessage = $"Request Failure...{ex.Message}";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Mid_DoWork",
                                    strMessage);
                } // End try-catch()...


                // Preset Thread Monitor...
                if (bThrdOK)
                {
                    // A still-alive Act thread, such as one left running after an earlier cancel,
                    // blocks the new command instead of being replaced while it runs.
                    if (m_ci3fx_thread_Act.IsAlive)
                    {
                        bThrdOK = false;

                        // Error...
                        strErrMessage = "Thread \"m_ci3fx_thread_Act\" Already active - Aborting Cmd...";
                        strMessage = "Thread \"m_ci3fx_thread_Act\" Already active - Aborting Cmd...";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc(Thread)",
                                        "m_ci3fx_thread_Mid_DoWork",
                                        strMessage);
                    } // End if (m_ci3fx_thread_Act.IsAlive)...
                } // End if (bThrdOK)...


                // Start Specific Ci3fx-Operation...
                if (bThrdOK)
                {   // Preset OK...

                    // Preset CMD Return Result...
                    sThrdRes = new CI3FX_Thread_Result(0);


                    // Reset last CI3FX-Outcome (Scope: Shared)...
                    lock (m_lock_CI3FX_objDataAccess)
                    {
                        // The slot is cleared before the Act thread starts so that a result left
                        // over from an earlier command is not taken for this one's.
                        m_CI3FX_sASyncResult = sThrdRes;
                    } // End lock(m_lock_CI3FX_objDataAccess)...


                    // Kick-Off THREAD-ACT-WRK (freshly spawned & tracked thread)...
                    ThreadAct_Init();
                    // The flag is set before Start: if it were set after, a fast Act thread could
                    // finish and clear it first, and this worker would then wait until cancelled.
                    lock (m_lock_CI3FX_objThrdSync)
                    {
                        m_ci3fx_threadAct_bActive = true;
                    } // End lock(m_lock_CI3FX_objThrdSync)...

                    // Start boxes the request again as the thread's parameter, so the Act thread
                    // works on its own copy.
                    m_ci3fx_thread_Act.Start(sThrdReq);


                    // Wait for Remote-Ci3fx-Process (but identify a Worker-Abortion)...
                    strMessage = $"Waiting for \"m_ci3fx_thread_Act\" to finish work.";
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Mid_DoWork",
                                    strMessage);

                    lock (m_lock_CI3FX_objThrdSync)
                    {
                        // Monitor.Wait releases the lock while sleeping and takes it back on
                        // wake-up. The loop ends when the Act thread's finally clears the flag and
                        // pulses, or when Threads_bAbort clears the flag or cancels this worker;
                        // the one-second timeout makes sure a cancel or a clear without a pulse is
                        // rechecked.
                        while (m_ci3fx_threadAct_bActive && !(m_ci3fx_thread_Mid.CancellationPending))
                        {
                            Monitor.Wait(m_lock_CI3FX_objThrdSync, 1000);
                        }   // Exit lock with any event...
                    } // End lock(m_lock_CI3FX_objThrdSync)...


                    // Handling Abort-Thread Case from remote process...
                    if (m_ci3fx_thread_Mid.CancellationPending)
                    {
                        // Leaving the wait on a cancel does not stop the Act thread; it may finish
                        // later and write m_CI3FX_sASyncResult after the failure result written
                        // below.
                        bThrdOK = false;

                        // Error...
                        strErrMessage = "Thread \"m_ci3fx_thread_Mid\" Was Cancelled...";
                        strMessage = "Thread \"m_ci3fx_thread_Mid\" Was Cancelled...";
                        DebugView.Write(DebugView.MsgTypes.Warning,
                                        DebugView.MsgSubTypes.None,
                                        "sclsCI3FX_Ifc(Thread)",
                                        "m_ci3fx_thread_Mid_DoWork",
                                        strMessage);
                    } // End if (m_ci3fx_thread_Mid.CancellationPending)...
                } // End if (bThrdOK)...


                // Update sync result if block due to issued error...
                if (!(bThrdOK))
                {
                    // On failure this worker writes the result itself; sThrdRes is still a fresh
                    // default here, so only the fields set below differ from it.
                    sThrdRes.eMethode = sThrdReq.eMethode;
                    sThrdRes.bThreadOK = bThrdOK;
                    sThrdRes.bResMethode = false;
                    sThrdRes.strMsgErr = strErrMessage;
                    sThrdRes.bValid = true;

                    // Update "m_CI3FX_sASyncResult"...
                    lock (m_lock_CI3FX_objDataAccess)
                    {
                        m_CI3FX_sASyncResult = sThrdRes;
                    } // End lock(m_lock_CI3FX_objDataAccess)...

                    // Error...
                    strMessage = $"Thread-Mid Set Result due to a failure...(Res: {sThrdRes.ToString()}).";
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Mid_DoWork",
                                    strMessage);
                } // End if (!bThrdOK)...


                // End...
                DebugView.Write(DebugView.MsgTypes.Info,
                                    DebugView.MsgSubTypes.None,
                                    "sclsCI3FX_Ifc(Thread)",
                                    "m_ci3fx_thread_Mid_DoWork",
                                    "Thread-End.");
            }
            catch (Exception ex)
            {
                // Error-Aware Defaults...
                CI3FX_Thread_Result sThrdRes = new CI3FX_Thread_Result(0);

                // eMethode stays Unknown and bThreadOK false from the constructor; only the
                // message and bValid are set.
                sThrdRes.strMsgErr = $"Thread-Mid: Fatal Error...{ex.Message}";
                sThrdRes.bValid = true;


                // Update "m_CI3FX_sASyncResult" (will be processed by EVHs)...
                lock (m_lock_CI3FX_objDataAccess)
                {
                    m_CI3FX_sASyncResult = sThrdRes;
                } // End lock(m_lock_CI3FX_objDataAccess)...


                // Error...
                string strMessage = $"Thread-Mid: Fatal Error...(Res: {sThrdRes.ToString()})...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc(Thread)",
                                "m_ci3fx_thread_Mid_DoWork",
                                strMessage);
            }
        } // End - m_ci3fx_thread_Mid_DoWork - sclsCI3FX_Ifc Specific...


        /// <summary>
        /// Process thread-mid-act-completed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void m_ci3fx_thread_Mid_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after the Mid worker's DoWork returns, on the context captured by
            // RunWorkerAsync. It copies the hand-off slot into m_sResult, making it visible
            // through sResult, and then raises EVH_ASyncCmdCompleted with the same values. IsBusy
            // is already false here, so a subscriber can start the next a-sync command from the
            // event, provided no Act thread is still alive.
            try
            {
                // Preset Results...
                string strMessage;
                strMessage = $"Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "m_ci3fx_thread_Mid_RunWorkerCompleted",
                                strMessage);

                CI3FX_Thread_Result ASyncCmdResult = new CI3FX_Thread_Result(0);    // For locals computations (init to "value-0")...


                // Get struct content...
                CI3FX_IFC_ASyncCmdCompletedEventArgs myRes = new CI3FX_IFC_ASyncCmdCompletedEventArgs();    // General purpose ... (init to "value-0")...
                // The slot is read under its own lock and then written to m_sResult under
                // m_lockGenAccess; the two locks are never held at the same time here.
                lock (m_lock_CI3FX_objDataAccess)
                {
                    ASyncCmdResult = m_CI3FX_sASyncResult;
                } // End lock(m_lock_CI3FX_objDataAccess)...

                lock (m_lockGenAccess)
                {
                    m_sResult = ASyncCmdResult;
                } // End lock(m_lockGenAccess)...


                // Pass Data to EVH...
                myRes = new CI3FX_IFC_ASyncCmdCompletedEventArgs(ASyncCmdResult);
                // e.Error and e.Cancelled are not consulted; the outcome comes only from the
                // shared slot.
                OnASyncCmdCompleted(ASyncCmdResult);


                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "m_ci3fx_thread_Mid_RunWorkerCompleted",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "sclsCI3FX_Ifc",
                                "m_ci3fx_thread_Mid_RunWorkerCompleted",
                                strMessage);
            }
        } // End - m_ci3fx_thread_Mid_RunWorkerCompleted - sclsCI3FX_IfcSpecific...

        #region CI3FX_Thread_Result EVH

        /// <summary>
        /// Raises the static event synchronously with sender 0. An exception thrown by a subscriber
        /// is caught and logged here, so it does not reach the BackgroundWorker, but subscribers
        /// after the one that threw are not called for this result.
        /// </summary>
        protected static void OnASyncCmdCompleted(CI3FX_Thread_Result sASyncCmdResult)
        {
            try
            {
                // Local...

                // Preset Results...
                string strMessage;
                strMessage = $"Start({sASyncCmdResult.ToString()}).";
                DebugView.Write(DebugView.MsgTypes.InfoEx,
                                DebugView.MsgSubTypes.Event,
                                "sclsCI3FX_Ifc",
                                "OnASyncCmdCompleted",
                                strMessage);

                CI3FX_IFC_ASyncCmdCompletedEventArgs myRes;     // General purpose data to be EVH-Conveyed when activated...


                // Get (public) event-handler functionality to work (like pointers)...
                if (EVH_ASyncCmdCompleted != null)
                {   // To-EVH...

                    // Activate...
                    strMessage = $"Event \"EVH_ASyncCmdCompleted\" Exist - Activating.";
                    // Each subscriber receives args built from the same copy of the result struct
                    // passed in by the completion handler.
                    DebugView.Write(DebugView.MsgTypes.InfoEx,
                                    DebugView.MsgSubTypes.Event,
                                    "sclsCI3FX_Ifc",
                                    "OnASyncCmdCompleted",
                                    strMessage);

                    // Set & Compact Result...
                    myRes = new CI3FX_IFC_ASyncCmdCompletedEventArgs(sASyncCmdResult);

                    // Arguments are: 1. Event-Originator (self) info (no use), 2. Package.
                    EVH_ASyncCmdCompleted(0, myRes);
                }
                else
                {   // Drop...

                    // Unused...
                    strMessage = $"Event \"EVH_ASyncCmdCompleted\" Missing - Bypassing...";
                    // With no subscriber the outcome is still available through sResult, which the
                    // completion handler set before calling this method.
                    DebugView.Write(DebugView.MsgTypes.Warning,
                                    DebugView.MsgSubTypes.Event,
                                    "sclsCI3FX_Ifc",
                                    "OnASyncCmdCompleted",
                                    strMessage);
                } // End if (EVH_ASyncCmdCompleted != null)...

                // End...
                strMessage = $"End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.Event,
                                "sclsCI3FX_Ifc",
                                "OnASyncCmdCompleted",
                                strMessage);
            }
            catch (Exception ex)
            {
                // Error...
                string strMessage = $"Fatal Error...{ex.Message}";
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.Event,
                                "sclsCI3FX_Ifc",
                                "OnASyncCmdCompleted",
                                strMessage);
            }
        } // End - OnASyncCmdCompleted...

        #endregion CI3FX_Thread_Result EVH

        #endregion API-Intf - Thread-Based Cmds Executors - xx_DoWork
    }
}
