namespace PRIRENIX.VX.API
{
    /// <summary>
    /// The interface of the VX scanner family's library (VXScanner): what its notifications to the window
    /// "winCI3GS_VX" carry.
    /// </summary>
    public static class clsVXApi
    {
        /// <summary>
        /// The event behind a notification (the wParam of message 0x800A), or the main window's own thread when a
        /// document comes from elsewhere (the CM reader, the file-line reader).
        /// </summary>
        public enum BridgeThread : int
        {
            WMPAR_SORTER_DISCONNECTED = 0,
            WMPAR_SORTER_SET_ITEM_OUTPUT = VXScanner.Scanner.EV_SET_ITEM_OUTPUT,
            WMPAR_DOC_COMPLETED = VXScanner.Scanner.EV_DOC_COMPLETED,
            WMPAR_SORTER_EXCEPTION = VXScanner.Scanner.EV_EXCEPTION,
            MainGUIThread_NtfyIcon = 0x100,
        }
    }
}
