/*
 * Creates the price interval add-or-edit window, builds its view model from the
 * PriceIntervalsHandler, and passes the window's Close through CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmDodajLubEdytujPrzedzialCenowy.xaml
    /// </summary>
    public partial class FmDodajLubEdytujPrzedzialCenowy : Window
    {
        public FmDodajLubEdytujPrzedzialCenowy(PriceIntervalsHandler pi)
        {
            InitializeComponent();
            var viewModel = new FmDodajEdytujPrzedzialCenowyViewModel(pi);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
