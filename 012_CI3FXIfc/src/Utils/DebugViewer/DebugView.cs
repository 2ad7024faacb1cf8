//=============================================================================
// NamespaceS
//-----------------------------------------------------------------------------
using System;
using System.Diagnostics;
using System.IO;

namespace CI3FX_Ifc.Utils.DebugViewer
{
    //=========================================================================
    /// <summary>
    /// /////////////////////////////////////////////////////////////////////////////////////////
    /// //
    /// // Class          : DebugView
    /// // Namespace      : CI3FX_Ifc.Utils.DebugViewer
    /// // Architecture   : -
    /// // Inherit Class  : -       
	/// //
    /// // Description    : Provides Basic Debug Message Handling fucntionality.
	/// //								   
	/// /////////////////////////////////////////////////////////////////////////////////////////
    /// </summary>
    //
    // Purpose:    Allows CI3FX applications to log debug information from CI3FX.
    //
    // Member Summary:
    public static class DebugView
    {
        //---------------------------------------------------------------------

        //
        // Variable: bDebugEn
        // Debug Output enable.

        public static bool bDebugEn
        {
            get
            {
                return m_bDebugEn;
            }
            set
            {
                m_bDebugEn = value;
            }
        }

        //---------------------------------------------------------------------

        //
        // Variable: iDebugLevel
        // Debug Output level.

        public static int iDebugLevel
        {
            get
            {
                return m_iDebugLevel;
            }
            set
            {
                m_iDebugLevel = value;
            }
        }

        //---------------------------------------------------------------------

        //
        // Variable: iDebugIndentLevel
        // Debug Output indent level.

        public static int iDebugIndentLevel
        {
            get
            {
                // The cached value is refreshed from Trace on every read, because Trace.Indent and
                // Unindent change the level without passing through this property.
                m_iDebugIndentLevel = Trace.IndentLevel;
                return m_iDebugIndentLevel;
            }
            set
            {
                m_iDebugIndentLevel = value;
                // Setting the level writes through to Trace.IndentLevel, which is shared by every
                // listener in the process.
                Trace.IndentLevel = m_iDebugIndentLevel;
            }
        }


        //---------------------------------------------------------------------
        // Variable: bDebugFileLogEn
        // Debug File Logging Enable flag.

        public static bool bDebugFileLogEn
        {
            get
            {
                return m_bDebugFileLogEn;
            }
            set
            {
                m_bDebugFileLogEn = value;
            }
        }

        //---------------------------------------------------------------------
        // Variable: strDebugFileLogName
        // Debug File Logging output file.

        public static string strDebugFileLogName
        {
            get
            {
                return m_strDebugFileLogName;
            }
            set
            {
                m_strDebugFileLogName = value;
            }
        }
        #region ....

        // Internal variables   
        private static bool m_bDebugEn = true;
        /// <summary>
        /// Level 100 is above every threshold in Write (the highest is 4), so all message types
        /// pass by default.
        /// </summary>
        private static int m_iDebugLevel = 100;
        private static int m_iDebugIndentLevel = 0;
        private static bool m_bDebugFileLogEn = false;
        private static string m_strDebugFileLogName = ".\\CI3FXIfc_debug.log";

        //---------------------------------------------------------------------
        // Purpose: 
        //		To initialize Class DebugView.
        // Instance Variables: 
        //		none.
        // Return: 
        //		none.
        //      
        //
        // CALLED BY: 
        // SYSTEM 
        static DebugView()
        {
            // The same defaults as the field initialisers are set again here; file logging always
            // starts off until bSetListener_TextFile succeeds.
            m_bDebugEn = true;
            m_iDebugLevel = 100;
            m_iDebugIndentLevel = 0;

            m_bDebugFileLogEn = false;
            m_strDebugFileLogName = ".\\CI3FXIfc_debug.log";

            m_bDebugEn = true;

            m_iDebugLevel = 100;
            m_iDebugIndentLevel = 0;

            m_bDebugFileLogEn = false;
            m_strDebugFileLogName = ".\\CI3FXIfc_debug.log"; 


            m_bDebugFileLogEn = false;
        }
        #endregion
        //---------------------------------------------------------------------

