using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for StatistiktabelleListView.xaml; the StatistiktabelleListViewModel comes
    /// through StatistiktabelleListDialog.
    /// </summary>
    public partial class StatistiktabelleListView : Window
    {
        public StatistiktabelleListView()
        {
            InitializeComponent();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
