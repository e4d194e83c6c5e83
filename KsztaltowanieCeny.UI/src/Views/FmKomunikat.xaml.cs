/*
 * Shows a WPF window for a CommunicationBase by binding a new FmKomunikatViewModel as its data
 * context.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmKomunikat.xaml
    /// </summary>
    public partial class FmKomunikat : Window
    {
        public FmKomunikat(CommunicationBase cb)
        {
            InitializeComponent();
            var viewModel = new FmKomunikatViewModel(cb);
            DataContext = viewModel;
            // Hands the view model this window's Close only when its constructor left CloseAction
            // unset, so an existing action is kept.
            if (viewModel.CloseAction == null)
            { viewModel.CloseAction = Close; }
        }
    }

}
