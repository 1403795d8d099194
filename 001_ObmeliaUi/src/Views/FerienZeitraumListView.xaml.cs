using System.ComponentModel;
using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for FerienZeitraumListView.xaml
    /// </summary>
    public partial class FerienZeitraumListView : Window
    {
        /// <summary>
        /// Bare window; its DataContext is the FerienZeitraumListViewModel that
        /// FerienZeitraumListDialog binds.
        /// </summary>
        public FerienZeitraumListView()
        {
            InitializeComponent();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// However the window is closed, changed holidays lead to the recalculation of the sick
        /// days.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var ferienZeitraumListe = this.DataContext as FerienZeitraumListViewModel;
            if (ferienZeitraumListe != null)
                ferienZeitraumListe.KrankheitstageNeuBerechnen();
        }
    }
}
