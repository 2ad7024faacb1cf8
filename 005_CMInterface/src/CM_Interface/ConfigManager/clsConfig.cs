using System;
using System.IO;
using System.Linq;
using CM_Interface.Utils.DebugViewer;

namespace CM_Interface.ConfigManager
{
    /// <summary>
    /// A C# class, that hold configuration parameters.
    /// </summary>
    public class clsConfig
    {
        #region Public members of the struct
        /// <summary>
        /// Sets / Gets the Bank (The Branch, we will configure the CM on).
        /// </summary>
        /// <value>The value property is the current Bank of the config.</value>
        public CM_Interface.Utils.clsBank oBank { get; set; }
        /// <summary>
        /// Sets / Gets the Level of Details in the Debug-Report.
        /// </summary>
        /// <value>The value property is the actual Debug-Level.</value>
        public DebugView.MsgTypes eDebugLevel { get; set; } 
        /// <summary>
        /// Sets / Gets the Active Port to configure printers into.
        /// </summary>
        /// <value>The value property is the active port.</value>
        public uint iActivePort { get; set; } //1..8
        /// <summary>
        /// Sets / Gets the Print option of Rear - Left (for reverser print direction).
        /// </summary>
        /// <value>The value property is the Rear-Left option. The type is System.Boolean - T if we want to swap between the Front and Rear.</value>
        public bool bPrintRearLeft { get; set; } //Formerly bPrintLeft.
        /// <summary>
        /// Sets / Gets the Print option of 'First Line Direction'.
        /// </summary>
        /// <value>The value property is the first print line type. The type is CMIfc.CMDoc_1stPrintLineDirTypes - see constants for more details.</value>
        public CMIfc.CMDoc_1stPrintLineDirTypes e1stPrintLineDir { get; set; }
        /// <summary>
        /// Sets / Gets the Print option of Print Side (Both / Front / Rear).
        /// </summary>
        /// <value>The value property is Print Side type. The type is CMIfc.ePrintSideTypes - see constants for more details.</value>
        public CMIfc.ePrintSideTypes ePrintSide { get; set; }
        /// <summary>
        /// Sets / Gets the Print option of diagonal print slope.
        /// </summary>
        /// <value>The value property is the diagonal noremal slope type. The type is CMIfc.eDiagonalPrintSlope - see constants for more details.</value>
        public CMIfc.eDiagonalPrintSlopes eDiagonalPrintSlope { get; set; }
        /// <summary>
        /// Sets / Gets the Print option Eject-Pos (Normal only).
        /// </summary>
        /// <value>The value property is the eject pos value. The type is CMIfc.ePrintEjectPosTypes - see constants for more details.</value>
        public CMIfc.ePrintEjectPosTypes eEjectPos { get; set; }
        #endregion
        #region General definitions
        /// <summary>
        /// A regular string to be used as default directory.
        /// </summary>
        private const string m_strWorkDir = @"c:\CM_Interface";
        /// <summary>
        /// (Hard-Powered).
        /// </summary>
        private const string m_strLogUDPServer = @"203.0.113.10";
        /// <summary>
        /// A regular string to be used as default IP.
        /// </summary>
        private const string m_strLogUDPServerIP = @"203.0.113.11";
        /// <summary>
        /// (Local).
        /// </summary>
        private const string m_strLogUDPServerLocal = @"203.0.113.20";
        /// <summary>
        /// A regular string to be used as default IP.
        /// </summary>
        private const string m_strLogUDPServerIPLocal = @"203.0.113.21";
        #endregion
        #region Private members of the struct
        /// <summary>
        /// Holds the directory name of the local files (<paramref name="m_strWorkDir"/>).
        /// </summary>
        /// <remarks>The tacks are executed from it.</remarks>
        private string m_strWorkDirOrg;
        /// <summary>
        /// Holds the 'IP Address' of the default debug viewer server - LogUDP (<paramref name="m_strLogUDPServer"/>).
        /// </summary>
        private string m_strLogUDPServerOrg;
        /// <summary>
        /// Holds the 'IP Address' of the default debug viewer server - LogUDP (for 32 bit only, wont be used) (<paramref name="m_strLogUDPServerIP"/>).
        /// </summary>
        private string m_strLogUDPServerIPOrg;
        /// <summary>
        /// Holds the 'IP Address' of the local debug viewer server - LogUDP (<paramref name="m_strLogUDPServerLocal"/>).
        /// </summary>
        private string m_strLogUDPServerLocalOrg;
        /// <summary>
        /// Holds the 'IP Address' of the local debug viewer server - LogUDP (for 32 bit only, wont be used) (<paramref name="m_strLogUDPServerIPLocal"/>).
        /// </summary>
        private string m_strLogUDPServerIPLocalOrg;
        #endregion
        #region Class functions
        /// <summary>
        /// Initializes private members of the struct.
        /// </summary>
        private void Init()
        {
            // Resets every option to its built-in default. Any exception is only logged, so a
            // failure part-way leaves the remaining properties at whatever they held before.
            try
            {
                //General
                m_strWorkDirOrg = m_strWorkDir;
                // A fresh bank object replaces any previous one on every call, so settings held in
                // the old instance are dropped on re-init.
                oBank = new CM_Interface.Utils.clsBank();

                //Debug-Viewer.
                m_strLogUDPServerOrg = m_strLogUDPServer;
                // The null store is overwritten on the next line at once, so readers only ever see
                // the constant.
                m_strLogUDPServerIPOrg = null;
                m_strLogUDPServerIPOrg = m_strLogUDPServerIP;
                m_strLogUDPServerLocalOrg = m_strLogUDPServerLocal;
                // Same pattern as the non-local pair: the null is replaced straight away by the
                // constant.
                m_strLogUDPServerIPLocalOrg = null;
                m_strLogUDPServerIPLocalOrg = m_strLogUDPServerIPLocal;
                // Only Error-level messages are assumed by default; a caller must raise the level
                // to see Info or InfoEx traces.
                eDebugLevel = DebugView.MsgTypes.Error;

                //Internal Params.
                iActivePort = 1;
                // ByDocLocation makes the translator read the first-line direction from the
                // doc-location string instead of forcing it.
                e1stPrintLineDir = CMIfc.CMDoc_1stPrintLineDirTypes.ByDocLocation;
                bPrintRearLeft = false;
                ePrintSide = CMIfc.ePrintSideTypes.FrontAndRear;
                eDiagonalPrintSlope = CMIfc.eDiagonalPrintSlopes.MidRight;
                // StayInside keeps the document in the machine after printing unless the caller
                // picks an eject bin.
                eEjectPos = CMIfc.ePrintEjectPosTypes.StayInside;
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "clsConfig", "Init()", strMsg);
            }
        }
        /// <summary>
        /// Performs a class-wide init operations.
        /// </summary>
        public void InitClassVars()
        {
            // Entry point for callers; wraps Init with start and end trace messages so a hang or
            // exception shows which stage it reached.
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, "clsConfig", "InitClassVars()", strMsg);

