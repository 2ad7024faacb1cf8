using System;
using System.Globalization;
using System.IO;
using System.Xml.XPath;

using CI3DF_Ifc.Utils.DebugViewer;

namespace CI3DF_Ifc
{
    /// <summary>
    /// Document-Formatter interface: where one cheque's images stand in the archive.
    /// <para>The archive scheme (CI3GS's archive writer names its files the same way, so that CI3CFL_Ifc and
    /// ZalleRo find what it archives):</para>
    /// <para>- Settings: ".\CI3GS_Config.xml", /CI3GS/HW/Archive: Enable, Path (default ".\Archive"),
    ///   SubDirs/Enable, SubDirs/NameType (ByDate or ByChequeDetails), Images/Image/Source (F1, F2, R1, R2, M: a
    ///   side listed there is archived). The extension of F1..R2 follows /CI3GS/HW/Scan/Images/Image/Format
    ///   (tiff: ".tif", bmp...: ".bmp", else ".jpg"); M is ".jpg".</para>
    /// <para>- Numbers: bank without leading zeros, branch 3 digits, op-code 2, cheque 10, account 10
    ///   (bPadAccNo) or without leading zeros.</para>
    /// <para>- Folder: Path, then with SubDirs enabled either the payment date as yyyyMMdd (ByDate, the date given
    ///   as "dd/MM/yyyy" or "dd/MM/yy") or bank\branch\account (ByChequeDetails).</para>
    /// <para>- File: CHQ_bank_branch_op_account_cheque_side.ext, e.g. "CHQ_12_345_11_0000567890_0000001234_F1.jpg"
    ///   (the form ZalleRo's ImageFetcher gives the images it downloads into the archive).</para>
    /// </summary>
    public static class sclsCI3DF_Ifc
    {
        public const string c_strConfigFileName = ".\\CI3GS_Config.xml";

        /// <summary>
        /// Below 1000 OK, 1000-1999 warning, 2000 and above error.
        /// </summary>
        public enum CI3DFIFC_ResultType
        {
            OK = 0,
            WRN_Archive_Disabled = 1000,
            ERR_ConfigFile = 2000,
            ERR_ChequeDetails = 2001,
            ERR_General = 2002,
            cRTI_Invalid = 9999,
        }

        public struct ArchiveFileProps
        {
            public bool bEnabled;
            public bool bExist;
            public string strFileName;
            public string strFileNameFull;

            public ArchiveFileProps(int x)
            {
                bEnabled = false;
                bExist = false;
                strFileName = "";
                strFileNameFull = "";
            }

            public override string ToString()
            {
                return (bEnabled ? "Enabled" : "Disabled") + "," + (bExist ? "Exist" : "Missing") + ",\"" + strFileName + "\"";
            }
        }

        public struct ArchiveProps
        {
            public string strPath;
            public ArchiveFileProps F1;
            public ArchiveFileProps F2;
            public ArchiveFileProps R1;
            public ArchiveFileProps R2;
            public ArchiveFileProps M;

            public ArchiveProps(int x)
            {
                strPath = "";
                F1 = new ArchiveFileProps(0);
                F2 = new ArchiveFileProps(0);
                R1 = new ArchiveFileProps(0);
                R2 = new ArchiveFileProps(0);
                M = new ArchiveFileProps(0);
            }

            public override string ToString()
            {
                return "Path=\"" + strPath + "\", F1(" + F1 + "), F2(" + F2 + "), R1(" + R1 + "), R2(" + R2 + "), M(" + M + ")";
            }
        }

        public struct ChequeDetails
        {
            public string strChequeNo;
            public string strBankNo;
            public string strBranchNo;
            public string strActionCode;
            public string strAccountNo;
            public string strPaymentDate;
            public string strAmount;

            public ChequeDetails(int x)
            {
                strChequeNo = "";
                strBankNo = "";
                strBranchNo = "";
                strActionCode = "";
                strAccountNo = "";
                strPaymentDate = "";
                strAmount = "";
            }
        }

        public static string strDLLVersion
        {
            get { return "v" + typeof(sclsCI3DF_Ifc).Assembly.GetName().Version.ToString(3); }
        }

        /// <summary>
        /// Computes the archive folder and the five image files of one cheque after the archive settings, each with
        /// bEnabled (the side is archived) and bExist (the file is there).
        /// </summary>
        public static CI3DFIFC_ResultType eGetArchiveProps(ChequeDetails sChqDetails, bool bPadAccNo, ref ArchiveProps sArchiveProps)
        {
            try
            {
                string strMsg = "Start(Chq=\"" + sChqDetails.strChequeNo + "\", Bank=\"" + sChqDetails.strBankNo + "\", Branch=\"" + sChqDetails.strBranchNo +
                                "\", Op=\"" + sChqDetails.strActionCode + "\", Acc=\"" + sChqDetails.strAccountNo + "\", Date=\"" + sChqDetails.strPaymentDate +
                                "\", PadAccNo " + (bPadAccNo ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "sclsCI3DF_Ifc", "eGetArchiveProps", strMsg);

                sArchiveProps = new ArchiveProps(0);

                if (!File.Exists(c_strConfigFileName))
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3DF_Ifc", "eGetArchiveProps", "Config-File missing..." + c_strConfigFileName);
                    return CI3DFIFC_ResultType.ERR_ConfigFile;
                }
                XPathNavigator nav = new XPathDocument(c_strConfigFileName).CreateNavigator();

                string strBank = strGetNumber(sChqDetails.strBankNo, 1);
                string strBranch = strGetNumber(sChqDetails.strBranchNo, 3);
                string strOpCode = strGetNumber(sChqDetails.strActionCode, 2);
                string strAccount = strGetNumber(sChqDetails.strAccountNo, bPadAccNo ? 10 : 1);
                string strCheque = strGetNumber(sChqDetails.strChequeNo, 10);
                if (strBank == null || strBranch == null || strOpCode == null || strAccount == null || strCheque == null)
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3DF_Ifc", "eGetArchiveProps", "Cheque-Details mismatch...");
                    return CI3DFIFC_ResultType.ERR_ChequeDetails;
                }

