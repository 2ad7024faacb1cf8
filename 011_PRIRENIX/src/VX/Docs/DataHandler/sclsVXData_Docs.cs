using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX.VX.Docs.DataHandler
{
    /// <summary>
    /// The documents of the current scan (in practice document 1): scan time, length, code line and its fields,
    /// type, print type, the image files (scan files) of each side and the scanner's image-quality verdict.
    /// <para>Callers hold <see cref="m_lockGenAccess"/>; the getters' first argument takes it inside.</para>
    /// </summary>
    public static class sclsVXData_Docs
    {
        public static readonly object m_lockGenAccess = new object();

        /// <summary>The longest document taken as a cheque.</summary>
        public const uint c_MAX_CHEQUE_LENGTH_MM = 240;

        public enum DocTypes { Unknown }

        public enum DocPrintTypes { Unknown, CB_GS }

        public enum ImgSrcs { Fimg, Rimg, Mimg }

        public enum CodelineFieldTypes { BankNo, BranchNo_Short, ActionCode, AccountNo, ChequeNo }

        /// <summary>
        /// The code line as the readers give it, e.g. ":0000001234&lt;12:34511&gt;0000567890&lt;": cheque, bank, branch
        /// (3) and action code (2), account. A '?' (unread character) fails the field it stands in.
        /// </summary>
        private static readonly Regex c_rxCodeline = new Regex(@"^[^\d?]*(?<ChequeNo>[\d?]+)<(?<BankNo>[\d?]{2}):(?<BranchNo_Short>[\d?]{3})(?<ActionCode>[\d?]{2})>(?<AccountNo>[\d?]+)<");

        private class Doc
        {
            public DateTime dtScan;
            public uint dwLength;
            public string strCodeline = "";
            public DocTypes eType = DocTypes.Unknown;
            public bool bTypeUserMarkEn;
            public DocPrintTypes ePrintType = DocPrintTypes.Unknown;
            public bool bImgsSwapped;
            public string[,] astrImgFiles = new string[3, 2];
            public string strIQAResult = "";
        }

        private static readonly Dictionary<uint, Doc> m_Docs = new Dictionary<uint, Doc>();
        private static uint m_dwLastDDR = 0;

        private static void Log(bool bOK, string strMth, string strMsg)
        {
            DebugView.Write(bOK ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsVXData_Docs", strMth, strMsg);
        }

        /// <summary>
        /// Runs act on document dwDocNo (under the lock when bLock); false when there is no such document.
        /// </summary>
        private static bool bOnDoc(bool bLock, uint dwDocNo, string strMth, Action<Doc> act)
        {
            try
            {
                bool bFound;
                Doc doc;
                if (bLock)
                {
                    lock (m_lockGenAccess) { if (bFound = m_Docs.TryGetValue(dwDocNo, out doc)) { act(doc); } }
                }
                else if (bFound = m_Docs.TryGetValue(dwDocNo, out doc)) { act(doc); }

                if (!bFound) { Log(false, strMth, "Doc " + dwDocNo.ToString() + " Not Found..."); }
                return bFound;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsVXData_Docs", strMth, "Fatal Error..." + ex.Message);
                return false;
            }
        }

        public static bool bFreeAll()
        {
            Log(true, "bFreeAll", "Docs Freed (" + m_Docs.Count.ToString() + ").");
            m_Docs.Clear();
            m_dwLastDDR = 0;
            return true;
        }

        /// <summary>A new, empty document; false when the number is taken.</summary>
        public static bool bNewDoc(uint dwDocNo, DateTime dtScan)
        {
            bool bOK = (dwDocNo != 0) && !m_Docs.ContainsKey(dwDocNo);
            if (bOK) { m_Docs.Add(dwDocNo, new Doc { dtScan = dtScan }); }
            Log(bOK, "bNewDoc", "Doc " + dwDocNo.ToString() + (bOK ? " Created." : " Exists (or 0)..."));
            return bOK;
        }

        public static bool bSetDocLength(uint dwDocNo, uint dwLength)
        {
            return bOnDoc(false, dwDocNo, "bSetDocLength", doc => doc.dwLength = dwLength);
        }

        public static bool bSetCodeline(uint dwDocNo, StringBuilder strbCodeline)
        {
            return bOnDoc(false, dwDocNo, "bSetCodeline", doc => doc.strCodeline = (strbCodeline == null) ? "" : strbCodeline.ToString().Trim());
        }

        /// <summary>The whole code line.</summary>
        public static bool bGetCodeline(bool bLock, uint dwDocNo, StringBuilder sbCodeline)
        {
            sbCodeline.Clear();
            return bOnDoc(bLock, dwDocNo, "bGetCodeline", doc => sbCodeline.Append(doc.strCodeline));
        }

        /// <summary>One field of the code line (at most iMaxLen characters); false when the line does not hold it.</summary>
        public static bool bGetCodeline(bool bLock, uint dwDocNo, CodelineFieldTypes eField, StringBuilder sbField, int iMaxLen)
        {
            bool bOK = false;
            sbField.Clear();
            bOnDoc(bLock, dwDocNo, "bGetCodeline(Field)", doc =>
            {
                Match m = c_rxCodeline.Match(doc.strCodeline);
                string strVal = m.Success ? m.Groups[eField.ToString()].Value : "";
                bOK = (strVal.Length > 0) && (strVal.Length <= iMaxLen) && (strVal.IndexOf('?') < 0);
                if (bOK) { sbField.Append(strVal); }
            });
            Log(bOK, "bGetCodeline(Field)", "Doc " + dwDocNo.ToString() + " " + eField.ToString() + (bOK ? " = \"" + sbField + "\"." : " Missing..."));
            return bOK;
        }

        /// <summary>bUserMarkEn: the user may still mark the document's type.</summary>
        public static bool bSetDocType(uint dwDocNo, DocTypes eType, bool bUserMarkEn)
        {
            return bOnDoc(false, dwDocNo, "bSetDocType", doc => { doc.eType = eType; doc.bTypeUserMarkEn = bUserMarkEn; });
        }

        /// <summary>Marks the document as the last one ready for processing (Doc Data Ready).</summary>
        public static bool bSetLastDDR(uint dwDocNo)
        {
            return bOnDoc(false, dwDocNo, "bSetLastDDR", doc => m_dwLastDDR = dwDocNo);
        }

        public static bool bGetLastDDR(bool bLock, ref uint dwDocNo)
        {
            uint dwLast;
            if (bLock) { lock (m_lockGenAccess) { dwLast = m_dwLastDDR; } } else { dwLast = m_dwLastDDR; }
            dwDocNo = dwLast;
            return dwLast != 0;
        }

        public static bool bGetScanTime(bool bLock, uint dwDocNo, ref DateTime dtScan)
        {
            DateTime dt = dtScan;
            bool bOK = bOnDoc(bLock, dwDocNo, "bGetScanTime", doc => dt = doc.dtScan);
            dtScan = dt;
            return bOK;
        }

        public static bool bGetDocPrintType(bool bLock, uint dwDocNo, ref DocPrintTypes eType)
        {
            DocPrintTypes e = eType;
            bool bOK = bOnDoc(bLock, dwDocNo, "bGetDocPrintType", doc => e = doc.ePrintType);
            eType = e;
            return bOK;
        }

        /// <summary>True in bSwapped when the scanner gave the front and rear images the other way round.</summary>
        public static bool bGetDocImgsSwappedFlag(bool bLock, uint dwDocNo, ref bool bSwapped)
        {
            bool b = bSwapped;
            bool bOK = bOnDoc(bLock, dwDocNo, "bGetDocImgsSwappedFlag", doc => b = doc.bImgsSwapped);
            bSwapped = b;
            return bOK;
        }

        /// <summary>The image file of a side (iIdx 0: main resolution, 1: secondary; the code-line image has 0 only).</summary>
        public static bool bSetImgFile(uint dwDocNo, ImgSrcs eSrc, int iIdx, string strFileNameFull)
        {
            return (iIdx == 0 || (iIdx == 1 && eSrc != ImgSrcs.Mimg)) && bOnDoc(false, dwDocNo, "bSetImgFile", doc => doc.astrImgFiles[(int)eSrc, iIdx] = strFileNameFull);
        }

        /// <summary>False when the side has no image.</summary>
        public static bool bGetImgFile(bool bLock, uint dwDocNo, ImgSrcs eSrc, int iIdx, ref string strFileNameFull)
        {
            string str = null;
            bool bOK = (iIdx == 0 || iIdx == 1) && bOnDoc(bLock, dwDocNo, "bGetImgFile", doc => str = doc.astrImgFiles[(int)eSrc, iIdx]);
            strFileNameFull = str ?? "";
            return bOK && !string.IsNullOrEmpty(str);
        }

        /// <summary>The scanner's image-quality verdict of the document: what failed, empty when all passed or no
        /// test ran (the file-line reader runs none).</summary>
        public static bool bSetIQAResult(uint dwDocNo, string strFailures)
        {
            return bOnDoc(false, dwDocNo, "bSetIQAResult", doc => doc.strIQAResult = strFailures ?? "");
        }

        public static bool bGetIQAResult(bool bLock, uint dwDocNo, ref string strFailures)
        {
            string str = "";
            bool bOK = bOnDoc(bLock, dwDocNo, "bGetIQAResult", doc => str = doc.strIQAResult);
            strFailures = str;
            return bOK;
        }
    }
}
