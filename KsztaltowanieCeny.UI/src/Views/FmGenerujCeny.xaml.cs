/*
 * Creates the price generator window, builds its view model from the given PriceGeneratorVM, and
 * lets that view model close the window through CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmGenerujCeny.xaml
    /// </summary>
    public partial class FmGenerujCeny : Window
    {
        public FmGenerujCeny(PriceGeneratorVM pgvm)
        {
            InitializeComponent();
            var viewModel = new FmGenerujCenyViewModel(pgvm);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
