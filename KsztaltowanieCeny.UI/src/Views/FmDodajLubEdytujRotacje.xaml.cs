using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.ViewModel;
using System.Windows;

namespace KsztaltowanieCeny.UI.Views
{
    /// <summary>
    /// Interaction logic for FmDodajLubEdytujRotacje.xaml
    /// </summary>
    public partial class FmDodajLubEdytujRotacje : Window
    {
        public FmDodajLubEdytujRotacje(RotationHandler rotation)
        {
            InitializeComponent();
            var z = new FmDodajEdytujRotacjeViewModel(rotation);
            DataContext = z;
            z.CloseAction = Close;
        }
    }
}
