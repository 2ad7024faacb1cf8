using System;

using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX
{
    /// <summary>
    /// The last accepted cheque, to tell whether the next one continues its series (successive post-dated cheques:
    /// the same account and the next cheque number), which then gets the same amount, a month later.
    /// </summary>
    public static class PreCheque
    {
        private static bool m_bValid = false;
        private static long m_lBankNo, m_lBranchNo, m_lOprCode, m_lAccount, m_lChequeNo;
        private static DateTime m_dtPayDate;
        private static string m_strAmount = "";

        /// <summary>The payment date of a successive cheque: the last one's, a month later.</summary>
        public static DateTime dtmPaymentDate_Next { get { return m_dtPayDate.AddMonths(1); } }

        /// <summary>The amount of a successive cheque: the last one's.</summary>
        public static string strAmount { get { return m_strAmount; } }

        public static void ChqProps_Clear()
        {
            m_bValid = false;
            m_strAmount = "";
            DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "PreCheque", "ChqProps_Clear", "Cleared.");
        }

        /// <summary>Keeps the accepted cheque; false (and nothing kept) when a number field is no number.</summary>
        public static bool ChqProps_bSet(string strBankNo, string strBranchNo, string strOprCode, string strChqAcc, string strChqNo, DateTime dtPayDate, string strChqAmnt)
        {
            m_bValid = long.TryParse(strBankNo, out m_lBankNo) && long.TryParse(strBranchNo, out m_lBranchNo) && long.TryParse(strOprCode, out m_lOprCode) &&
                       long.TryParse(strChqAcc, out m_lAccount) && long.TryParse(strChqNo, out m_lChequeNo);
            m_dtPayDate = dtPayDate;
            m_strAmount = m_bValid ? (strChqAmnt ?? "") : "";
            return m_bValid;
        }

        /// <summary>True when the cheque is the next of the kept one's series: the same bank, branch, action code and
        /// account, and the cheque number after it.</summary>
        public static bool ChqProps_bIsNext(string strBankNo, string strBranchNo, string strOprCode, string strChqAcc, string strChqNo)
        {
            long lBankNo, lBranchNo, lOprCode, lAccount, lChequeNo;
            return m_bValid && long.TryParse(strBankNo, out lBankNo) && long.TryParse(strBranchNo, out lBranchNo) && long.TryParse(strOprCode, out lOprCode) &&
                   long.TryParse(strChqAcc, out lAccount) && long.TryParse(strChqNo, out lChequeNo) &&
                   lBankNo == m_lBankNo && lBranchNo == m_lBranchNo && lOprCode == m_lOprCode && lAccount == m_lAccount && lChequeNo == m_lChequeNo + 1;
        }
    }
}
