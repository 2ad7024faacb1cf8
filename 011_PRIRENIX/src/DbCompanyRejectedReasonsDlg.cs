/*
 * Shows a check-rejection result and returns OK or Cancel to the caller. The caller sets
 * RejectionReasons, ErrorMessage and CompanyUrl before showing the form. The Load handler reads
 * them once to fill the error label, the link and a one-column reasons grid. A later link click
 * opens CompanyUrl only if it is an absolute http or https address.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZalleRo;

namespace PRIRENIX
{
    public partial class DbCompanyRejectedReasonsDlg : Form
    {
        public System.Collections.Generic.List<string> RejectionReasons { get; set; }
        public System.Data.DataTable m_reasonsTable;
        public string ErrorMessage { get; set; }
        public string CompanyUrl { get; set; }

        public DbCompanyRejectedReasonsDlg()
        {
            InitializeComponent();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void DbCompanyRejectedReasonsDlg_Load(object sender, EventArgs e)
        {
            if (CompanyUrl.NonEmpty())
            {
                companyHyperlinkLabel.Links.Add(0, 10, CompanyUrl);
                companyHyperlinkLabel.LinkArea = new LinkArea(0, CompanyUrl.Length - 1);
            }
            errorLabelActualText.Text = ErrorMessage;

            // The table is created before the null check, so m_reasonsTable is never null after
            // Load. When no reasons were given, it has no column and is not bound to the grid.
            m_reasonsTable = new System.Data.DataTable("reasons");
            var cols = new System.Data.DataColumn[] { new System.Data.DataColumn("reason", typeof(string)) };
            if (RejectionReasons == null)
                return;
            m_reasonsTable.Columns.AddRange(cols);

            RejectionReasons.ForEach((s) => { m_reasonsTable.Rows.Add(s); });
            rejectedReasonsDataGridView.DataSource = m_reasonsTable;
        }

        private void companyHyperlinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!CompanyUrl.NonEmpty())
                return;
            companyHyperlinkLabel.LinkVisited = true;

            Uri companyUri;
            if (!TryGetWebUri(CompanyUrl, out companyUri))
                return;

            // Navigate to a URL.
            Process.Start(companyUri.AbsoluteUri);
        }

        private static bool TryGetWebUri(string url, out Uri uri)
        {
            if (!Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri))
                return false;
            return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
