using System.Windows;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : Window
    {
        /// <summary>
        /// Zeigt die gemeinsame Instanz, die auch die Meldungen der anderen Bildschirme
        /// aktualisieren.
        /// </summary>
        public StartView()
        {
            this.InitializeComponent();

            this.DataContext = ViewModels.StartViewModel.Instance();
        }

        private void btnBeenden(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnHilfeInfo(object sender, RoutedEventArgs e)
        {
            var wnd = new InfoView();
            wnd.ShowDialog();
        }
    }
}
