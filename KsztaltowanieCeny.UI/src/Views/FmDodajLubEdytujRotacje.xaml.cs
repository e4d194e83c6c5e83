/*
 * Creates the rotation add-or-edit window, builds its view model from the RotationHandler, binds
 * it, and gives the view model the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmDodajLubEdytujRotacje.xaml
    /// </summary>
    public partial class FmDodajLubEdytujRotacje : Window
    {
        public FmDodajLubEdytujRotacje(RotationHandler rotation)
        {
            InitializeComponent();
            var viewModel = new FmDodajEdytujRotacjeViewModel(rotation);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
