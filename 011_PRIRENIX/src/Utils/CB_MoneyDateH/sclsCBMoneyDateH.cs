namespace PRIRENIX.Utils.CB_MoneyDateH
{
    using System;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using PRIRENIX.Utils.CB_FillChqBackPrintLineH;
    using PRIRENIX.Utils.DebugViewer;

    /// <summary>
    /// A cheque's amount and payment date from the clipboard, where the clerk's program copied them.
    /// </summary>
    public static class sclsCBMoneyDateH
    {
        public static readonly object lockGenAccess = new object();

        private static readonly Regex c_rxDate = new Regex(@"\b\d{2}/\d{2}/\d{4}\b");
        private static readonly Regex c_rxMoney = new Regex(@"\b\d{1,3}(,\d{3})*\.\d{2}\b|\b\d+\.\d{2}\b");

        /// <summary>
        /// The clipboard's first date (dd/MM/yyyy) and first amount with two decimals (thousands commas dropped);
        /// true when it holds both. bCopy: first copy the focused window's selection (Ctrl+C). bClear: empty the
        /// clipboard after a decode.
        /// </summary>
        public static bool Wrp_bGetCBAndDecodeMoneyDate(bool bCopy, bool bClear, ref string strMoney, ref string strDate)
        {
            try
            {
                if (bCopy)
                {
                    sclsCBFillChqBackPrintLineH.Kbd_bCaptureScreen();
                    System.Threading.Thread.Sleep(100);
                }
                string strText = Clipboard.GetText() ?? "";
                Match mDate = c_rxDate.Match(strText);
                Match mMoney = c_rxMoney.Match(c_rxDate.Replace(strText, " "));
                bool bOK = mDate.Success && mMoney.Success;
                if (bOK)
                {
                    strDate = mDate.Value;
                    strMoney = mMoney.Value.Replace(",", "");
                    if (bClear) { Clipboard.Clear(); }
                }
                DebugView.Write(bOK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "sclsCBMoneyDateH", "Wrp_bGetCBAndDecodeMoneyDate",
                                (bOK ? "Decoded - Money=\"" + strMoney + "\", Date=\"" + strDate + "\"." : "No Money/Date...") + " (Copy " + (bCopy ? "ON" : "OFF") + ").");
                return bOK;
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "sclsCBMoneyDateH", "Wrp_bGetCBAndDecodeMoneyDate", "Fatal Error..." + ex.Message);
                return false;
            }
        }
    }
}
