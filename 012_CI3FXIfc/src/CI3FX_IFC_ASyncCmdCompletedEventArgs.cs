//=============================================================================
// NamespaceS
//-----------------------------------------------------------------------------
using System;

namespace CI3FX_Ifc
{
    //=========================================================================
    // CLASS NAME:
    //   CI3FX_IFC_ASyncCmdCompletedEventArgs
    //
    // USAGE:
    //   This Class provides an Event Handler for Ci3FX Ifc that a specific 
    //   ASync Completed cmd has been completed and clients should poll result.
    // 
    //=========================================================================
    //
    // Purpose:    Provides data for an asynchronous command completed event.
    //
    // Member Summary:
    public class CI3FX_IFC_ASyncCmdCompletedEventArgs : System.EventArgs
    {
        //---------------------------------------------------------------------

        // Variable: sASyncCmdResult
        // Contains asynchronous command CI3FX_Thread_Result Return Value.
        public sclsCI3FX_Ifc.CI3FX_Thread_Result sASyncCmdResult
        {
            get
            {
                return m_sASyncCmdResult;
            }
            set
            {
                m_sASyncCmdResult = value;
            }
        }
        //---------------------------------------------------------------------
        // Interbal Varibales
        private sclsCI3FX_Ifc.CI3FX_Thread_Result m_sASyncCmdResult = new sclsCI3FX_Ifc.CI3FX_Thread_Result(0);

        //---------------------------------------------------------------------
        public CI3FX_IFC_ASyncCmdCompletedEventArgs() {
            // The parameterless form still holds a result built with 0, so ToString has a value to
            // format instead of a default.
            this.m_sASyncCmdResult = new sclsCI3FX_Ifc.CI3FX_Thread_Result(0);
        }

        //---------------------------------------------------------------------

        // The asynchronous command result to be carried by the event.
        public CI3FX_IFC_ASyncCmdCompletedEventArgs(sclsCI3FX_Ifc.CI3FX_Thread_Result sResult)
        {
            // The given result is stored as passed; no copy or check is made here.
            this.m_sASyncCmdResult = sResult;
        }
        //---------------------------------------------------------------------

        // See Also: <CI3FX_Thread_Result.ToString>
        public override string ToString()
        {
            try
            {
                // Any exception from formatting the result is caught below, so ToString never
                // throws to the caller of the event.
                return this.m_sASyncCmdResult.ToString();
            }
            catch (Exception Ex)
            {
                string strMessage = "Fatal Error (CI3FX_IFC_ASyncCmdCompletedEventArgs)..." + Ex.Message;

                // The failure is also sent to DebugView as an Error, which passes the level filter
                // whenever the debug level is 1 or more.
                CI3FX_Ifc.Utils.DebugViewer.DebugView.Write(
                                                             CI3FX_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                             CI3FX_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                             "CI3FX.CI3FX_Thread_Result", "ToString", strMessage
                                                           );

            // The error text is returned in place of the result, so callers always get a string.
            return strMessage;
            }
        }
        //---------------------------------------------------------------------
    }
}