                Init();

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, "clsConfig", "InitClassVars()", strMsg);
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "clsConfig", "InitClassVars()", strMsg);
            }
        }

        /// <summary>
        /// Gets Config (Default) Val = Work Dir
        /// </summary>
        /// <returns>A string that includes the Work-Directory, holding all Config / Log Files.</returns>
        public string strGetWorkingDir()
        {
            // Returns null until InitClassVars has run, since the backing field is only set in
            // Init.
            return m_strWorkDirOrg;
        }

        /// <summary>
        /// Gets the 'Log UDP Server Address' (CMIfc.Dll).
        /// </summary>
        /// <value>The value property is a constant ('Private String').</value>
        /// <returns>A string that includes the 'Log UDP Server Address'.</returns>
        public string GetLogUDPServer()
        {
            // Like the other address getters, this is null before InitClassVars is called.
            return m_strLogUDPServerOrg;
        }

        /// <summary>
        /// Gets the 'Log UDP Server IP Address' (CMIfc.Dll).
        /// </summary>
        /// <value>The value property is a constant ('Private String').</value>
        /// <returns>A string that includes the 'Log UDP Server IP Address'.</returns>
        public string GetLogUDPServerIP()
        {
            return m_strLogUDPServerIPOrg;
        }

        /// <summary>
        /// Gets the 'Log UDP Server Address' (CMIfc.Dll).
        /// </summary>
        /// <value>The value property is a constant ('Private String').</value>
        /// <returns>A string that includes the 'Log UDP Server Address'.</returns>
        public string GetLogUDPServerLocal()
        {
            return m_strLogUDPServerLocalOrg;
        }

        /// <summary>
        /// Gets the 'Log UDP Server IP Address' (CMIfc.Dll).
        /// </summary>
        /// <value>The value property is a constant ('Private String').</value>
        /// <returns>A string that includes the 'Log UDP Server IP Address'.</returns>
        public string GetLogUDPServerIPLocal()
        {
            return m_strLogUDPServerIPLocalOrg;
        }
        #endregion
    }
}
