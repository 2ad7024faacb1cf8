// Declarations the CI3GS build needs before their issues land: the main window's pieces (frmMain.cs,
// .2, .3, .6, .7) name them. Each block says which issue writes it for real and replaces it there;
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
        // Issue 14 (cheque flow): the file-line reader mode and the window's top-most call.
        private void tmrDoc_CFL_Tick(object sender, EventArgs e) { }
        private void tsmSetOprMode_CFL_Click(object sender, EventArgs e) { }
        private void SetFormTopMost() { }

        // Issue 18 (deposit and archive items).
        private void tsmEject_Click(object sender, EventArgs e) { }
        private void tsmArchiveOpen_Click(object sender, EventArgs e) { }
        private void tsmArchiveDepositOpen_Click(object sender, EventArgs e) { }
        private void tsmCreateDepositFile_Click(object sender, EventArgs e) { }
        private void tsmChqDeposit_StandAlone_Click(object sender, EventArgs e) { }
    }

    // Issue 14 (cheque flow).
    public static class PreCheque
    {
        public static void ChqProps_Clear() { }
    }

    public class ChequeArchive
    {
        public struct ChequeDetailsType
        {
            public string strBankNo, strBranchNo, strActionCode, strAccount, strChequeNo;
            public DateTime ePaymentDate;
            public double dAmount;
        }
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

namespace PRIRENIX.Utils.ChequeDetailsForm
{
    // Issue 14: ChequeDetailsFormTools.cs (kept out of the build until then).
    public static class ChequeDetailsFormTools
    {
        public static void Clear(bool bFull) { }
    }
}

namespace PRIRENIX.Utils.Web
{
    // Issue 15 (account checks).
    public static class WebUtils
    {
        public enum TransSafety { NYet, OK, UnSafe, Err_WS_CallFailure, Err_WS_NotEnoughDataForDecision }
    }
}

namespace PRIRENIX.VX.Docs.DataHandler
{
    // Issue 14 (the document store).
    public static class sclsVXData_Docs
    {
        public static readonly object m_lockGenAccess = new object();
        public const uint c_MAX_CHEQUE_LENGTH_MM = 0;
        public enum DocTypes { Unknown }
        public enum DocPrintTypes { Unknown, CB_GS }
        public static bool bFreeAll() { return false; }
        public static bool bNewDoc(uint dwDocNo, DateTime dtScan) { return false; }
        public static bool bSetDocLength(uint dwDocNo, uint dwLength) { return false; }
        public static bool bSetCodeline(uint dwDocNo, System.Text.StringBuilder strbCodeline) { return false; }
        public static bool bSetDocType(uint dwDocNo, DocTypes eType, bool bVal) { return false; }
        public static bool bSetLastDDR(uint dwDocNo) { return false; }
        public static bool bGetDocPrintType(bool bLock, uint dwDocNo, ref DocPrintTypes eType) { return false; }
    }
}

namespace Win32Global_App
{
    // Issue 14 (the focused window on the X display).
    public static class W32
    {
        public static IntPtr GetForegroundWindow() { return IntPtr.Zero; }
        public static bool SetForegroundWindow(IntPtr hWnd) { return false; }
    }
}
