using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DalnoLio
{
    /// <summary>
    /// Prints one page with the front image above the rear image of a single cheque, shown in a
    /// non-modal preview window.
    /// </summary>
    public class CheckPrinter
    {
        private System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();

        private PrintPreviewDialog printPreview = new PrintPreviewDialog();
        private string frontImage;
        private string rearImage;
        private int page;

        public CheckPrinter(string frontPath, string rearPath)
        {
            frontImage = frontPath;
            rearImage = rearPath;

            printDoc.BeginPrint += PrintDoc_BeginPrint;
            printDoc.PrintPage += PrintDoc_PrintPage;
        }

        public void run()
        {
            printPreview.Document = printDoc;
            printPreview.Width = 1000;
            printPreview.Height = 600;
            // Show is non-modal, so run returns at once. The preview itself raises PrintPage to
            // render the page.
            printPreview.Show();
        }

        private void PrintDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            page = 0;
        }

        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Image frontImage = Image.FromFile(this.frontImage);
            var imageHeight = 250;

            // Width keeps the front's aspect ratio at a fixed height. A 1200 x 500 front gives 2.4
            // * 250 = 600.
            var imageWidth = (int)Math.Round(((double)frontImage.Width / frontImage.Height) * imageHeight);

            var frontRectangle = new Rectangle(100, 100, imageWidth, imageHeight);

            e.Graphics.DrawImage(frontImage, frontRectangle);
            frontImage.Dispose();

            Image rearImage = Image.FromFile(this.rearImage);

            // The rear reuses the front's size, so it is drawn at the front's aspect ratio. It
            // starts at 400 = 100 + 250 + a 50 gap.
            var rearRectangle = new Rectangle(100, 400, imageWidth, imageHeight);

            e.Graphics.DrawImage(rearImage, rearRectangle);
            rearImage.Dispose();
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            printPreview.Document = printDoc;
            printPreview.Show();
        }
    }
}
