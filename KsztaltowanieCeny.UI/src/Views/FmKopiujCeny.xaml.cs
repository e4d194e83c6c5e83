/*
 * Creates the copy window and passes the window's Close straight into the view model's
 * constructor, not through a CloseAction property.
 */
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmKopiujCeny.xaml
    /// </summary>
    public partial class FmKopiujCeny : Window
    {
        public FmKopiujCeny(CopyPriceVM treeNode)
        {
            InitializeComponent();
            DataContext = new FmKopiujCenyViewModel(treeNode, Close);
        }
    }
}
