using KsztaltowanieCeny.Logic;
using System.Windows;

namespace KsztaltowanieCeny.UI
{
    /// <summary>
    /// Interaction logic for App.xaml: sets the mappings, then the main window opens.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            Mappings.Configure();
        }
    }
}
