/*
 * Creates the rotation dictionary window with a WindowManager of its own, separate from the main
 * window's, and passes the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmZarzadzanieRotacjami.xaml
    /// </summary>
    public partial class FmZarzadzanieRotacjami : Window
    {
        public FmZarzadzanieRotacjami()
        {
            InitializeComponent();
            var viewModel = new FmZarzadzanieRotacjamiViewModel(new WindowManager());
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
