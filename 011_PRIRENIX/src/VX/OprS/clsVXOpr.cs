/*
 * Defines four event-argument classes that carry VX data to event handlers: a state change with
 * its document number and connection flag, an error with code and description, the actions chosen
 * after error handling, and a failed API call with the API name. Each class is a plain property
 * bag over private fields with no validation, so unset numbers read as 0, flags as false and
 * strings as null.
 */
using System;
using System.Runtime.InteropServices;                           // for [DLLImport] & [GCHandle] / [Marshal]

using PRIRENIX.Utils.DebugViewer;


namespace PRIRENIX.VX.OprS
{
    // Class for the Event-Data for VX-States Change-Event...
    public class VXEventArgs : System.EventArgs
    {
        /// <summary>
        /// These fields hold 0, false and the VXStates value 0 until the sender sets the properties
        /// before raising the event.
        /// </summary>
        private VXStates _eVXState;
        private uint _dwDocNo;
        private bool _bConnected;

        public bool bConnected
        {
            set { _bConnected = value; }
            get { return _bConnected; }
        }

        public uint dwDocNo
        {
            set { _dwDocNo = value; }
            get { return _dwDocNo; }
        }

        public VXStates eVXState
        {
            set { _eVXState = value; }
            get { return _eVXState; }
        }
    }

    // Class for the Event-Data for VX-Errors...
    public class VXEventArgsErr : System.EventArgs
    {
        private uint _dwDocNo;
        private uint _dwErrCode;
        private string _strErrDesc;

        private bool _bStopGUIUpdateTimer;

        public uint dwDocNo
        {
            set { _dwDocNo = value; }
            get { return _dwDocNo; }
        }

        public uint dwErrCode
        {
            set { _dwErrCode = value; }
            get { return _dwErrCode; }
        }

        public string strErrDesc
        {
            set { _strErrDesc = value; }
            get { return _strErrDesc; }
        }


        public bool bStopGUIUpdateTimer
        {
            set { _bStopGUIUpdateTimer = value; }
            get { return _bStopGUIUpdateTimer; }
        }
    } // public class VXEventArgsErr

    // Class for the Event-Data afterwards Error-Handling...
    public class VXEventArgsErrPost : System.EventArgs
    {
        /// <summary>
        /// Carries the outcome of error handling as three independent flags; nothing here stops
        /// several being true at once, so each handler decides how combinations are treated.
        /// </summary>
        private uint _dwDocNo;
        private bool _bAppExit;
        private bool _bDocEject;
        private bool _bFeedRestart;

        public uint dwDocNo
        {
            set { _dwDocNo = value; }
            get { return _dwDocNo; }
        }

        public bool bAppExit
        {
            set { _bAppExit = value; }
            get { return _bAppExit; }
        }

        public bool bDocEject
        {
            set { _bDocEject = value; }
            get { return _bDocEject; }
        }

        public bool bFeedRestart
        {
            set { _bFeedRestart = value; }
            get { return _bFeedRestart; }
        }
    }

    // Class for the Event-Data for API-Errors...
    public class VXEventArgsErrApi : System.EventArgs
    {
        /// <summary>
        /// Unlike VXEventArgsErr, this also names the API whose call failed, so dwErrCode and
        /// strErrDesc describe that call.
        /// </summary>
        private uint _dwDocNo;
        private string _strAPI;

        private uint _dwErrCode;
        private string _strErrDesc;

        public uint dwDocNo
        {
            set { _dwDocNo = value; }
            get { return _dwDocNo; }
        }

        public string strAPI
        {
            set { _strAPI = value; }
            get { return _strAPI; }
        }

        public uint dwErrCode
        {
            set { _dwErrCode = value; }
            get { return _dwErrCode; }
        }

        public string strErrDesc
        {
            set { _strErrDesc = value; }
            get { return _strErrDesc; }
        }
    } // public class VXEventArgsErrApi
}
