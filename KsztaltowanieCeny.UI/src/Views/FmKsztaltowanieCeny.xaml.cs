/*
 * Creates the main window and gives its view model a new WindowManager, which opens every other
 * window.
 */
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmKsztaltowanieCeny.xaml
    /// </summary>
    public partial class FmKsztaltowanieCeny : Window
    {
        public FmKsztaltowanieCeny()
        {
            InitializeComponent();
            DataContext = new FmKsztaltowanieCenyViewModel(new WindowManager());
        }
    }
}