        // Function: Dispose
        //
        // Purpose: 
        //		To Free instances.
        //      
        //		
        // Description:
        // Frees External Sources already created for this class.
        //
        //
        // CALLED BY: 
        //		OtherApplicationMainClass.
		//		
        // Usage:   DebugView.Dispose();
        // See also: -
        // Return:  --
        // Forwards to: -
        public static void Dispose()
        {
           
            // Trace is only flushed and closed when a file listener was added through
            // bSetListener_TextFile; otherwise the call does nothing.
            if (m_bDebugFileLogEn)
            {
                Trace.Flush();
                // Trace.Close closes all listeners, not just the file one, and m_bDebugFileLogEn
                // stays true, so a second listener cannot be added afterwards.
                Trace.Close();
             }
        }
        //---------------------------------------------------------------------

        // Function: bSetListener_TextFile
        //
        // Purpose: 
        //		To establish Debug File Logging.
        // Instance Variables: 
        //		  strFileName ... provides the Debug Output File Name.
        // Return: 
        //		 true/false: operaQuation Ok/not ok.
        //      
        //
        // CALLED BY: 
		//		Any Routine that needs to establish Debug File Logging.

        // Usage:   bRet = DebugView.bSetListener_TextFile(strFileName);
        // See also: --
        // Return:  true/false
        // Forwards to: --
        public static bool bSetListener_TextFile(string strFileName)
        {
            try
            {
                // Each check below only clears bRes, so all of them run before the decision at the
                // end.
                bool bRes = true;

                // check for debug is already active
                if (m_bDebugFileLogEn)  bRes = false;

                // check argument
                if (strFileName.Length <= 0 || strFileName.Length > 512)  bRes = false;

                if (bRes)
                {
                    // Add File debug
                    TextWriterTraceListener myWriter = new TextWriterTraceListener(new FileStream(strFileName, FileMode.Append));
                    Trace.Listeners.Add(myWriter);

                    // The flag is set only after the listener is added, so a failed open leaves
                    // logging off and allows a retry.
                    m_bDebugFileLogEn = true;
                }

                return bRes;
            }
            catch
            {
                // Any failure, including a missing folder or a file in use, is reported as false
                // rather than thrown.
                return false;
            }
        }
        //---------------------------------------------------------------------

        // Function: Write
        //
        // Purpose: 
        //		This Function Writes Message out to Debug Device.
        // Instance Variables: 
        //		iMsgType    ... provides the Message Type.
        //		strMsg      ... provides the Message that needs to be printed out.
        // Return: 
        //		none.
        //      
        //
        // Description:
        // This Function provides an Overloaded Write Function,
        // to allow flexible Debug Output.
        //
        // CALLED BY: 
		//		Any Routine that needs to provide a Debug Output.

        // See Also: <Write>
        