                //-- Folder...
                // The separators of the configured path follow the system, since image readers (GDI+) open the
                // file names natively.
                string strPath = strGetVal(nav, "/CI3GS/HW/Archive/Path", ".\\Archive").Replace('\\', Path.DirectorySeparatorChar);
                if (bGetVal(nav, "/CI3GS/HW/Archive/SubDirs/Enable"))
                {
                    string strNameType = strGetVal(nav, "/CI3GS/HW/Archive/SubDirs/NameType", "ByDate").ToLower();
                    if (strNameType == "bychequedetails" || strNameType == "2")
                    {
                        strPath = Path.Combine(strPath, strBank, strBranch, strAccount);
                    }
                    else
                    {
                        DateTime dtmDate;
                        if (!DateTime.TryParseExact((sChqDetails.strPaymentDate ?? "").Trim(), new[] { "dd/MM/yyyy", "dd/MM/yy" },
                                                    CultureInfo.InvariantCulture, DateTimeStyles.None, out dtmDate))
                        {
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3DF_Ifc", "eGetArchiveProps", "Payment-Date mismatch...\"" + sChqDetails.strPaymentDate + "\".");
                            return CI3DFIFC_ResultType.ERR_ChequeDetails;
                        }
                        strPath = Path.Combine(strPath, dtmDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                    }
                }
                sArchiveProps.strPath = strPath;

                //-- Files...
                bool bArchiveEn = bGetVal(nav, "/CI3GS/HW/Archive/Enable");
                string strName = "CHQ_" + strBank + "_" + strBranch + "_" + strOpCode + "_" + strAccount + "_" + strCheque + "_";
                sArchiveProps.F1 = sGetFileProps(nav, bArchiveEn, strPath, strName, "F1");
                sArchiveProps.F2 = sGetFileProps(nav, bArchiveEn, strPath, strName, "F2");
                sArchiveProps.R1 = sGetFileProps(nav, bArchiveEn, strPath, strName, "R1");
                sArchiveProps.R2 = sGetFileProps(nav, bArchiveEn, strPath, strName, "R2");
                sArchiveProps.M = sGetFileProps(nav, bArchiveEn, strPath, strName, "M");

                CI3DFIFC_ResultType eRes = bArchiveEn ? CI3DFIFC_ResultType.OK : CI3DFIFC_ResultType.WRN_Archive_Disabled;
                DebugView.Write(bArchiveEn ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "sclsCI3DF_Ifc", "eGetArchiveProps", "End(" + eRes + ") - " + sArchiveProps);
                return eRes;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCI3DF_Ifc", "eGetArchiveProps", "Fatal Error..." + ex.Message);
                return CI3DFIFC_ResultType.ERR_General;
            }
        }

        /// <summary>
        /// One side: enabled when the archive is and the side is listed under Archive/Images; its extension after
        /// the side's scan format.
        /// </summary>
        private static ArchiveFileProps sGetFileProps(XPathNavigator nav, bool bArchiveEn, string strPath, string strName, string strSide)
        {
            ArchiveFileProps sFile = new ArchiveFileProps(0);
            string strFormat = strGetVal(nav, "/CI3GS/HW/Scan/Images/Image[translate(Source,'fr','FR')='" + strSide + "']/Format", "jpg").ToLower();
            string strExt = (strFormat == "tiff" || strFormat == "1") ? ".tif" : (strFormat.StartsWith("bmp") || (strFormat.Length == 1 && "5678".Contains(strFormat))) ? ".bmp" : ".jpg";

            sFile.strFileName = strName + strSide + strExt;
            sFile.strFileNameFull = Path.Combine(strPath, sFile.strFileName);
            sFile.bEnabled = bArchiveEn && nav.SelectSingleNode("/CI3GS/HW/Archive/Images/Image[translate(Source,'fr','FR')='" + strSide + "']") != null;
            sFile.bExist = File.Exists(sFile.strFileNameFull);
            return sFile;
        }

        /// <summary>
        /// The digits of a number field without leading zeros, padded to iWidth; null when the field holds
        /// anything else than digits.
        /// </summary>
        private static string strGetNumber(string strVal, int iWidth)
        {
            long lVal;
            if (!long.TryParse((strVal ?? "").Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out lVal))
                return null;
            return lVal.ToString(CultureInfo.InvariantCulture).PadLeft(iWidth, '0');
        }

        private static string strGetVal(XPathNavigator nav, string strXPath, string strDefault)
        {
            XPathNavigator navVal = nav.SelectSingleNode(strXPath);
            return (navVal == null || string.IsNullOrWhiteSpace(navVal.Value)) ? strDefault : navVal.Value.Trim();
        }

        private static bool bGetVal(XPathNavigator nav, string strXPath)
        {
            string strVal = strGetVal(nav, strXPath, "").ToLower();
            return strVal == "1" || strVal == "on" || strVal == "true" || strVal == "yes";
        }
    }
}

namespace CI3DF_Ifc.Swift
{
    // Namespace that CI3GS imports (frmMain.InitializeComponent.cs); it holds no type that the callers use.
    internal static class NamespaceAnchor
    {
    }
}
