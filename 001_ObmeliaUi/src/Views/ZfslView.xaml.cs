using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for ZfslView.xaml. Der Aufrufer setzt LehrerId am gemeinsamen
    /// ZfslViewModel und liest danach Zfsl; beim Laden wird das gespeicherte Seminar vorgewählt.
    /// </summary>
    public partial class ZfslView : Window
    {
        public ZfslView()
        {
            InitializeComponent();
            this.DataContext = ZfslViewModel.Instance();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ZfslViewModel.Instance().VorauswahlCommand.Execute(null);
        }

        /// <summary>
        /// Ohne Auswahl bleibt das Fenster offen.
        /// </summary>
        private void btnAuswählen_Click(object sender, RoutedEventArgs e)
        {
            if (ZfslViewModel.Instance().SelectedStudienSeminar != null)
            {
                ZfslViewModel.Instance().SelectCommand.Execute(null);
                this.Close();
            }
        }

        private void btnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
