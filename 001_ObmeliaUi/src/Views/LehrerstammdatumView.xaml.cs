using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for LehrerstammdatumView.xaml: Anlegen (Modus.Create) und Bearbeiten
    /// (Modus.Edit) einer Lehrkraft. Die Knöpfe führen die Commands des ViewModels aus und
    /// schließen danach das Fenster.
    /// </summary>
    public partial class LehrerstammdatumView : Window
    {
        public LehrerstammdatumView()
        {
            InitializeComponent();
        }

        private LehrerstammdatumViewModel ViewModel
        {
            get { return (LehrerstammdatumViewModel)this.DataContext; }
        }

        private void btnSpeichern_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateCommand.Execute(null);
            this.Close();
        }

        private void btnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelCommand.Execute(null);
            this.Close();
        }
    }
}
