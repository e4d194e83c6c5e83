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
            var z = new FmKsztaltowanieCenyHistoriaViewModel(his);
            DataContext = z;
            z.CloseAction = Close;
        }
    }
}
