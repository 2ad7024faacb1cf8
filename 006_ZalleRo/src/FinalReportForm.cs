using System.Windows.Forms;

namespace ZalleRo
{
    public partial class FinalReportForm
    {
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            ZalleRoAPI.s_logger.Debug("FinalReportForm: report loaded: " + e.Url);
        }
    }
}
