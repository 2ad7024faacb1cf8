using System;
using System.Globalization;
using System.IO;

using CI3DF_Ifc;
using DalriNia;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.VX.Docs.DataHandler;

namespace PRIRENIX
{
    /// <summary>
    /// The archive of a cheque's images: the scan files of its document are saved under the names of the archive
    /// scheme (<see cref="sclsCI3DF_Ifc.eGetArchiveProps"/>, which the readers use too), from the cheque details
    /// set in <see cref="Cheque"/>. The main archive takes the scheme's folder and sides (/CI3GS/HW/Archive); the
    /// secondary one (bEx, /CI3GS/HW/ArchivesEx/ArchiveEx) the same file names under its own folder, sub-folders
    /// and sides.
    /// </summary>
    public class ChequeArchive
    {
        /// <summary>Guards the folder names of both archives.</summary>
        public static readonly object m_lockGenAccess = new object();

        public struct ChequeDetailsType
        {
            public string strBankNo;
            public string strBranchNo;
            public string strBranchNo_Short;
            public string strActionCode;
            public string strAccount;
            public string strChequeNo;
            public DateTime ePaymentDate;
            public double dAmount;
            public DateTime eScanTime;

            public ChequeDetailsType(int x)
            {
                strBankNo = strBranchNo = strBranchNo_Short = strActionCode = strAccount = strChequeNo = "";
                ePaymentDate = eScanTime = DateTime.Now;
                dAmount = 0;
            }
        }

        public struct ImgStatusType
        {
            public bool bEnabled;
            public bool bSaveDone;
            public string strFileNameFull;
        }

        public struct ImgsStatusType
        {
            public ImgStatusType F1, F2, R1, R2, M;
        }

        public struct DirType
        {
            public string strDirName;
        }

        public ChequeDetailsType Cheque = new ChequeDetailsType(0);
        public ImgsStatusType status_Imgs;
        public DirType Dir;

        private readonly bool m_bEx;
        private string LogTitle => m_bEx ? "ChequeArchiveEx" : "ChequeArchive";

        public ChequeArchive(bool bEx)
        {
            m_bEx = bEx;
        }

