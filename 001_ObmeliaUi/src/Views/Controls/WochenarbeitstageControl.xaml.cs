using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Obmelia.Ui.Common;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaktionslogik für WochenarbeitstageControl.xaml: die Wochenarbeitszeiträume der
    /// ausgewählten Lehrkraft, Gegenstück zu LehrerkrankheitstageControl.
    /// </summary>
    public partial class WochenarbeitstageControl : UserControl
    {
        public WochenarbeitstageControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Ein neuer Zeitraum beginnt am Tag nach dem letzten erfassten Zeitraum, sonst heute, und
        /// dauert eine Woche; die Arbeitstage kommen aus den Standardwochentagen der Einstellungen.
        /// Wiederholt wird bis zum Ende des Schuljahres (31. Juli).
        /// </summary>
        private void btnAddWochenarbeitstag_Click(object sender, RoutedEventArgs e)
        {
            WochenarbeitstagView wav = new WochenarbeitstagView();
            WochenarbeitstagViewModel wochenarbeitstag = new WochenarbeitstagViewModel();

            wochenarbeitstag.Lehrerstammdatum = (LehrerstammdatumViewModel)this.DataContext;
            wochenarbeitstag.Modus = Modus.Add;
            wochenarbeitstag.LehrerId = wochenarbeitstag.Lehrerstammdatum.Id;
            wochenarbeitstag.Schulnummer = wochenarbeitstag.Lehrerstammdatum.Schulnummer;

            DateTime datumBeginn = DateTime.Today;
            var vorhandene = wochenarbeitstag.Lehrerstammdatum.GetWochenarbeitstage();
            if (vorhandene.Count > 0)
            {
                datumBeginn = vorhandene.Select(w => w.DatumEnde).Max().AddDays(1);
            }

            wochenarbeitstag.DatumBeginn = datumBeginn;
            wochenarbeitstag.DatumEnde = datumBeginn.AddDays(6);
            wochenarbeitstag.Mo = GlobaleEinstellungen.StdMontag;
            wochenarbeitstag.Di = GlobaleEinstellungen.StdDienstag;
            wochenarbeitstag.Mi = GlobaleEinstellungen.StdMittwoch;
            wochenarbeitstag.Do = GlobaleEinstellungen.StdDonnerstag;
            wochenarbeitstag.Fr = GlobaleEinstellungen.StdFreitag;
            wochenarbeitstag.Sa = GlobaleEinstellungen.StdSamstag;
            wochenarbeitstag.EndOfYear = Schuljahresende(datumBeginn);

            wav.DataContext = wochenarbeitstag;
            wav.ShowDialog();
        }

        private void btnEditWochenarbeitstag_Click(object sender, RoutedEventArgs e)
        {
            WochenarbeitstagView wav = new WochenarbeitstagView();
            // The edit button sits in a row template, so its DataContext is the row's view model.
            WochenarbeitstagViewModel wochenarbeitstag = (WochenarbeitstagViewModel)((Button)sender).DataContext;

            wochenarbeitstag.Modus = Modus.Edit;
            wochenarbeitstag.EndOfYear = Schuljahresende(wochenarbeitstag.DatumBeginn);

            if (wochenarbeitstag.PlausiStatus != 0)
            {
                wochenarbeitstag.DetailFehlertext = wochenarbeitstag.GetFehlertext(wochenarbeitstag.LehrerId);
            }

            wav.DataContext = wochenarbeitstag;
            wav.ShowDialog();
        }

        /// <summary>
        /// Der 31. Juli des Schuljahres, in dem das Datum liegt (das Schuljahr beginnt im August).
        /// </summary>
        private static DateTime Schuljahresende(DateTime datum)
        {
            return new DateTime(datum.Month >= 8 ? datum.Year + 1 : datum.Year, 7, 31);
        }
    }
}
