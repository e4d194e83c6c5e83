/*
 * Creates the group dictionary window, builds its view model from the GroupManagementDictionary,
 * binds it, and passes the window's Close as CloseAction.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmZarzadzanieGrupami.xaml
    /// </summary>
    public partial class FmZarzadzanieGrupami : Window
    {
        public FmZarzadzanieGrupami(GroupManagementDictionary gmd)
        {
            InitializeComponent();
            var viewModel = new FmZarzadzanieGrupamiViewModel(gmd);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
