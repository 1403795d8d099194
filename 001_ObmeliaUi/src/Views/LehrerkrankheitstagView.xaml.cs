using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for LehrerkrankheitstagView.xaml. Das ViewModel schließt das Fenster nicht
    /// selbst; die Knöpfe führen seine Commands aus und schließen danach.
    /// </summary>
    public partial class LehrerkrankheitstagView : Window
    {
        public LehrerkrankheitstagView()
        {
            InitializeComponent();
        }

        private LehrerkrankheitstagViewModel ViewModel
        {
            get { return (LehrerkrankheitstagViewModel)this.DataContext; }
        }

        /// <summary>
        /// Eine neue Krankmeldung kann noch nicht gelöscht werden.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            btnLöschen.IsEnabled = ViewModel.Modus == Modus.Edit;
        }

        private void btnSpeichern_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateLehrerkrankheitstagCommand.Execute(null);
            this.Close();
        }

        private void btnLöschen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeleteLehrerkrankheitstagCommand.Execute(null);
            this.Close();
        }

        private void btnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelLehrerkrankheitstagCommand.Execute(null);
            this.Close();
        }
    }
}
