/*
 * Main data-entry window. Its DataContext and the actions of several buttons use
 * LehrerstammdatumListViewModel.Instance(). At construction it scales its content and sizes itself
 * from GlobaleEinstellungen. Other buttons open modal windows for the error list, the info and the
 * Gesundmeldung date, and each one blocks until it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for EingabeView.xaml
    /// </summary>
    public partial class EingabeView : Window
    {
        public EingabeView()
        {
            this.InitializeComponent();

            // EingabeDialog.BindViewModel replaces this DataContext if it is called after
            // construction.
            this.DataContext = ViewModels.LehrerstammdatumListViewModel.Instance();

            // The content is scaled through the Skalierung transform, and the window size comes
            // separately from the two getters, which are given 900 and 1000.
            this.Skalierung.ScaleX = Ui.Common.GlobaleEinstellungen.ScaleFactor;
            this.Skalierung.ScaleY = Ui.Common.GlobaleEinstellungen.ScaleFactor;

            this.Height = Ui.Common.GlobaleEinstellungen.GetWindowHeigth(900);
            this.Width = Ui.Common.GlobaleEinstellungen.GetWindowWidth(1000);
        }

        private void btnCloseWindow(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnAlleDatensätzePrüfen(object sender, RoutedEventArgs e)
        {
            // The check runs to completion before the modal error list opens.
            ViewModels.LehrerstammdatumListViewModel.Instance().AlleDatensätzePrüfen();
            var wnd = new FehlerlisteView();
            wnd.ShowDialog();
        }

        private void btnHilfeInhalt(object sender, RoutedEventArgs e)
        {
            Ui.Common.Hilfe.Anzeigen("daten_auf_personenebene_erfall");
        }

        private void btnHilfeInfo(object sender, RoutedEventArgs e)
        {
            var wnd = new InfoView();
            wnd.ShowDialog();
        }
        private void Gesundmeldung_Click(object sender, RoutedEventArgs e)
        {
            var wnd = new EingabeDatumGesundmeldungView();
            wnd.ShowDialog();
            // The picker is read after the dialog has closed. It is null when the dialog was
            // cancelled or closed without OK, so only a confirmed date is printed.
            DateTime? datum = wnd.datumPicker.SelectedDate;
            if(datum != null)
                ViewModels.LehrerstammdatumListViewModel.Instance().PrintGesundmeldungAb((DateTime)datum);
        }
    }
}
