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
    // Issue 15 (account checks): the D&B client (frmChequeDetails.DB_CheckAccount.cs) and the Db dialogs.
    class DB_CheckAccount
    {
        public class ErrorDescription
        {
            public string CompanyName { get; set; }
            public string CompanyUrl { get; set; }
            public System.Collections.Generic.List<string> RejectFactorsArray { get; set; }
            public string RejectFactorDescription { get; set; }
            public int ErrorCode { get; set; } = -1;
            public bool NeedSendScan { get; set; }
            public bool CompanyIdMissing { get; set; }
        }

        public string RegistrationNumber { get; set; }
        public DB_CheckAccount(int SubsCode, int PrmtCode, string UserName, string PassWord, string RegisNumber, int BankCode, int BranchCode, long AccountNumber) { }
        public ErrorDescription sendCheckRequest() { return new ErrorDescription(); }
        public ErrorDescription sendCheckScan(int SerialCheckNumber, decimal CheckAmount, string strImgPath) { return new ErrorDescription(); }
    }

    public class DbKhetPeyMissingDlg : Form { public string CompanyId { get; set; } }

    public class DbCompanyRejectedReasonsDlg : Form
    {
        public System.Collections.Generic.List<string> RejectionReasons { get; set; }
        public string ErrorMessage { get; set; }
        public string CompanyUrl { get; set; }
    }

    public class DBCompanyDisabledDlg : Form { public DBCompanyDisabledDlg(string strText) { } }
}

namespace PRIRENIX.Utils.Web
{
    // Issue 15 (account checks).
    public static class WebUtils
    {
        public enum TransSafety { NYet, OK, UnSafe, Err_WS_CallFailure, Err_WS_NotEnoughDataForDecision }
        public static TransSafety WEB_eIsAccountLimited(string strBankNo, string strBranchNo, string strAccountNo, int iTimeoutMs) { return TransSafety.Err_WS_CallFailure; }
    }
}
