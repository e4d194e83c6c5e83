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
            var z = new FmPrzypiszDoGaleziViewModel(atb);
            DataContext = z;
            z.CloseAction = Close;
        }
    }
}
