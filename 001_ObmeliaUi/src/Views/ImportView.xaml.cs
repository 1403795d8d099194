using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for ImportView.xaml; the ImportViewModel comes through ImportDialog.
    /// </summary>
    public partial class ImportView : Window
    {
        public ImportView()
        {
            InitializeComponent();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
