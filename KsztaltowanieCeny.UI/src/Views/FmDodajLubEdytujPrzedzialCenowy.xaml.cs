using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmDodajLubEdytujPrzedzialCenowy.xaml
    /// </summary>
    public partial class FmDodajLubEdytujPrzedzialCenowy : Window
    {
        public FmDodajLubEdytujPrzedzialCenowy(PriceIntervalsHandler pi)
        {
            InitializeComponent();
            var z = new FmDodajEdytujPrzedzialCenowyViewModel(pi);
            DataContext = z;
            z.CloseAction = Close;
        }
    }
}
