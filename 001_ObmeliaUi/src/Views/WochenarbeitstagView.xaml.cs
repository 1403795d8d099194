using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for WochenarbeitstagView.xaml. Das ViewModel schließt das Fenster nicht
    /// selbst; die Knöpfe führen seine Commands aus und schließen danach. Die in diesem Fenster neu
    /// gespeicherten Zeiträume werden in NeueZeiträume der Lehrkraft gemerkt, damit sie wiederholt
    /// oder wieder gelöscht werden können.
    /// </summary>
    public partial class WochenarbeitstagView : Window
    {
        private List<int> _vorhandeneIds = new List<int>();

        public WochenarbeitstagView()
        {
            InitializeComponent();
        }

        private WochenarbeitstagViewModel ViewModel
        {
            get { return (WochenarbeitstagViewModel)this.DataContext; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Ein noch nicht gespeicherter Zeitraum kann nicht gelöscht werden.
            btnLöschen.IsEnabled = ViewModel.Modus == Modus.Edit;

            ViewModel.Lehrerstammdatum.NeueZeiträume = new List<Business.Wochenarbeitstag>();
            _vorhandeneIds = new Business.Lehrerstammdatum().GetWochenarbeitstageByLehrerstammdatum(ViewModel.Lehrerstammdatum.Id).Select(w => w.Id).ToList();
        }

        private void NeueZeiträumeMerken()
        {
            ViewModel.Lehrerstammdatum.NeueZeiträume = new Business.Lehrerstammdatum().GetWochenarbeitstageByLehrerstammdatum(ViewModel.Lehrerstammdatum.Id)
                .Where(w => !_vorhandeneIds.Contains(w.Id)).ToList();
        }

        private void btnSpeichern_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateWochenarbeitstagCommand.Execute(null);
            NeueZeiträumeMerken();
            this.Close();
        }

        private void btnSpeichernWeiter_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UpdateWochenarbeitstagAndNextCommand.Execute(null);
            NeueZeiträumeMerken();
        }

        /// <summary>
        /// Fragt das Ende der Wiederholung ab; der Kalender zeigt das Ende des Schuljahres, gewählt
        /// ist nichts, so dass Abbrechen nichts wiederholt. Ist in einem neuen Zeitraum noch nichts
        /// gespeichert, wird die angezeigte Woche wie mit "Speichern" gesichert und wiederholt.
        /// </summary>
        private void btnWiederholen_Click(object sender, RoutedEventArgs e)
        {
            var wnd = new EingabeDatumView();
            wnd.datumEndeDatePicker.DisplayDate = ViewModel.EndOfYear;
            wnd.ShowDialog();
            DateTime? datum = wnd.datumEndeDatePicker.SelectedDate;
            if (datum != null)
            {
                ViewModel.EndOfYear = (DateTime)datum;
                if (ViewModel.Modus == Modus.Add && ViewModel.Lehrerstammdatum.NeueZeiträume.Count == 0)
                {
                    ViewModel.UpdateWochenarbeitstagCommand.Execute(null);
                    NeueZeiträumeMerken();
                }
                ViewModel.WochenarbeitstageWiederholenCommand.Execute(null);
                this.Close();
            }
        }

        private void btnMassenLöschen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.MassenLöschenCommand.Execute(null);
            ViewModel.Lehrerstammdatum.NeueZeiträume = new List<Business.Wochenarbeitstag>();
            this.Close();
        }

        private void btnLöschen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeleteWochenarbeitstagCommand.Execute(null);
            this.Close();
        }

        private void btnAbbrechen_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelWochenarbeitstagCommand.Execute(null);
            this.Close();
        }
    }
}
