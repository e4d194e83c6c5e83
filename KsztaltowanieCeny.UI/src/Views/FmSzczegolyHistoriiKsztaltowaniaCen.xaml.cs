/*
 * Creates the history details window, builds its view model from the same HistoryInitialization
 * type the history list uses, and passes the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmSzczegolyHistoriiKsztaltowaniaCen.xaml
    /// </summary>
    public partial class FmSzczegolyHistoriiKsztaltowaniaCen : Window
    {
        public FmSzczegolyHistoriiKsztaltowaniaCen(HistoryInitialization history)
        {
            InitializeComponent();
            var viewModel = new FmSzczegolyHistoriiKsztaltowaniaCenViewModel(history);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