        /// <summary>
        /// Saves the enabled sides of document dwDocNo; true when each was saved. bLock: take the documents' lock
        /// inside. bCreateDir: make the folder when missing. bMove: move the scan files rather than copy them.
        /// bKeepExisting: an archived file already there stays, unless bManual (the details were typed by hand,
        /// so the cheque is archived anew).
        /// </summary>
        public bool bSaveImages(bool bLock, uint dwDocNo, bool bCreateDir, bool bMove, bool bKeepExisting, bool bManual)
        {
            try
            {
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, LogTitle, "bSaveImages", "Start(DocNo=" + dwDocNo.ToString() + ", Chq=\"" +
                                Cheque.strChequeNo + "\", Bank=\"" + Cheque.strBankNo + "\", Branch=\"" + Cheque.strBranchNo_Short + "\", Acc=\"" + Cheque.strAccount +
                                "\", Manual " + (bManual ? "ON" : "OFF") + ").");
                status_Imgs = new ImgsStatusType();
                lock (m_lockGenAccess) { Dir.strDirName = ""; }

                sclsCI3DF_Ifc.ChequeDetails sChq = new sclsCI3DF_Ifc.ChequeDetails(0);
                sChq.strChequeNo = Cheque.strChequeNo;
                sChq.strBankNo = Cheque.strBankNo;
                sChq.strBranchNo = Cheque.strBranchNo_Short;
                sChq.strActionCode = Cheque.strActionCode;
                sChq.strAccountNo = Cheque.strAccount;
                sChq.strPaymentDate = Cheque.ePaymentDate.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                sChq.strAmount = Cheque.dAmount.ToString("0.00", CultureInfo.InvariantCulture);

                sclsCI3DF_Ifc.ArchiveProps sProps = new sclsCI3DF_Ifc.ArchiveProps(0);
                sclsCI3DF_Ifc.CI3DFIFC_ResultType eRes = sclsCI3DF_Ifc.eGetArchiveProps(sChq, true, ref sProps);
                bool bOK = eRes < sclsCI3DF_Ifc.CI3DFIFC_ResultType.ERR_ConfigFile;

                string strDir = sProps.strPath;
                if (bOK && m_bEx)
                {
                    FileConfig.Archive sEx;
                    lock (FileConfig.lockGenAccess) { sEx = FileConfig.cfg.val.ArchiveEx; }
                    strDir = strGetDirEx(sEx, sChq, sProps.F1.strFileName);
                    sProps.F1.bEnabled = sEx.bEnable && sEx.Imgs.F1.bEnable;
                    sProps.F2.bEnabled = sEx.bEnable && sEx.Imgs.F2.bEnable;
                    sProps.R1.bEnabled = sEx.bEnable && sEx.Imgs.R1.bEnable;
                    sProps.R2.bEnabled = sEx.bEnable && sEx.Imgs.R2.bEnable;
                    sProps.M.bEnabled = sEx.bEnable && sEx.Imgs.M.bEnable;
                }
                lock (m_lockGenAccess) { Dir.strDirName = strDir; }

                if (bOK && bCreateDir && !Directory.Exists(strDir)) { Directory.CreateDirectory(strDir); }
                bOK = bOK && Directory.Exists(strDir);

                if (bOK)
                {
                    bool bOverwrite = !bKeepExisting || bManual;
                    status_Imgs.F1 = sSaveImg(bLock, dwDocNo, sclsVXData_Docs.ImgSrcs.Fimg, 0, sProps.F1, strDir, bMove, bOverwrite);
                    status_Imgs.F2 = sSaveImg(bLock, dwDocNo, sclsVXData_Docs.ImgSrcs.Fimg, 1, sProps.F2, strDir, bMove, bOverwrite);
                    status_Imgs.R1 = sSaveImg(bLock, dwDocNo, sclsVXData_Docs.ImgSrcs.Rimg, 0, sProps.R1, strDir, bMove, bOverwrite);
                    status_Imgs.R2 = sSaveImg(bLock, dwDocNo, sclsVXData_Docs.ImgSrcs.Rimg, 1, sProps.R2, strDir, bMove, bOverwrite);
                    status_Imgs.M = sSaveImg(bLock, dwDocNo, sclsVXData_Docs.ImgSrcs.Mimg, 0, sProps.M, strDir, bMove, bOverwrite);
                    foreach (ImgStatusType s in new[] { status_Imgs.F1, status_Imgs.F2, status_Imgs.R1, status_Imgs.R2, status_Imgs.M })
                    {
                        bOK &= !s.bEnabled || s.bSaveDone;
                    }
                }

                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, LogTitle, "bSaveImages",
                                "End(" + (bOK ? "OK" : "Failure...") + ") - DF=" + eRes.ToString() + ", Dir=\"" + strDir + "\", F1=" + status_Imgs.F1.bSaveDone +
                                ", F2=" + status_Imgs.F2.bSaveDone + ", R1=" + status_Imgs.R1.bSaveDone + ", R2=" + status_Imgs.R2.bSaveDone + ", M=" + status_Imgs.M.bSaveDone + ".");
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, LogTitle, "bSaveImages", "Fatal Error..." + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The secondary archive's folder: its path, then with its sub-folders on the scheme's sub-folder of the same
        /// kind (yyyyMMdd of the payment date, or bank\branch\account as the file name of the scheme gives them).
        /// </summary>
        private static string strGetDirEx(FileConfig.Archive sEx, sclsCI3DF_Ifc.ChequeDetails sChq, string strFileName)
        {
            string strDir = sEx.strPath.Replace('\\', Path.DirectorySeparatorChar);
            if (!sEx.SubDirs.bEnable) { return strDir; }
            if (sEx.SubDirs.eNameType == FileConfig.ArchSubDirNameTypes.ByDate)
            {
                return Path.Combine(strDir, DateTime.ParseExact(sChq.strPaymentDate, "dd/MM/yyyy", CultureInfo.InvariantCulture).ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            }
            string[] astrName = strFileName.Split('_');     // CHQ_bank_branch_op_account_cheque_side.ext
            return Path.Combine(strDir, astrName[1], astrName[2], astrName[4]);
        }

        /// <summary>One side: its scan file copied (or moved) to the archive under the scheme's name.</summary>
        private ImgStatusType sSaveImg(bool bLock, uint dwDocNo, sclsVXData_Docs.ImgSrcs eSrc, int iIdx, sclsCI3DF_Ifc.ArchiveFileProps sFile, string strDir,
                                       bool bMove, bool bOverwrite)
        {
            ImgStatusType sStatus = new ImgStatusType { bEnabled = sFile.bEnabled, strFileNameFull = Path.Combine(strDir, sFile.strFileName) };
            if (!sStatus.bEnabled) { return sStatus; }

            string strSrc = "";
            if (!sclsVXData_Docs.bGetImgFile(bLock, dwDocNo, eSrc, iIdx, ref strSrc) || !File.Exists(strSrc))
            {
                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, LogTitle, "sSaveImg", "No Scan-File for \"" + sFile.strFileName + "\"...");
                return sStatus;
            }

            bool bKept = !bOverwrite && File.Exists(sStatus.strFileNameFull);
            if (!bKept && Path.GetFullPath(strSrc) != Path.GetFullPath(sStatus.strFileNameFull))
            {
                File.Copy(strSrc, sStatus.strFileNameFull, true);
                if (bMove) { File.Delete(strSrc); }
            }
            sStatus.bSaveDone = true;
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, LogTitle, "sSaveImg", "\"" + strSrc + "\" -> \"" + sStatus.strFileNameFull + "\"" + (bKept ? " (Kept)." : "."));
            return sStatus;
        }
    }
}
