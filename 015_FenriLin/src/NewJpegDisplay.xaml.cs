using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Diagnostics;
using NLog;
using System.Windows.Forms;


namespace FenriLin
{
    public partial class NewJpegDisplayWindow : Window, IDisposable
    {
        private static int PAIRS_NUM = 3;
        /// <summary>
        /// Slot 0 holds the previous check, slot 1 the selected one and slot 2 the next; updateGUI
        /// draws them at offsets -1, 0 and 1. An end slot is null when there is no check on that
        /// side.
        /// </summary>
        private ImagePair[] m_display = new ImagePair[PAIRS_NUM];
        private Tuple<string, string, string, decimal, int>[] m_depositData;
        public static Logger m_logger;
        private double m_xCenter;
        private double m_yCenter;
        private int m_currentDisplayedIndex;
        private double m_depositTopNum;
        private double m_depositLeftNum;
        private double m_depositFormWidth;
        private double m_depositFormHeight;
        private System.Windows.Input.KeyEventHandler m_keyEventHandler;

        public NewJpegDisplayWindow(double depositTopNum, double depositLeftNum, double depositFormHeight, double depositFormWidth, NLog.Logger logger, int index, DataGridView gridView)
        {
            // ImagePair logs through this static field, so a window must be constructed before any
            // ImagePair.
            m_logger = logger;
            m_logger.Debug("NewJpegDisplay.xaml.cs : JpegDisplayWindow() calling...");

            InitializeComponent();

            // Width and Height come from the XAML, so the centre is 500, 300.
            m_xCenter = Width / 2;
            m_yCenter = Height / 2;
            m_depositTopNum = depositTopNum;
            m_depositLeftNum = depositLeftNum;
            m_depositFormWidth = depositFormWidth;
            m_depositFormHeight = depositFormHeight;
            MouseWheel += Form_MouseWheel;
            // The handler is kept in a field so Dispose can remove the same delegate.
            m_keyEventHandler = new System.Windows.Input.KeyEventHandler(MainWindow_KeyDown);
            PreviewKeyDown += m_keyEventHandler;

            // Order matters here. The data array must exist before the index lookup, and the index
            // must be set before addImagesToGui loads pairs onto LayoutRoot, which
            // InitializeComponent creates.
            initDataArray(gridView);
            m_currentDisplayedIndex = getDepositIndexInArray(index);
            addImagesToGui();

            m_logger.Debug("NewJpegDisplay.xaml.cs : JpegDisplayWindow() called successfully.");
        }

        //get deposit index in card array from index in grid
        private int getDepositIndexInArray(int tableIndex)
        {
            for (int i = 0; i < m_depositData.Length; i++)
            {
                if (m_depositData[i].Item5 == tableIndex)
                    return i;
            }
            // -1 means no entry was built from that grid row, as for a row without images.
            return -1;
        }

        private void Form_MouseWheel(object sender, MouseWheelEventArgs e)
        {

            // A positive Delta goes to the previous check, and a Delta of zero does nothing.
            if (e.Delta > 0)
            {
                moveIndex(-1);
            }
            else if (e.Delta < 0)
            {
                moveIndex(+1);
            }

        }

