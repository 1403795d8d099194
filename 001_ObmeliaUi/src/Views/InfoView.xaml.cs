/*
 * Info window that creates its own InfoViewModel as data context and closes through its close
 * button.
 */
using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for InfoView.xaml
    /// </summary>
    public partial class InfoView : Window
    {
        public InfoView()
        {
            this.InitializeComponent();
            // Set after InitializeComponent, so callers need only construct and show the window.
            this.DataContext = new ViewModels.InfoViewModel();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