        // Usage:   DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "bla bla...");
        // See also: Enum <MsgTypes>, <Write>
        // Return:  --
        // Forwards to: --
        #region Write ...
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strMsg)
        {
            // Message format:
            //   -M- [CI3FX_IFC] [03/07/2007  15:45:10.00]  <INFO> 	All good !!!
            //   -M- [CI3FX_IFC] [03/07/2007  15:45:15.00]  <ERR> 	Not very good !!!
            try
            {
                bool bRes = true;

                // Disabling turns off every message type, whatever the level.
                if (!m_bDebugEn) bRes = false;

                // Check Debug Levels
                switch (iMsgType)
                {
                    case MsgTypes.InfoEx:
                        // Thresholds rise with verbosity: Error needs level 1, Warning 2, Info 3,
                        // InfoEx 4. For example, level 2 passes Error and Warning but drops Info
                        // and InfoEx.
                        if (m_iDebugLevel < 4) bRes = false;
                        break;

                    case MsgTypes.Info:
                        if (m_iDebugLevel < 3) bRes = false;
                        break;

                    case MsgTypes.Warning:
                        if (m_iDebugLevel < 2) bRes = false;
                        break;

                    case MsgTypes.Error:
                        if (m_iDebugLevel < 1) bRes = false;
                        break;
                    // Values outside the enum are never written.
                    default:
                        bRes = false;
                        break;
                }

                if (bRes)
                {
                    string strMsgFormat;

                    // The timestamp is day first, e.g. 7 March 2007 at 15:45:10 becomes
                    // [07/03/2007  15:45:10.00].
                    strMsgFormat = "  -M- [CI3FX_IFC] " + DateTime.Now.ToString("[dd/MM/yyyy  HH:mm:ss.ff]  ");

                    switch (iMsgType)
                    {
                        case MsgTypes.InfoEx:
                        case MsgTypes.Info:
                            // Sub-types only change the tag for Info and InfoEx; for Warning and
                            // Error they are ignored.
                            switch (iMsgSubType)
                            {
                                case MsgSubTypes.Event:
                                    strMsgFormat += "<EVNT> \t";
                                    break;

                                case MsgSubTypes.Call:
                                    strMsgFormat += "<CALL> \t";
                                    break;

                                default:
                                    // Info without a sub-type is tagged INFO, InfoEx is tagged
                                    // INFX, so the two levels stay distinct in the output.
                                    if (iMsgType == MsgTypes.Info) strMsgFormat += "<INFO> \t";
                                    else strMsgFormat += "<INFX> \t";
                                    break;
                            }
                            break;

                        case MsgTypes.Warning:
                            strMsgFormat += "<WRN> \t";
                            break;

                        case MsgTypes.Error:
                            strMsgFormat += "<ERR> \t";
                            break;

                        default:
                            // This branch is never reached, because unknown types were already
                            // filtered out above.
                            strMsgFormat += "<???> \t";
                            break;
                    }

                    // Create Output String
                    strMsgFormat += strMsg;

                    // Write Trace Message
                    Trace.WriteLine(strMsgFormat);
                 }
            }
            catch {}
        }
        #endregion
        //---------------------------------------------------------------------
        // Function: Write
        //
        // Purpose: 
        //		This Function Writes Message out to Debug Device.
        // Instance Variables: 
        //		iMsgType    ... provides the Message Type.
        //		strMsg      ... provides the Message that needs to be printed out.
        // Return: 
        //		none.
        //      
        //
        // Description:
        // This Function provides an Overloaded Write Function,
        // to allow flexible Debug Output.
        //
        // CALLED BY: 
		//		Any Routine that needs to provide a Debug Output.

        // See Also: <Write>
        
