using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO;
using System.Media;
using System.Net.Mail;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using DalnoLio;

namespace WPF3DImageCarousel
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        DispatcherTimer m_timer = new DispatcherTimer();
        static string coordinateTxtPath = ".\\location.txt";

        /// <summary>
        /// These tune the spring animation in _timer_Tick and the layout in posImage. Positions are
        /// measured in carousel slots, not pixels.
        /// </summary>
        static double SPRINESS = 0.4;
        static double DECAY = 0.5;
        static double SCALE_DOWN_FACTOR = 0.5;
        static double OFFSET_FACTOR = 135;
        static double OPACITY_DOWN_FACTOR = 0.4;
        static double MAX_SCALE = 1;
        static int FPS = 50;
        private bool flag = true;

        private string s_accountNumber;
        private string s_FolderUrl;

        private double m_xCenter;
        private double m_yCenter;

        private double m_target;
        private double m_current;
        private double m_spring;

        /// <summary>
        /// Item1 is the front and Item2 the rear of one cheque. The array index is the cheque's
        /// carousel slot.
        /// </summary>
        private Tuple<Image, Image>[] m_imagesMap;    

        public MainWindow(string accountNumber, string FolderUrl)
        {
            this.s_accountNumber = accountNumber;
            this.s_FolderUrl = FolderUrl;
            this.InitializeComponent();

            //set center
            m_xCenter = Width / 2;
            // This is read after InitializeComponent so Width and Height come from the XAML. A 600
            // x 600 window gives a centre of 300, 300.
            m_yCenter = Height / 2;

            this.MouseWheel += new MouseWheelEventHandler(Form_MouseWheel);
            this.PreviewKeyDown += new KeyEventHandler(MainWindow_KeyDown);
            this.MouseDoubleClick += new MouseButtonEventHandler(Control1_MouseDoubleClick);

            ContextMenu contextMenu = new ContextMenu();

            MenuItem exitMenu = new MenuItem();
            exitMenu.Header = "יציאה";
            exitMenu.Click += new RoutedEventHandler(OptionExit_Click);
            contextMenu.Items.Add(exitMenu);

            MenuItem printMenu = new MenuItem();
            printMenu.Header = "הדפסה";
            printMenu.Click += new RoutedEventHandler(OptionPrint_Click);
            contextMenu.Items.Add(printMenu);

            MenuItem emailMenu = new MenuItem();
            emailMenu.Header = "דוא''ל";
            emailMenu.Click += new RoutedEventHandler(OptionEmail_Click);
            contextMenu.Items.Add(emailMenu);

            this.ContextMenu = contextMenu;

            addImages();
        }

        void OptionExit_Click(object sender, EventArgs e)
        {
            this.CloseApplication();
        }
        void OptionPrint_Click(object sender, EventArgs e)
        {
            // m_current is fractional while animating and the cast truncates it, so 1.96 selects
            // slot 1. At least one loaded pair is required.
            var frontPath = m_imagesMap[(int)m_current].Item1.Source.ToString();
            var rearPath = m_imagesMap[(int)m_current].Item2.Source.ToString();

            var checkPrinter = new CheckPrinter(frontPath, rearPath);
            checkPrinter.run();
        }
        void OptionEmail_Click(object sender, EventArgs e)
        {
            MailMessage oMsg = new MailMessage();

            string from;
            if (UserPrincipal.Current.EmailAddress != null)
                from = UserPrincipal.Current.EmailAddress;
            else
                from = "someone@yourdomain.com";
            oMsg.From = new MailAddress(from);
            oMsg.Subject = "Email Message";
            oMsg.IsBodyHtml = true;
            oMsg.Body = @"<span style='font-size: 12pt; color: black;'>" + "" + "</span>";
            var frontPath = m_imagesMap[(int)m_current].Item1.Source.ToString();
            var rearPath = m_imagesMap[(int)m_current].Item2.Source.ToString();
            oMsg.Attachments.Add(new Attachment(frontPath));
            oMsg.Attachments.Add(new Attachment(rearPath));

            // Save a copy on the local File System       
            string filename = @"C://Temp/mymessage.eml";
            // The path is fixed, so each send overwrites the previous draft.
            oMsg.Save(filename);
    
            // The shell opens the .eml with whatever handler is associated with that extension.
            Process.Start(filename);
        }
        public void saveLastLocation()
        {
            // This only rewrites a file that already exists. loadLastLocation creates the file
            // first. The path is relative to the current working directory.
            if (File.Exists(coordinateTxtPath))
            {
                File.Delete(coordinateTxtPath);
                CreateLocationFile();
            }
        }

        private void CreateLocationFile()
        {
            File.Create(coordinateTxtPath).Close();
            using (System.IO.TextWriter tw = new StreamWriter(coordinateTxtPath))
            {
                tw.WriteLine(Left);
                tw.WriteLine(Top);
            }
        }

        public void loadLastLocation()
        {
            try
            {
                if (!File.Exists(coordinateTxtPath))
                {
                    CreateLocationFile();
                }
                else
                {
                    using (StreamReader Reader = new StreamReader(coordinateTxtPath))
                    {
                        string sLine = "";
                        if ((sLine = Reader.ReadLine()) != null)
                        {
                            this.Left = double.Parse(sLine);
                        }

                        if ((sLine = Reader.ReadLine()) != null)
                        {
                            this.Top = double.Parse(sLine);
                        }
                    }
                }
            }
            catch(Exception e)
            {
                MessageBox.Show("Exception occurred. File is missing or corrupt.");
            }
        }

        private void Form_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Wheel away from the user (positive delta) moves to the previous cheque, and toward
            // the user moves to the next.
            if(e.Delta > 0)
            {
                moveIndex(-1);
            }
            else if(e.Delta < 0)
            {
                moveIndex(1);
            }
        }

        private void carouselwindow_Loaded(object sender, RoutedEventArgs e)
        {
            Start();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            int index = 0;
            // flag chooses which side sits in the carousel. The other side of every pair is parked
            // at index -1 and hidden.
            foreach(var t in m_imagesMap)
            {
                if (flag)
                {
                    posImage(t.Item1, index);
                    posImage(t.Item2, -1);
                }
                else
                {
                    posImage(t.Item2, index);
                    posImage(t.Item1, -1);
                }
                index++;
            }
	
		if(m_target == m_imagesMap.Length)
            {
                m_target = 0;
            }
	
            // This is a damped spring toward m_target. From current 0, target 1 and spring 0, the
            // spring becomes 0.4 and current 0.4. On the next tick the spring is 0.6 * 0.4 + 0.2 =
            // 0.44, and current becomes 0.84.
            m_spring = (m_target - m_current) * SPRINESS + m_spring * DECAY;
            m_current += m_spring;           

        }

        private void addImages()
        {
            m_imagesMap = ImageFetcher.getImagesObjects(s_accountNumber, s_FolderUrl);
            
            int counter = 0;
            foreach (Tuple<Image,Image> t in m_imagesMap)
            {
               Image front = t.Item1;
               LayoutRoot.Children.Add(front);
               LayoutRoot.Children.Add(t.Item2);
               posImage(front, counter);
               posImage(t.Item2, -1);              
               counter++;
            }           
        }

        private void moveIndex(int value)
        {
            m_target += value;
            // The target is clamped to 0..Length-1. With an empty array the result is -1.
            m_target = Math.Max(0, m_target);
            m_target = Math.Min((m_imagesMap.Length - 1), m_target);
        }

        private void posImage(Image image, int index)
        {
            // Distance in slots from the slot being shown. It drives scale, vertical offset,
            // opacity and stacking order.
            double from_middle = index - m_current;

            double MARGIN_EDGE = 0.8;
            System.Windows.Media.ScaleTransform scale = new System.Windows.Media.ScaleTransform();
            // For example, 0 slots away gives 1 / 0.8 = 1.25, 1 away gives 0.625 and 2 away gives
            // 0. Further away the scale turns negative.
            scale.ScaleX = (MAX_SCALE - Math.Abs(from_middle) * SCALE_DOWN_FACTOR) / MARGIN_EDGE;
            scale.ScaleY = (MAX_SCALE - Math.Abs(from_middle) * SCALE_DOWN_FACTOR) / MARGIN_EDGE;
            image.RenderTransform = scale;

            // ScaleTransform scales about the top-left corner, so half the scaled width and height
            // are subtracted to centre the image. Each slot shifts the image 135 px vertically.
            double x = m_xCenter - image.Source.Width * scale.ScaleX / 2;
            double y = m_yCenter - image.Source.Height * scale.ScaleY / 2 + from_middle * OFFSET_FACTOR;

            // Opacity is 1, 0.6 and 0.2 at 0, 1 and 2 slots away.
            image.Opacity = 1 - Math.Abs(from_middle) * OPACITY_DOWN_FACTOR;

            image.SetValue(Canvas.LeftProperty, x);
            image.SetValue(Canvas.TopProperty, y);
            // Larger images draw on top. The centred image gets 125.
            image.SetValue(Canvas.ZIndexProperty, (int)Math.Abs(scale.ScaleX * 100));

            // This must come after the opacity set above, because it overrides that value to hide
            // the off-side image.
            if (index == -1)
            {
                image.Opacity = 0;
            }
        }

        public void Start()
        {
            m_timer = new DispatcherTimer();
            // 1000 / 50 = 20 ms per tick.
            m_timer.Interval = new TimeSpan(0, 0, 0, 0, 1000 / FPS);
            m_timer.Tick += new EventHandler(_timer_Tick);
            m_timer.Start();
        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window has no title bar, so dragging the canvas moves the window. DragMove needs
            // the left button held, which this handler guarantees.
            this.DragMove();
        }

        private void Control1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            flag = !flag;
        }

        private void buttonX_Click(object sender, RoutedEventArgs e)
        {
            this.CloseApplication();
        }

        private void CloseApplication()
        {
            // The location is saved first because Environment.Exit ends the process at once.
            this.saveLastLocation();
            Environment.Exit(0);
        }

        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.NumPad8 || e.Key == Key.Up)
            {
                this.moveIndex(-1); 
            }
            else if (e.Key == Key.NumPad2 || e.Key == Key.Down)
            {
                this.moveIndex(1);
            }
            else if (e.Key == Key.Escape)
            {
                this.CloseApplication();
            }
        }
    }
}
