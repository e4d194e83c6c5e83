/*
 * Creates the assign-to-branch window, builds its view model from the AssaignToBranch data, and
 * gives the view model the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmPrzypiszDoGalezi.xaml
    /// </summary>
    public partial class FmPrzypiszDoGalezi : Window
    {
        public FmPrzypiszDoGalezi(AssaignToBranch atb)
        {
            InitializeComponent();
            var viewModel = new FmPrzypiszDoGaleziViewModel(atb);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
