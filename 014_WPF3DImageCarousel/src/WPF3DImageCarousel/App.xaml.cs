using System.Windows;

namespace WPF3DImageCarousel
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public void App_Startup(object sender, StartupEventArgs e)
        {
            bool isMinimized = false;
            // Any argument equal to /StartMinimized opens the window minimized. The match is exact
            // and case-sensitive, and other arguments are ignored.
            for (int i = 0; i != e.Args.Length; ++i)
            {
                if (e.Args[i] == "/StartMinimized")
                {
                    isMinimized = true;
                    MessageBox.Show("got /StartMinimized arg");
                }
            }

            MainWindow mainWin = new MainWindow("", "");
            if (isMinimized)
                mainWin.WindowState = WindowState.Minimized;

            mainWin.Show();
        }
    }
}
