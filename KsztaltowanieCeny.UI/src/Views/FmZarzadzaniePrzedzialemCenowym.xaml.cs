/*
 * Creates the price interval dictionary window, builds its view model from the
 * PriceIntervalsDictionary, binds it, and gives it the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmZarzadzaniePrzedzialemCenowym.xaml
    /// </summary>
    public partial class FmZarzadzaniePrzedzialemCenowym : Window
    {
        public FmZarzadzaniePrzedzialemCenowym(PriceIntervalsDictionary p)
        {
            InitializeComponent();
            var viewModel = new FmZarzadzaniePrzedzialemCenowymViewModel(p);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
