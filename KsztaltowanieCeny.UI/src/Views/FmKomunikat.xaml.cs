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
            var z = new FmKomunikatViewModel(cb);
            DataContext = z;
            // Keep any close action the view model already has; otherwise its close action closes
            // this window.
            if (z.CloseAction == null)
            { z.CloseAction = Close; }
        }
    }

}