        // Usage:   DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Module", "Routine", "bla bla...");
        // See also: Enum <MsgTypes>, <Write>
        // Return:  --
        // Forwards to: --
        #region Write ...
        /// <summary>
        /// Write Debug Message to Debugger (Watcher) (Message Variant with Routine description) 
        /// </summary>
        /// <param name="iMsgType">Describes the MessageType (CI3FXIfc Debug)</param>
        /// <param name="iMsgSubType">Describes the MessageSub Type (mainly used with Info and InfoEx which are suplementary)</param>
        /// <param name="strModule">Indicates the Module where message is coming from</param>
        /// <param name="strRoutine">Indicates the Routine where message is coming form</param>
        /// <param name="strMsg">Debug Message</param>
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strMsg)
        {
            try
            {
                // Any formatting or trace error is swallowed, so logging never throws to the
                // caller.
                string strOutMsg = "";
                
                // Check Module and Routine names supplied
                if (strModule == null || strModule.Length <= 0) strModule = "?";
                // Null or empty names become "?", e.g. module "Ifc" with no routine gives
                // "[Ifc-?]: text". A null message is not replaced.
                if (strRoutine == null || strRoutine.Length <= 0) strRoutine = "?";

                // Build Message
                strOutMsg = "[" + strModule + "-" + strRoutine + "]: " + strMsg;

                // Output
                Write(iMsgType, iMsgSubType, strOutMsg);
            }
            catch {}
        }

        //---------------------------------------------------------------------
        // Function: Write
        //
        // Purpose: 
        //		This Function Writes Message out to Debug Device.
        // Instance Variables: 
        //		iMsgType    ... provides the Message Type.
        //		strMsg      ... provides the Message that needs to be printed out.
        // Return: 
        //		none.
        //      
        //
        // Description:
        // This Function provides an Overloaded Write Function,
        // to allow flexible Debug Output.
        //
        // CALLED BY: 
		//		Any Routine that needs to provide a Debug Output.

        // See Also: <Write>
        
        // Usage:   DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "Module", "Routine", "Api", "bla bla...");
        // See also: Enum <MsgTypes>, <Write>
        // Return:  --
        // Forwards to: --
        /// <summary>
        /// Write Debug Message to Debugger (Watcher) (Message Variant with Routine description)
        /// </summary>
        /// <param name="iMsgType">Describes the MessageType (CI3FXIfc Debug)</param>
        /// <param name="iMsgSubType">Describes the MessageSub Type (mainly used with Info and InfoEx which are suplementary)</param>
        /// <param name="strModule">Indicates the Module where message is coming from </param>
        /// <param name="strRoutine">Indicates the Routine where message is coming form</param>
        /// <param name="strApi">Indicates the Exported Routine where message is coming form</param>
        /// <param name="strMsg">Debug Message</param>
        #region "Write with 6 params"
        public static void Write(MsgTypes iMsgType, MsgSubTypes iMsgSubType, string strModule, string strRoutine, string strApi, string strMsg)
        {
            try
            {
                string strOutMsg = "";

                // Check Module and Routine names supplied
                if (strModule == null || strModule.Length <= 0) strModule = "?";
                if (strRoutine == null || strRoutine.Length <= 0) strRoutine = "?";
                // The same "?" substitution applies to the API name, giving for example
                // "[Ifc-Open(API=?)]: text".
                if (strApi == null || strApi.Length <= 0) strApi = "?";

                // Build Message
                strOutMsg = "[" + strModule + "-" + strRoutine + "(API=" + strApi+ ")]: " + strMsg;

                // Output
                Write(iMsgType, iMsgSubType, strOutMsg);
            }
            catch {}
        }
        #endregion
        #endregion
        //---------------------------------------------------------------------

        // Function: Indent
        //
        // Purpose: 
        //		To provide a debug message with a new Indent Level.
        // Instance Variables: 
		//		none.
        // Return: 
        //		none.
        //      
        //
        // CALLED BY: 
        //		OtherRoutineApplicationRoutine
		//		

        // Usage:   DebugView.Indent();
        // See also: -
        // Return:  --
        // Forwards to: --
        public static void Indent()
        {
            // Indentation applies to Trace as a whole and affects every later line until Unindent
            // is called.
            Trace.Indent();
        }

        //---------------------------------------------------------------------

        // Function: Unindent
        //
        // Purpose: 
        //		To provide a debug message with a UnIndent Level.
        // Instance Variables: 
		//		none.
        // Return: 
        //		none.
        //      
        //
        // CALLED BY: 
        //		OtherRoutineApplicationRoutine
		//		

        // Usage:   DebugView.Unindent();
        // See also: -
        // Return:  --
        // Forwards to: --
        public static void Unindent()
        {
            Trace.Unindent();
        }


        //---------------------------------------------------------------------
        // Enum ...
        //
        //
        /// <summary>
        /// <para>Debug Enum Type used for Debug Viewer in applications.
        /// Can be set using: DebugView.iDebugLevel to control
        /// debug output for Info messages.</para>
        /// </summary>
        //
        public enum MsgTypes
        {
            /// <summary>
            /// The order matters only for readability; the level thresholds are set explicitly in
            /// Write, not taken from these values.
            /// </summary>
            InfoEx,   // Extended Info Messages
            Info,     // Info Messages
            Warning,  // Warning Messages
            Error     // Error Messages
        }

        public enum MsgSubTypes
        { 
            None,           // No sub-type
            Event,          // Event type
            Call,           // Call Type
        }
    }
}
