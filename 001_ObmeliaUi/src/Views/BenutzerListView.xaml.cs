using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for BenutzerListView.xaml
    /// </summary>
    public partial class BenutzerListView : Window
    {
        /// <summary>
        /// Bare window; its DataContext is the BenutzerListViewModel that BenutzerListDialog binds.
        /// </summary>
        public BenutzerListView()
        {
            InitializeComponent();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
