/*
 * Runs the teacher plausibility check end to end on a fresh template copy. Helpers create a
 * teacher and save week periods and sick reports through the business classes, and Prüfen loads
 * them back and runs Validate.Lehrerprüfung. The codes seen here are 0 for no finding, 1 for
 * master-data errors, 2 for a warning, 10 for sick-report errors and 100 for week-period errors.
 * The check writes status and day counts back to the stored records, and Validate keeps its
 * results in static members that the tests read right after each check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Business.Kalender;
using Obmelia.Ui.Common;
using Obmelia.Ui.Validations;
using Obmelia.Ui.ViewModels.Meldungen;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Die Plausibilitätsprüfung der Lehrerdateneingabe über die Business-Aufrufe, die die
    /// ViewModels machen: Lehrkraft anlegen, Wochenarbeitstage und Krankmeldungen speichern, dann
    /// Validate.Lehrerprüfung wie LehrerstammdatumViewModel.Fehlerprüfung.
    /// </summary>
    [Collection("Datenbank")]
    public class ValidateUiTests
    {
        /// <summary>
        /// This is the same school number the template stores.
        /// </summary>
        private const int Schule = 188888;

        // Eine Woche ohne Ferien und Feiertage (Montag bis Sonntag): der zweite Montag im November
        // des Vorjahres, im Kalenderfenster von Krankheitstage.
        private static readonly DateTime Montag = ZweiterMontagImNovember(DateTime.Today.Year - 1);

        /// <summary>
        /// Starts on 8 Nov, the earliest date a second Monday can fall on, and steps forward at
        /// most six days. For example, if 8 Nov is a Thursday, the result is 12 Nov.
        /// </summary>
        private static DateTime ZweiterMontagImNovember(int jahr)
        {
            var tag = new DateTime(jahr, 11, 8);
            while (tag.DayOfWeek != DayOfWeek.Monday)
            {
                tag = tag.AddDays(1);
            }
            return tag;
        }

        /// <summary>
        /// Resets the catalogs and builds the base calendar before adding the teacher, then resets
        /// the new teacher's own calendar. The default values pass the whole check, as the first
        /// test shows.
        /// </summary>
        private static int NeueLehrkraft(string name = "Muster, Anna", string kuerzel = "MUA", int geschlecht = 4, int rv = 2, DateTime? geburtsdatum = null)
        {
            Bewegungsdatenkataloge.Reset();
            Krankheitstage.BasisKalenderErstellen();
            int id = new LehrerstammdatumManager().AddLehrerstammdatum(Schule, name, kuerzel, geburtsdatum ?? new DateTime(1980, 5, 1),
                geschlecht, rv, "", 0, false, false, false, 0, 0, "");
            Krankheitstage.LehrerKalenderZurücksetzen(id);
            return id;
        }

        private static int Woche(int lehrerId, DateTime beginn, DateTime ende, bool arbeitstage = true)
        {
            // All five weekday flags take the same value and the sixth is false, so passing false
            // gives a period with no working day selected.
            return new Lehrerstammdatum().AddWochenarbeitstag(Schule, lehrerId, beginn, ende, arbeitstage, arbeitstage, arbeitstage, arbeitstage, arbeitstage, false, 0);
        }

        private static int Krank(int lehrerId, DateTime beginn, DateTime ende, int abwArt = 2)
        {
            return new Lehrerstammdatum().AddLehrterkrankheitstag(Schule, lehrerId, 0, beginn, ende, abwArt, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Prüft wie LehrerstammdatumViewModel.Fehlerprüfung(true, true, 2) nach dem Speichern einer
        /// Krankmeldung.
        /// </summary>
        private static int Prüfen(int lehrerId)
        {
            // Reads teacher, sick reports and week periods fresh from the database so the check
            // sees what was just saved, then returns the overall code.
            Lehrerstammdatum lehrerstamm = new Lehrerstammdatum();
            return Validate.Lehrerprüfung(new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId),
                lehrerstamm.GetLehrerkrankheitstageByLehrerstammdatum(lehrerId),
                lehrerstamm.GetWochenarbeitstageByLehrerstammdatum(lehrerId), 2);
        }

        [Fact]
        public void SaubereLehrkraftBestehtUndDieTageWerdenGespeichert()
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft();
                Woche(id, Montag.AddDays(-7), Montag.AddDays(13));
                int kt = Krank(id, Montag, Montag.AddDays(6));

                Assert.Equal(0, Prüfen(id));
                Assert.Empty(Validate.Fehlerliste);
                Assert.Equal("", Validate.GetGesamtfehlertext(id));

                Lehrerkrankheitstag gespeichert = new Lehrerstammdatum().GetLehrerkrankheitstageById(kt);
                // Monday to Sunday counts 7 days of absence and 7 for measures, but only the 5
                // weekdays for the plausibility count. As the only report, it gets running number
                // 1.
                Assert.Equal(7, gespeichert.AbwTage);
                Assert.Equal(5, gespeichert.PlausiRelevanteKrankheitstage);
                Assert.Equal(7, gespeichert.MassnahmenRelevanteKrankheitstage);
                Assert.Equal(1, gespeichert.LfdNr);
                Assert.Equal(0, gespeichert.PlausiStatus);
                Assert.Equal(0, new LehrerstammdatumManager().GetLehrerstammdatum(id).PlausiFehler);

                // Eine nachträglich erfasste, frühere Meldung: ihre Tage übernimmt die Eingabe.
                Krank(id, Montag.AddDays(-7), Montag.AddDays(-7));
                // The single Monday one week earlier counts 1 in each of the three static totals
                // of Validate.
                Assert.Equal(0, Prüfen(id));
                Assert.Equal(new[] { 1, 1, 1 }, new[] { Validate.GesamtKrankheitstage, Validate.StatistikrelevanteKrankheitstage, Validate.MaßnahmenrelevanteKrankheitstage });
                // Tuesday to Friday between the two reports are working days, so the later report
                // starts a new sickness and its running number moves from 1 to 2.
                Assert.Equal(2, new Lehrerstammdatum().GetLehrerkrankheitstageById(kt).LfdNr);
            }
        }

        /// <summary>
        /// Wie WochenarbeitstagViewModel.Delete: Zeitraum löschen, dann prüfen.
        /// </summary>
        [Fact]
        public void GelöschterWochenzeitraumZähltNichtMehrInDenArbeitstagen()
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft();
                int woche = Woche(id, Montag, Montag.AddDays(6));
                int kt = Krank(id, Montag, Montag.AddDays(6));
                // The result is not asserted. The call is still needed because the check stores
                // the working-day count on the sick record.
                Prüfen(id);
                Assert.Equal(5, new Lehrerstammdatum().GetLehrerkrankheitstageById(kt).PlausiRelevanteKrankheitstage);

                new Lehrerstammdatum().DeleteWochenarbeitstag(woche, id);
                // With the period deleted, no working days remain in that week, so the same report
                // now counts 0.
                Prüfen(id);

                Assert.Equal(0, new Lehrerstammdatum().GetLehrerkrankheitstageById(kt).PlausiRelevanteKrankheitstage);
            }
        }

        /// <summary>
        /// Each row breaks one master-data field: empty name, empty Kürzel, geschlecht 0, rv 99,
        /// birth year 1800, or birth year 1930, which puts the age over 80.
        /// </summary>
        [Theory]
        [InlineData("", "MUA", 4, 2, 1980, "Der Name muss angegeben werden.")]
        [InlineData("Muster, Anna", "", 4, 2, 1980, "Das Lehrerkürzel muss angegeben werden.")]
        [InlineData("Muster, Anna", "MUA", 0, 2, 1980, "Das Geschlecht muss angegeben werden.")]
        [InlineData("Muster, Anna", "MUA", 4, 99, 1980, "Das Rechtsverhältnis muss angegeben werden.")]
        [InlineData("Muster, Anna", "MUA", 4, 2, 1800, "Ungültiges Geburtsdatum")]
        [InlineData("Muster, Anna", "MUA", 4, 2, 1930, "Das Alter der Lehrkraft ist über 80 Jahre")]
        public void FehlerhafteStammdatenGebenCode1(string name, string kuerzel, int geschlecht, int rv, int geburtsjahr, string text)
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft(name, kuerzel, geschlecht, rv, new DateTime(geburtsjahr, 1, 1));
                Woche(id, Montag, Montag.AddDays(6));

                // Ohne Zeiträume, wie nach dem Anlegen (Fehlerprüfung(false, true, 0)).
                Assert.Equal(1, Validate.Lehrerprüfung(new LehrerstammdatumManager().GetLehrerstammdatum(id), null, null, 1));
                Assert.Contains(text, Validate.GetGesamtfehlertext(id));
                Assert.Equal("Fehler in den Lehrerstammdaten", Fehlerkatalog.GetFehlermedung(Validate.FehlerStatusGesamt));
                Assert.Equal(1, new LehrerstammdatumManager().GetLehrerstammdatum(id).PlausiFehler);
            }
        }

        [Fact]
        public void DoppeltesKuerzelUndFehlendeWochenarbeitstage()
        {
            using (new TestDatenbank())
            {
                int erste = NeueLehrkraft("Erste, Eva", "EE");
                int zweite = NeueLehrkraft("Zweite, Zoe", "EE");
                // The second teacher with "EE" gets code 1 and a message naming the first.
                Assert.Equal(1, Validate.Lehrerprüfung(new LehrerstammdatumManager().GetLehrerstammdatum(zweite), null, null, 1));
                Assert.Contains("Das Kürzel wird bereits bei Namen Erste, Eva verwendet.", Validate.GetGesamtfehlertext(zweite));
                // Vor dem Bearbeiten (ShowEditCommand) aus den gespeicherten Daten.
                Validate.Lehrerprüfung(new LehrerstammdatumManager().GetLehrerstammdatum(erste), null, null, -1);
                // After the first teacher is checked, GetGesamtfehler still returns the second
                // teacher's message.
                Assert.Contains("Das Kürzel wird bereits bei Namen Erste, Eva verwendet.", Validate.GetGesamtfehler(zweite));

                int dritte = NeueLehrkraft("Dritte, Dora", "DD");
                // A unique Kürzel with no saved week periods gives 2, which the catalog reports as
                // a warning.
                Assert.Equal(2, Validate.Lehrerprüfung(new LehrerstammdatumManager().GetLehrerstammdatum(dritte), null, null, 1));
                Assert.Equal("Warnung in den Lehrerstammdaten", Fehlerkatalog.GetFehlermedung(Validate.FehlerStatusGesamt));
            }
        }

        /// <summary>
        /// The rows are: a report from Monday to Sunday against weeks ending Friday; end before
        /// begin; days 40 to 60 after a November Monday, which always cross 31 Dec; a second
        /// one-day report on day 1 inside days 0 to 2; abwArt 99; and abwArt 5, which is not
        /// allowed for the default rv 2.
        /// </summary>
        [Theory]
        [InlineData(0, 6, 0, 2, "Der Zeitraum liegt außerhalb der erfassten Wochenarbeitszeiträume.")]
        [InlineData(3, 1, 0, 2, "Das Ende des Zeitraums liegt vor dem Beginn.")]
        [InlineData(40, 60, 0, 2, "Der Zeitraum geht über einen Jahreswechsel und muss geteilt werden.")]
        [InlineData(0, 2, 1, 2, "Der Zeitraum überschneidet sich mit einem anderen Krankheitszeitraum.")]
        [InlineData(0, 2, 0, 99, "Die Abwesenheitsart muss angegeben werden.")]
        [InlineData(0, 2, 0, 5, "Die Abwesenheitsart ist für das Rechtsverhältnis der Lehrkraft nicht zulässig.")]
        public void FehlerhafteKrankmeldungGibtCode10(int vonTag, int bisTag, int zweiteMeldung, int abwArt, string text)
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft();
                // Die Wochenarbeitstage decken alle Meldungen ab; nur im ersten Fall enden sie am Freitag.
                Woche(id, Montag, vonTag == 0 && bisTag == 6 ? Montag.AddDays(4) : Montag.AddDays(111));
                int kt = Krank(id, Montag.AddDays(vonTag), Montag.AddDays(bisTag), abwArt);
                if (zweiteMeldung > 0)
                {
                    Krank(id, Montag.AddDays(zweiteMeldung), Montag.AddDays(zweiteMeldung));
                }

                // The overall code, the sick-report code and the report's stored PlausiStatus each
                // become 10.
                Assert.Equal(10, Prüfen(id));
                Assert.Equal(10, Validate.FehlerStatusKrankheitstage);
                Assert.Contains(text, Validate.GetFehlertextKrankheitstage(id, kt));
                Assert.Equal(10, new Lehrerstammdatum().GetLehrerkrankheitstageById(kt).PlausiStatus);
            }
        }

        /// <summary>
        /// Each row follows a Monday-to-Sunday base period: days 7 to 13 with no weekday selected;
        /// end before begin; days 3 to 9, which overlap the base; and days 14 to 20, which leave
        /// days 7 to 13 uncovered and are only reported with the continuity check on.
        /// </summary>
        [Theory]
        [InlineData(false, 7, 13, false, "Es ist kein Wochenarbeitstag ausgewählt.")]
        [InlineData(true, 6, 0, false, "Das Ende des Zeitraums liegt vor dem Beginn.")]
        [InlineData(true, 3, 9, false, "Der Zeitraum überschneidet sich mit einem anderen Wochenarbeitszeitraum.")]
        [InlineData(true, 14, 20, true, "Zwischen diesem und dem vorherigen Wochenarbeitszeitraum liegt eine Lücke.")]
        public void FehlerhafterWochenarbeitszeitraumGibtCode100(bool arbeitstage, int vonTag, int bisTag, bool kontinuität, string text)
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft();
                Woche(id, Montag, Montag.AddDays(6));
                int wt = Woche(id, Montag.AddDays(vonTag), Montag.AddDays(bisTag), arbeitstage);

                // Kontinuitätsprüfung is static, so it is reset in finally, which keeps later
                // tests unaffected even if the assertion fails.
                GlobaleEinstellungen.Kontinuitätsprüfung = kontinuität;
                try
                {
                    Assert.Equal(100, Prüfen(id));
                }
                finally
                {
                    GlobaleEinstellungen.Kontinuitätsprüfung = false;
                }
                Assert.Contains(text, Validate.GetFehlertextWochenarbeitstage(id, wt));
                Assert.Equal(100, new Lehrerstammdatum().GetWochenarbeitstageById(wt).PlausiStatus);
                Assert.Equal("Fehler in den Wochenarbeitstagen", Fehlerkatalog.GetFehlermedung(Validate.FehlerStatusGesamt));
            }
        }

        [Theory]
        [InlineData(4, 7, 1)]   // Freitag, dann Montag: nur das Wochenende dazwischen
        [InlineData(2, 7, 2)]   // Mittwoch, dann Montag: Donnerstag und Freitag sind Arbeitstage
        public void FolgemeldungBehältDieLaufendeNummer(int ersterTag, int zweiterTag, int erwarteteLfdNr)
        {
            using (new TestDatenbank())
            {
                int id = NeueLehrkraft();
                // Two weeks of working days cover both one-day reports.
                Woche(id, Montag, Montag.AddDays(13));
                Krank(id, Montag.AddDays(ersterTag), Montag.AddDays(ersterTag));
                int zweite = Krank(id, Montag.AddDays(zweiterTag), Montag.AddDays(zweiterTag));

                Assert.Equal(0, Prüfen(id));
                Assert.Equal(erwarteteLfdNr, new Lehrerstammdatum().GetLehrerkrankheitstageById(zweite).LfdNr);
            }
        }

        [Fact]
        public void UeberZweiundvierzigTageSindBEMLohnfortzahlungUndGesundmeldungFaellig()
        {
            using (new TestDatenbank())
            {
                // Tarifbeschäftigte: BEM, Lohnfortzahlung und Gesundmeldung sind relevant.
                int id = NeueLehrkraft(rv: 5);
                // The report runs 50 days inclusive, from 60 to 11 days before today, inside week
                // periods from 67 days ago to a week ahead.
                DateTime beginn = DateTime.Today.AddDays(-60);
                Woche(id, beginn.AddDays(-7), DateTime.Today.AddDays(7));
                Krank(id, beginn, beginn.AddDays(49));
                Prüfen(id);

                int bem, efz, gm, gmBisHeute, anzKrank, anzWoche;
                Validate.BerechnungMeldungstageUndDatensätze(id, out bem, out efz, out gm, out gmBisHeute, out anzKrank, out anzWoche);
                // All four counts are 50, with one report and one week period. With a limit of 42,
                // GetMeldungStatus gives 5.
                Assert.Equal(new[] { 50, 50, 50, 50, 1, 1 }, new[] { bem, efz, gm, gmBisHeute, anzKrank, anzWoche });
                Assert.Equal(5, Validate.GetMeldungStatus(bem, efz, gm, 42));

                // Die BEM-Meldung (BEMMeldungCommand) nimmt die Tage aus der BEM-Zählung.
                BEMundEFZmelden.MeldungErstellen(id, Schule, Meldungstyp.BEM);
                Validate.BerechnungMeldungstageUndDatensätze(id, out bem, out efz, out gm, out gmBisHeute, out anzKrank, out anzWoche);
                // Creating the BEM report brings the BEM count down to 0.
                Assert.Equal(0, bem);
            }
        }

        /// <summary>
        /// With a limit of 42, counts of exactly 42 give 0. A count of 43 for bem, efz or gm alone
        /// gives 2, 1 or 7 respectively, and the pairs bem and gm or efz and gm give 6 or 8. With a
        /// limit of 25, bem 30 gives 4, or 3 when efz is also 43.
        /// </summary>
        [Theory]
        [InlineData(42, 42, 42, 42, 0)]
        [InlineData(43, 0, 0, 42, 2)]
        [InlineData(30, 0, 0, 25, 4)]
        [InlineData(30, 43, 0, 25, 3)]
        [InlineData(0, 43, 0, 42, 1)]
        [InlineData(43, 0, 43, 42, 6)]
        [InlineData(0, 0, 43, 42, 7)]
        [InlineData(0, 43, 43, 42, 8)]
        public void MeldungStatusNachGrenzenUndBEMabTage(int bem, int efz, int gm, int bemAbTage, int status)
        {
            Assert.Equal(status, Validate.GetMeldungStatus(bem, efz, gm, bemAbTage));
        }
    }
}