        private void carouselwindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                setLocation(m_depositTopNum, m_depositLeftNum, m_depositFormHeight, m_depositFormWidth);
            }
            catch (Exception ex)
            {
                handleException(ex);
            }
        }

        //Init m_depositData from grid of valid checks, contains only deposit indexes that have images
        public void initDataArray(DataGridView ValidChecksGridView)
        {
            try
            {
                m_logger.Debug("NewJpegDisplay.xaml.cs : initDataArray() calling...");
                // Counting first sizes m_depositData exactly. Only rows whose hasImage cell holds
                // the int 1 are kept, so array positions differ from grid row numbers.
                int count = ValidChecksGridView.Rows.Cast<DataGridViewRow>().Where(row => (int)row.Cells["hasImage"].Value == 1).Count();
                m_depositData = new Tuple<string, string, string, decimal, int>[count];
                int depositIndex = 0;
                for (int i = 0; i < ValidChecksGridView.Rows.Count; i++)
                {
                    if ((int)ValidChecksGridView.Rows[i].Cells["hasImage"].Value == 1)
                    {
                        string frontImg = (string)ValidChecksGridView.Rows[i].Cells[GalleryConstants.FRONTIMAGE_INDEX].Value;
                        string rearImg = (string)ValidChecksGridView.Rows[i].Cells[GalleryConstants.REARIMAGE_INDEX].Value;
                        string checkDate = (string)ValidChecksGridView.Rows[i].Cells[GalleryConstants.CHECKDATE_INDEX].Value;
                        decimal checkSum = (decimal)ValidChecksGridView.Rows[i].Cells[GalleryConstants.CHECKSUM_INDEX].Value;
                        // Items are the front path, rear path, date, sum and grid row index;
                        // getDepositIndexInArray maps back from that row index.
                        m_depositData[depositIndex] = new Tuple<string, string, string, decimal, int>(frontImg, rearImg, checkDate, checkSum, i);
                        depositIndex++;
                    }
                }
                m_logger.Debug("NewJpegDisplay.xaml.cs : initializeImageTuples() called successfully.");
            }
            catch (Exception ex)
            {
                handleException(ex);
            }
        }

        private void addImagesToGui()
        {
            Tuple<string, string, string, decimal, int> selectedLine = m_depositData[m_currentDisplayedIndex];
            Tuple<string, string, string, decimal, int> lineBeyond = null;
            Tuple<string, string, string, decimal, int> lineBack = null;

            if (m_currentDisplayedIndex < (m_depositData.Length - 1))
            {
                lineBeyond = m_depositData[m_currentDisplayedIndex + 1];
            }
            if (m_currentDisplayedIndex > 0)
            {
                lineBack = m_depositData[m_currentDisplayedIndex - 1];
            }

            // At index 0, slot 0 stays null, and at the last index slot 2 stays null. With a
            // single check both sides stay empty.
            m_display[1] = new ImagePair(selectedLine.Item1, selectedLine.Item2, LayoutRoot);

            if (m_currentDisplayedIndex == 0)
            {
                m_display[0] = null;
                if (lineBeyond != null)
                    m_display[2] = new ImagePair(lineBeyond.Item1, lineBeyond.Item2, LayoutRoot);
            }
            else if (m_currentDisplayedIndex == (m_depositData.Length - 1))
            {
                m_display[2] = null;
                if (lineBack != null)
                    m_display[0] = new ImagePair(lineBack.Item1, lineBack.Item2, LayoutRoot);
            }
            else if ((lineBack != null) && (lineBeyond != null))
            {
                m_display[0] = new ImagePair(lineBack.Item1, lineBack.Item2, LayoutRoot);
                m_display[2] = new ImagePair(lineBeyond.Item1, lineBeyond.Item2, LayoutRoot);
            }
            updateGUI();
        }

        private void updateGUI()
        {
            if (m_display[0] != null)
            {
                displayImagePair(m_display[0], -1);
            }
            if (m_display[1] != null)
            {
                displayImagePair(m_display[1], 0);
            }
            if (m_display[2] != null)
            {
                displayImagePair(m_display[2], 1);
            }
        }

        private void displayImagePair(ImagePair pair, int index)
        {
            posImage(pair.m_frontImage, index, false);
            posImage(pair.m_rearImage, index, true);
        }

        private bool atFirstLine()
        {
            return m_currentDisplayedIndex == 0;
        }

        private bool atLastLine()
        {
            return m_currentDisplayedIndex == (m_depositData.Length - 1);
        }

        private bool movingToLastLine()
        {
            return m_currentDisplayedIndex == (m_depositData.Length - 2);
        }

        private bool movingToFirstLine()
        {
            return m_currentDisplayedIndex == 1;
        }

        /// <summary>
        /// Must run before moveIndex changes m_currentDisplayedIndex, because the at/moving checks
        /// read the old index. The slots shift one place toward next, and the old next pair is
        /// disposed unless the old index was the last, where slot 2 is already null. From index 1
        /// there is no index -1 to load, so slot 0 becomes null.
        /// </summary>
        private void moveUp()
        {
            if (m_currentDisplayedIndex > 0)
            {
                if (movingToFirstLine())
                {
                    if (!atLastLine())
                        m_display[2].disposeImagePair(LayoutRoot);
                    m_display[2] = m_display[1];
                    m_display[1] = m_display[0];
                    m_display[0] = null;
                    return;
                }
                Tuple<string, string, string, decimal, int> lineBack = m_depositData[m_currentDisplayedIndex - 2];
                if (!atLastLine())
                    m_display[2].disposeImagePair(LayoutRoot);
                m_display[2] = m_display[1];
                m_display[1] = m_display[0];
                m_display[0] = new ImagePair(lineBack.Item1, lineBack.Item2, LayoutRoot);
            }
        }

        /// <summary>
        /// Mirror of moveUp, also run on the old index. The slots shift toward previous, and the
        /// old previous pair is disposed unless starting from index 0, where slot 0 is null. Moving
        /// to the second to last index loads nothing, so slot 2 becomes null.
        /// </summary>
        private void moveDown()
        {
            if (m_currentDisplayedIndex < (m_depositData.Length - 1))
            {
                if (movingToLastLine())
                {
                    if (!atFirstLine())
                        m_display[0].disposeImagePair(LayoutRoot);
                    m_display[0] = m_display[1];
                    m_display[1] = m_display[2];
                    m_display[2] = null;
                    return;
                }
                Tuple<string, string, string, decimal, int> lineBeyond = m_depositData[m_currentDisplayedIndex + 2];
                if (!atFirstLine())
                    m_display[0].disposeImagePair(LayoutRoot);
                m_display[0] = m_display[1];
                m_display[1] = m_display[2];
                m_display[2] = new ImagePair(lineBeyond.Item1, lineBeyond.Item2, LayoutRoot);
            }
        }

        private void moveIndex(int value)
        {
            if (value == -1)
            {
                moveUp();
            }
            else
            {
                moveDown();
            }
            // At either end moveUp or moveDown did nothing, so the clamp pulls the index back; at
            // 0 a step of -1 gives -1, which is clamped to 0.
            m_currentDisplayedIndex += value;
            if (m_currentDisplayedIndex < 0)
            {
                m_currentDisplayedIndex = 0;
            }
            else if (m_currentDisplayedIndex > (m_depositData.Length - 1))
            {
                m_currentDisplayedIndex = m_depositData.Length - 1;
            }
            UpdateCheckSumLabel(Convert.ToDouble(m_depositData[m_currentDisplayedIndex].Item4));
            UpdateCheckDateLabel(m_depositData[m_currentDisplayedIndex].Item3);
            updateGUI();
        }

        public void moveIndexToSelectedImage(int rowIndex)
        {
            reloadAtRow(rowIndex);
        }

        private void reloadAtRow(int rowIndex)
        {
            int newIndex = getDepositIndexInArray(rowIndex);
            if (newIndex == -1)
                return;
            for (int i = 0; i < m_display.Length; i++)
            {
                if (m_display[i] != null)
                    m_display[i].disposeImagePair(LayoutRoot);
                m_display[i] = null;
            }
            m_currentDisplayedIndex = newIndex;
            addImagesToGui();
            UpdateCheckSumLabel(Convert.ToDouble(m_depositData[m_currentDisplayedIndex].Item4));
            UpdateCheckDateLabel(m_depositData[m_currentDisplayedIndex].Item3);
        }

        private void posImage(Image image, int index, bool leftSide)
        {
            var offsetPosition = index;

            double scaleRate = 1.5;
            var scaleTransform = new ScaleTransform();

            // Scale is (MAX_SCALE - |offset| * SCALE_DOWN_FACTOR) / 1.5, which is 1.0 / 1.5 ≈ 0.67
            // for the selected check and 0.5 / 1.5 ≈ 0.33 for its neighbours.
            scaleTransform.ScaleX = (GalleryConstants.MAX_SCALE - Math.Abs(offsetPosition) * GalleryConstants.SCALE_DOWN_FACTOR) / scaleRate;
            scaleTransform.ScaleY = (GalleryConstants.MAX_SCALE - Math.Abs(offsetPosition) * GalleryConstants.SCALE_DOWN_FACTOR) / scaleRate;
            image.RenderTransform = scaleTransform;

            // The render transform scales from the image's top-left corner, so the rear image's
            // scaled width ends at the centre line. The front image is placed 5 px to the right of
            // it.
            var myLeft = m_xCenter - image.Source.Width * scaleTransform.ScaleX;
            // Each neighbour is moved 135 px up or down from the centre and drawn at opacity 0.6.
            var myTop = m_yCenter - image.Source.Height * scaleTransform.ScaleY / 2 + offsetPosition * GalleryConstants.OFFSET_FACTOR;
            image.Opacity = 1 - Math.Abs(offsetPosition) * GalleryConstants.OPACITY_DOWN_FACTOR;

            if (!leftSide)
            {
                myLeft += image.Source.Width * scaleTransform.ScaleX + 5;
            }

            // The z order set below is the scale times 100, so 66 against 33, and the selected
            // check is drawn over its neighbours.
            image.SetValue(Canvas.LeftProperty, myLeft);
            image.SetValue(Canvas.TopProperty, myTop);

            // Set the z order
            image.SetValue(System.Windows.Controls.Panel.ZIndexProperty, (int)Math.Abs(scaleTransform.ScaleX * 100));

        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window has no title bar, so dragging the canvas moves it.
            DragMove();
        }

        private void MainWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.NumPad8 || e.Key == System.Windows.Input.Key.Up)
            {
                moveIndex(-1);
            }
            else if (e.Key == System.Windows.Input.Key.NumPad2 || e.Key == System.Windows.Input.Key.Down)
            {
                moveIndex(+1);
            }
            else if (e.Key == System.Windows.Input.Key.Escape)
            {
                Close();
            }

        }

        /// <summary>
        /// Set once when the label loads; after that moveIndex updates it.
        /// </summary>
        private void LabelCheckDate_Loaded(object sender, RoutedEventArgs e)
        {
            Tuple<string, string, string, decimal, int> lineBeyond = m_depositData[m_currentDisplayedIndex];
            UpdateCheckDateLabel(lineBeyond.Item3);
        }

        private void LabelCheckSum_Loaded(object sender, RoutedEventArgs e)
        {
            Tuple<string, string, string, decimal, int> lineBeyond = m_depositData[m_currentDisplayedIndex];
            UpdateCheckSumLabel(Convert.ToDouble(lineBeyond.Item4));
        }

        private void UpdateCheckSumLabel(double sum)
        {
            labelCheckSum.Content = "סכום: " + getFormattedNumber(sum.ToString());
        }

        private void UpdateCheckDateLabel(string date)
        {
            labelCheckDate.Content = "תאריך: " + date;
        }

        private void carouselwindow_Deactivated(object sender, EventArgs e)
        {
        }

        public void moveIndexToImage(int index)
        {
            reloadAtRow(index);
        }

        public string getFormattedNumber(string myNumber)
        {
            // The number is split at "." so only the integer part gets group separators and the
            // fraction is kept as given. "1234.5" gives "1,234.5" and "1234" gives "1,234.00".
            if (myNumber.IndexOf(".") == -1)
            {
                string myResult = Convert.ToInt32(myNumber).ToString("#,##0") + ".00";
                return myResult;
            }
            else
            {
                string myIntegerPart = myNumber.Substring(0, myNumber.IndexOf("."));
                string myDecimalPart = myNumber.Substring(myNumber.IndexOf("."));
                string myResult = Convert.ToInt32(myIntegerPart).ToString("#,##0") + myDecimalPart;
                return myResult;
            }
        }

        public void setLocation(double topLocation, double leftLocation, double height, double width)
        {
            // Centres this window over the deposit form. A form 800 high at top 100 gives (800 -
            // 600) / 2 = 100, so Top is 200.
            double heightDifference = (height - Height) / 2;
            double widthDifference = (width - Width) / 2;
            Top = topLocation + heightDifference;
            Left = leftLocation + widthDifference;
        }

        private void buttonX_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Unhooks the handlers and releases every loaded pair, which removes its images from the
        /// canvas and closes its files.
        /// </summary>
        public void Dispose()
        {
            Loaded -= carouselwindow_Loaded;
            Deactivated -= carouselwindow_Deactivated;
            MouseWheel -= Form_MouseWheel;
            PreviewKeyDown -= m_keyEventHandler;
            m_keyEventHandler = null;
            LayoutRoot.PreviewMouseLeftButtonDown -= LayoutRoot_MouseLeftButtonDown;

            for (int i = 0; i < m_display.Length; i++)
            {
                ImagePair pair = m_display[i];
                if (pair != null)
                {
                    pair.disposeImagePair(LayoutRoot);
                }
            }
        }

        /// <summary>
        /// Any failure is logged, shown in a message box and closes the window.
        /// </summary>
        private void handleException(Exception e)
        {
            m_logger.Debug("NewJpegDisplay.xaml.cs : Exception has occurred. e: " + e.ToString());
            System.Windows.MessageBox.Show("NewJpegDisplay.xaml.cs : Exception has occurred. e: " + e.ToString());
            Close();
        }

        private void disposeImage(BitmapImage bitmap)
        {
            bitmap.StreamSource.Close();
            bitmap.StreamSource.Dispose();
            bitmap = null;
        }
    }   

    /// <summary>
    /// Front and rear image of one check; both are added to the canvas when the pair is
    /// constructed.
    /// </summary>
    class ImagePair
    {
        public string m_frontImagePath { get; set; }
        public string m_rearImagePath { get; set; }
        public Image m_frontImage { get; set; }
        public Image m_rearImage { get; set; }

        public ImagePair(string frontImagePath, string rearImagePath, Canvas canvas)
        {
            m_frontImagePath = frontImagePath;
            m_rearImagePath = rearImagePath;
            m_frontImage = null;
            m_rearImage = null;
            initImageObjects(canvas);
        }

        /// <summary>
        /// Shares the Image objects rather than copying them, so disposing either pair clears
        /// images both refer to.
        /// </summary>
        public ImagePair(ImagePair pair)
        {
            m_frontImagePath = pair.m_frontImagePath;
            m_rearImagePath = pair.m_rearImagePath;
            m_frontImage = pair.m_frontImage;
            m_rearImage = pair.m_rearImage;
        }

        public void initImageObjects(Canvas canvas)
        {
            m_frontImage = new Image();
            m_rearImage = new Image();
            FileInfo frontSource = new FileInfo(m_frontImagePath);
            FileInfo rearSource = new FileInfo(m_rearImagePath);
            m_frontImage.Source = BitmapFromUri(frontSource);
            m_rearImage.Source = BitmapFromUri(rearSource);
            canvas.Children.Add(m_frontImage);
            canvas.Children.Add(m_rearImage);
        }

        public ImageSource BitmapFromUri(FileInfo source)
        {
            NewJpegDisplayWindow.m_logger.Debug("JpegDisplay.xaml.cs : BitmapFromUri() calling... \n source : " + source.ToString());

            var image = new BitmapImage();
            // The stream stays open because the bitmap is not cached on load. It is closed in
            // disposeImagePair, so the file stays open while the pair is held.
            FileStream fs = File.OpenRead(source.FullName);
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.None;
            image.StreamSource = fs;
            image.EndInit();
            image.Freeze();
            NewJpegDisplayWindow.m_logger.Debug("JpegDisplay.xaml.cs : BitmapFromUri() called successfully.");
            return image;
        }

        /// <summary>
        /// The images are taken off the canvas before their file streams are closed.
        /// </summary>
        public void disposeImagePair(Canvas canvas)
        {
            canvas.Children.Remove(m_frontImage);
            canvas.Children.Remove(m_rearImage);
            disposeImage((BitmapImage)m_frontImage.Source);
            disposeImage((BitmapImage)m_rearImage.Source);
            m_frontImage = null;
            m_rearImage = null;
        }

        private void disposeImage(BitmapImage bitmap)
        {
            bitmap.StreamSource.Close();
            bitmap.StreamSource.Dispose();
            bitmap = null;
        }
    }

    class GalleryConstants
    {
        public GalleryConstants()
        {
        }
        public static double SPRINESS = 0.4;
        public static double DECAY = 0.5;
        public static double SCALE_DOWN_FACTOR = 0.5;
        public static double OFFSET_FACTOR = 135;
        public static double OPACITY_DOWN_FACTOR = 0.4;
        public static double MAX_SCALE = 1.0;
        public static int FPS = 50;
        /// <summary>
        /// Column positions in the grid that initDataArray reads.
        /// </summary>
        public static int FRONTIMAGE_INDEX = 11;
        public static int REARIMAGE_INDEX = 12;
        public static int CHECKDATE_INDEX = 3;
        public static int CHECKSUM_INDEX = 2;
    }
}
