using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for Ma_nahmenView.xaml; the MaßnahmenübersichtListViewModel comes through
    /// MaßnahmenDialog.
    /// </summary>
    public partial class MaßnahmenView : Window
    {
        public MaßnahmenView()
        {
            InitializeComponent();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
