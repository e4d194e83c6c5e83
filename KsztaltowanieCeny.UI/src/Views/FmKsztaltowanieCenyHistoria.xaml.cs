/*
 * Creates the history window, builds its view model from the HistoryInitialization, binds it as
 * DataContext, and passes the window's Close through CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmKsztaltowanieCenyHistoria.xaml
    /// </summary>
    public partial class FmKsztaltowanieCenyHistoria : Window
    {
        public FmKsztaltowanieCenyHistoria(HistoryInitialization his)
        {
            InitializeComponent();
            var viewModel = new FmKsztaltowanieCenyHistoriaViewModel(his);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
