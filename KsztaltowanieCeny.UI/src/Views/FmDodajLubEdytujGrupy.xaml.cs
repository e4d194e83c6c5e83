/*
 * Creates the group add-or-edit window, builds its view model from the given GroupHandler, and
 * hands it the window's Close so the view model can close it.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmDodajLubEdytujGrupy.xaml
    /// </summary>
    public partial class FmDodajLubEdytujGrupy : Window
    {
        public FmDodajLubEdytujGrupy(GroupHandler gh)
        {
            InitializeComponent();
            var viewModel = new FmDodajEdytujGrupyViewModel(gh);
            DataContext = viewModel;
            viewModel.CloseAction = Close;
        }
    }
}
