using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Security;
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Business.Common;
using Obmelia.Business.Kalender;
using Obmelia.Ui.Common;
using Obmelia.Ui.ViewModels;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Benutzer und Kennwörter, Ferien, Einstellungen und Historie: die Business-Aufrufe, die die
    /// Viewmodels dieser Fenster machen, und deren Teile, die ohne WPF laufen.
    /// </summary>
    [Collection("Datenbank")]
    public class VerwaltungUiTests
    {
        private const int Schulnummer = 188888;

        private static SecureString Kennwort(string kennwort)
        {
            return new NetworkCredential("", kennwort).SecurePassword;
        }

        /// <summary>
        /// Kopie der Vorlage; angemeldet ist OBMELIA-Admin, damit die Historie den Benutzer trägt.
        /// </summary>
        private static TestDatenbank Datenbank()
        {
            var db = new TestDatenbank();
            Obmelia.Data.Historie.Benutzer = new BenutzerManager().GetBenutzerKennung("OBMELIA-Admin").Id;
            Bewegungsdatenkataloge.Reset();
            GlobaleEinstellungen.DatenbankPfad = db.Ordner;
            return db;
        }

        /// <summary>
        /// Lehrkraft mit Unterricht von Montag bis Freitag im ganzen Jahr des Montags.
        /// </summary>
        private static int Lehrkraft(string kuerzel, DateTime montag)
        {
            int id = new LehrerstammdatumManager().AddLehrerstammdatum(Schulnummer, "Lehrkraft " + kuerzel, kuerzel,
                new DateTime(1980, 1, 1), 3, 2, "", 0, false, false, false, 0, 0, "");
            new Lehrerstammdatum().AddWochenarbeitstag(Schulnummer, id, new DateTime(montag.Year, 1, 1),
                new DateTime(montag.Year, 12, 31), true, true, true, true, true, false, 0);
            return id;
        }

        /// <summary>
        /// Ein Montag im Februar des Vorjahres; dort liegen in der Vorlage keine Ferien.
        /// </summary>
        private static DateTime Montag()
        {
            var tag = new DateTime(DateTime.Today.Year - 1, 2, 8);
            while (tag.DayOfWeek != DayOfWeek.Monday)
            {
                tag = tag.AddDays(1);
            }
            return tag;
        }

        /// <summary>
        /// BenutzerViewModel.UpdateBenutzer (Add) speichert den mit der Kennung gesalzenen Hash, mit
        /// dem die Anmeldung die Eingabe vergleicht; ResetPassword ersetzt ihn über UpdateBenutzer
        /// (Edit), das den Benutzer zum Ändern verpflichtet.
        /// </summary>
        [Fact]
        public void NeuerBenutzerMeldetSichAnUndZurückgesetztesKennwortErsetztDenHash()
        {
            using (Datenbank())
            {
                var manager = new BenutzerManager();
                manager.AddBenutzer("emuster", "Muster", "Erika", DateTime.MinValue,
                    Sicherheit.GetHash(Kennwort("Alt#Kennwort1"), "emuster"), 3, false, true);
                Benutzer b = manager.GetBenutzerKennung("emuster");
                Assert.Equal(b.Kennwort, Sicherheit.GetHash(Kennwort("Alt#Kennwort1"), b.Benutzerkennung));

                string neu = Sicherheit.GetHash(Kennwort("Neu#Kennwort2"), b.Benutzerkennung);
                manager.UpdateBenutzer(new Benutzer(b.Id, b.Benutzerkennung, b.Nachname, b.Vorname, b.LetztesLogin, neu,
                    b.AnzahlAnmeldungen, true, b.BenutzerAktiv));

                Benutzer gespeichert = manager.GetBenutzerKennung("emuster");
                Assert.Equal(gespeichert.Kennwort, Sicherheit.GetHash(Kennwort("Neu#Kennwort2"), "emuster"));
                Assert.NotEqual(gespeichert.Kennwort, Sicherheit.GetHash(Kennwort("Alt#Kennwort1"), "emuster"));
                Assert.True(gespeichert.MussAendernPWD);
            }
        }

        /// <summary>
        /// Ein Feiertag, wie ihn FerienZeitraumViewModel im Modus New speichert, zählt erst, wenn die
        /// Liste mit Änderungen geschlossen wird, auch für eine Lehrkraft ohne Krankmeldung; ohne
        /// Änderungen bleibt alles, wie es ist.
        /// </summary>
        [Fact]
        public void FeiertagÄndertDieKrankheitstageBeimSchließenDerListe()
        {
            using (Datenbank())
            {
                var montag = Montag();
                int lehrerId = Lehrkraft("FER", montag);
                int gesundId = Lehrkraft("GES", montag);
                new Lehrerstammdatum().AddLehrterkrankheitstag(Schulnummer, lehrerId, 5, montag, montag.AddDays(4), 1, -1, -1, 0, 0, 1);
                Func<int> arbeitstage = () => new Lehrerstammdatum().GetLehrerkrankheitstageByLehrerstammdatum(lehrerId).Single().PlausiRelevanteKrankheitstage;

                var liste = new FerienZeitraumListViewModel(0);
                liste.KrankheitstageNeuBerechnen();
                Assert.Equal(-1, arbeitstage());

                liste.IsDirty = true;
                liste.KrankheitstageNeuBerechnen();
                Assert.Equal(5, arbeitstage());
                Assert.Equal(5, Krankheitstage.GetNettoArbeitstage(gesundId, montag, montag.AddDays(4)));

                new FerienZeitraumManager().AddFerienZeitraum(Schulnummer, montag.AddDays(2), montag.AddDays(2), 2, 0, "Feiertag");
                liste.IsDirty = true;
                liste.KrankheitstageNeuBerechnen();
                Assert.Equal(4, arbeitstage());
                Assert.Equal(4, Krankheitstage.GetNettoArbeitstage(gesundId, montag, montag.AddDays(4)));
                Assert.False(liste.IsDirty);
                Assert.Contains(liste.GetFerienZeiträume(), f => f.Beginn == montag.AddDays(2) && f.Beschreibung == "Feiertag");
            }
        }

        /// <summary>
        /// Was EinstellungViewModel.UpdateEinstellung speichert, liest ein neues EinstellungViewModel
        /// zurück.
        /// </summary>
        [Fact]
        public void GespeicherteEinstellungenWerdenZurückgelesen()
        {
            using (Datenbank())
            {
                var alt = new EinstellungViewModel();
                EinstellungManager.Instance().UpdateEinstellung(new Einstellung(alt.Id, alt.Kennwort, alt.AnzahlAnmeldungen,
                    alt.ErhebungszeitraumBegin, alt.ErhebungszeitraumEnde, new DateTime(2025, 12, 1), alt.Debug, 177777, 1.5,
                    true, true, false, true, false, true, true, 21, alt.DBVersion, alt.Schulauflösung, alt.Probeerhebung,
                    alt.StatistikNichtAktualisieren));

                var neu = new EinstellungViewModel();
                Assert.Equal(new DateTime(2025, 12, 1), neu.ErhebungsStichtag);
                Assert.Equal(177777, neu.SchulNummer);
                Assert.True(neu.AutomatischeSicherung);
                Assert.Equal(new[] { true, false, true, false, true, true },
                    new[] { neu.StdMontag, neu.StdDienstag, neu.StdMittwoch, neu.StdDonnerstag, neu.StdFreitag, neu.StdSamstag });
                Assert.Equal(21, neu.BEMabTage);
            }
        }

        /// <summary>
        /// ZfslViewModel.SelectCommand speichert das gewählte Seminar der Lehrkraft; ohne Auswahl
        /// bleibt alles, wie es ist. Die Vorauswahl für die nächste Lehrkraft gibt deren Seminar,
        /// wie es DruckUndPDF.GetZfsl nach einem abgebrochenen Dialog liest.
        /// </summary>
        [Fact]
        public void SeminarauswahlSpeichertNurEinGewähltesSeminar()
        {
            using (Datenbank())
            {
                int lehrerId = Lehrkraft("ZFS", Montag());
                var zfsl = ZfslViewModel.Instance();
                zfsl.LehrerId = lehrerId;

                zfsl.SelectedStudienSeminar = null;
                zfsl.SelectCommand.Execute(null);
                Assert.Equal(0, Direkt.GetZfsl(lehrerId));

                zfsl.SelectedStudienSeminar = zfsl.StudienSeminareList.First();
                zfsl.SelectCommand.Execute(null);
                Assert.Equal(zfsl.SelectedStudienSeminar.Schulnummer, Direkt.GetZfsl(lehrerId));

                zfsl.LehrerId = Lehrkraft("ZFT", Montag());
                zfsl.VorauswahlCommand.Execute(null);
                Assert.Equal(0, zfsl.Zfsl);
            }
        }

        private class ZweiRegeln : ViewModel
        {
            [StringLength(3, ErrorMessage = "Zu lang")]
            [RegularExpression("[A-Z]*", ErrorMessage = "Nur Großbuchstaben")]
            public string Kuerzel { get; set; }
        }

        /// <summary>
        /// Verletzt ein Wert zwei Regeln seiner Eigenschaft, meldet ViewModel eine davon.
        /// </summary>
        [Fact]
        public void ZweiVerletzteRegelnGebenEineMeldung()
        {
            Assert.Contains(new ZweiRegeln { Kuerzel = "abcd" }["Kuerzel"], new[] { "Zu lang", "Nur Großbuchstaben" });
        }

        /// <summary>
        /// Der Filter der Historie nach Aktion und Suchtext über QueryManager.QueryHistorieList.
        /// </summary>
        [Fact]
        public void HistorieFiltertNachAktionUndText()
        {
            using (Datenbank())
            {
                var montag = Montag();
                int lehrerId = Lehrkraft("HIS", montag);
                Lehrkraft("ABC", montag);
                var lehrer = new Lehrerstammdatum();
                int id = lehrer.AddLehrterkrankheitstag(Schulnummer, lehrerId, 1, montag, montag, 1, -1, -1, 0, 0, 1);
                lehrer.DeleteLehrerkrankheitstag(id, lehrerId);

                var typ = typeof(EinstellungViewModel).Assembly.GetType("Obmelia.Ui.ViewModels.HistorieViewModel");
                object historie = Activator.CreateInstance(typ);
                Func<List<QueryHistorie>> zeilen = () => ((IEnumerable<QueryHistorie>)typ.GetProperty("HistorieList").GetValue(historie)).ToList();
                Assert.Contains(zeilen(), h => h.Aktion == 1);

                typ.GetProperty("FilterAktion").SetValue(historie, 3);
                Assert.Equal("HIS", Assert.Single(zeilen()).NeuerWert);
                Assert.Equal("Gelöscht", zeilen()[0].AktionText);

                typ.GetProperty("FilterAktion").SetValue(historie, -1);
                typ.GetProperty("SuchString").SetValue(historie, "his");
                Assert.All(zeilen(), h => Assert.Equal("HIS", h.NeuerWert));
                Assert.Equal(new QueryManager().QueryHistorieList.Count(h => h.NeuerWert == "HIS"), zeilen().Count);
            }
        }
    }
}
