// Declarations the CI3GS build needs before their issues land: the main window's pieces (frmMain*.cs)
// and the cheque-details dialog name them. Each block says which issue writes it for real and replaces it there;
// until then each member does nothing and answers "not there" (false, empty, no device) or hands its
// input back.
using System;
using System.Drawing;
using System.Windows.Forms;

using DalriNia;
using PRIRENIX.VX.OprS;

namespace PRIRENIX
{
    public partial class frmMain
    {
        // Issue 16 (scanners): the Connect/Start/Disconnect/Stop/Eject buttons and what they use.
        private void btnVXConnect_Click(object sender, EventArgs e) { }
        private void btnVXStart_Click(object sender, EventArgs e) { }
        private void btnVXDisconnect_Click(object sender, EventArgs e) { }
        private void btnVXStop_Click(object sender, EventArgs e) { }
        private void btnEject_Click(object sender, EventArgs e) { }
        private void tmrDoc_Tick(object sender, EventArgs e) { }
        private bool SMH_bDoCmd_Connection(bool bConnect, bool bGUI) { return false; }
        private bool SMH_bDoCmd_StartFeeding(bool bGUI) { return false; }
        private bool SMH_bDoCmd_StopFeeding() { return false; }
        private bool SMH_bDoCmd_IsConnected() { return false; }
        private void TrayIcon_Set(TrayIconTypes eType) { }
        private string strGetUserDesc_CMDevErr_Heb(VXEventArgsErr e) { return e.strErrDesc; }
        private string strGetUserDesc_VXDevErr_Heb(VXEventArgsErr e) { return e.strErrDesc; }
        private void sclsVXOpr_EvtDlgt_DocReady(object sender, VXEventArgs e) { }
        private bool KbdHook_bIsRequired(FileConfig.ScannerTypes eScannerType, bool bGUI) { return false; }
        private bool KbdHook_bStart() { return false; }
        private bool KbdHook_bStop() { return false; }
        private CM_Interface.CMIfc m_clsCMIfc;
        private uint m_dwCMJamCounter = 0;

        // Issue 18 (deposit and archive items).
        private void tsmEject_Click(object sender, EventArgs e) { }
        private void tsmArchiveOpen_Click(object sender, EventArgs e) { }
        private void tsmArchiveDepositOpen_Click(object sender, EventArgs e) { }
        private void tsmCreateDepositFile_Click(object sender, EventArgs e) { }
        private void tsmChqDeposit_StandAlone_Click(object sender, EventArgs e) { }
    }

    // Issue 18 (CheX sign-in).
    public class ChexAuthHandler
    {
        public bool Succeded = false;
    }

    public class ChexAuthForm : Form { public ChexAuthForm(ChexAuthHandler handler) { } }
    public class OTPForm : Form { public OTPForm(ChexAuthHandler handler) { } }
    public class ChexWorkspaceChoseForm : Form { public ChexWorkspaceChoseForm(ChexAuthHandler handler) { } }
    public class ChexAuthSuccessForm : Form { }
}

namespace PRIRENIX.VX.API
{
    // Issue 16 (the VX API): the thread or device event a cheque came from, which the cheque flow passes on.
    public static class clsVXApi
    {
        public enum BridgeThread { MainGUIThread_NtfyIcon, WMPAR_DOC_COMPLETED, WMPAR_SORTER_DISCONNECTED, WMPAR_SORTER_SET_ITEM_OUTPUT }
    }
}

namespace PRIRENIX.VX.OprS
{
    // Issue 16 (the VX scanner operator): no device is ever connected yet.
    public static class sclsVXOpr
    {
        public static readonly object lockGenAccess = new object();
        public struct DeviceIdCard { public bool Inkjet, InkjetMultiline; }
        public static DeviceIdCard sDeviceIdCard;
        public static DeviceTypes devfeatures_eDeviceType = DeviceTypes.Unknown;
        public static bool devfeatures_Printer_bMultiArea = false;
        public static PrinterHeadInsertedTypes DevInfo_PrintedHeadInserted = PrinterHeadInsertedTypes.Unknown;
        public static bool switch_print_bMultiAreaEn = false;
        public static bool bIsDeviceConnected() { return false; }
        public static string VX_strGetSN_Device() { return ""; }
        public static string VX_strGetFWVersion() { return ""; }
        public static bool VX_bRefreshPrinterState() { return false; }
        public static bool PreFilterMessage(ref Message m) { return false; }
        public static void UpdateUI(object objMsg) { }
    }
}

namespace PRIRENIX.Threads.SMWND
{
    // Issue 16 (the device thread; nothing starts it yet).
    public static class ThreadCI3_SMWND
    {
        public static void threadDeviceSMWND(object objParam) { }
    }
}
