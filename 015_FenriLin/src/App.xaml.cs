using System.Windows;

namespace FenriLin
{
    public partial class App : Application
    {
    }
}
