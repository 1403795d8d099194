/*
 * Runs the business-layer tasks and rules against a fresh copy of the database per test, built by
 * Datenbank(). Datenbank() points the data layer's static settings at the copy, logs in
 * OBMELIA-Admin so history rows carry a user, and reloads the static catalogs and the base
 * calendar; every test needs this before any manager call. Helpers create teachers, weekly plans
 * and sick notes, and Neuberechnung reruns the calendar calculation after holidays or plans
 * change. All dates are relative to today, so the tests do not depend on the year. The xUnit
 * collection "Datenbank" keeps these tests from running in parallel with others that share the
 * same static settings, catalogs and calendars.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Business.Kalender;
using Obmelia.Business.Statistiken;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Die Aufgaben der Business-Schicht, aufgerufen wie aus den ViewModels, jeweils auf einer
    /// eigenen Kopie der Vorlage.
    /// </summary>
    [Collection("Datenbank")]
    public class BusinessTests
    {
        /// <summary>
        /// School number of the database copy; Einstellungen_lesen_und_ändern asserts that the
        /// stored settings hold this same number.
        /// </summary>
        private const int Schulnummer = 188888;

        #region Hilfen

        /// <summary>
        /// Kopie der Vorlage, eingestellt wie GlobaleEinstellungen.ModifyConnectionStrings; angemeldet
        /// ist OBMELIA-Admin. Die statischen Kataloge und der Kalender werden neu geladen.
        /// </summary>
        private static TestDatenbank Datenbank()
        {
            var db = new TestDatenbank();
            ((ApplicationSettingsBase)Obmelia.Data.Properties.Settings.Default)["OBMELIAConnectionString"] = db.OBMELIAConnectionString;
            ((ApplicationSettingsBase)Obmelia.Data.Properties.Settings.Default)["GPCTABSConnectionString"] = db.GPCTABSConnectionString;
            // History rows record this id as their user; the history test checks for the name
            // OBMELIA-Admin.
            Obmelia.Data.Historie.Benutzer = new BenutzerManager().GetBenutzerKennung("OBMELIA-Admin").Id;
            // Without the reset, short names and RV ids cached from an earlier copy would answer
            // for ids reused in this one.
            Bewegungsdatenkataloge.Reset();
            // Built from this copy's holidays; the teacher calendars and day counts rely on it.
            Krankheitstage.BasisKalenderErstellen();
            return db;
        }

        /// <summary>
        /// The name is "Lehrkraft " plus the short name, and the id returned is the new row's id.
        /// </summary>
        private static int LehrerAnlegen(string kuerzel, int geschlecht, int rV_Id, DateTime geburtsdatum)
        {
            int id = new LehrerstammdatumManager().AddLehrerstammdatum(Schulnummer, "Lehrkraft " + kuerzel, kuerzel, geburtsdatum,
                geschlecht, rV_Id, "", 0, false, false, false, 0, 0, "");
            // Ein Kalender derselben Id aus einer früheren Kopie wird verworfen.
            Krankheitstage.LehrerKalenderZurücksetzen(id);
            return id;
        }

        /// <summary>
        /// Wochenplan als Folge Mo bis Fr, z.B. "11000" für Montag und Dienstag.
        /// </summary>
        private static void Wochenarbeitstage(int lehrerId, DateTime beginn, DateTime ende, string plan = "11111")
        {
            // plan[0] to plan[4] are Monday to Friday and Saturday is always false, so the plan
            // needs at least five characters.
            new Lehrerstammdatum().AddWochenarbeitstag(Schulnummer, lehrerId, beginn, ende,
                plan[0] == '1', plan[1] == '1', plan[2] == '1', plan[3] == '1', plan[4] == '1', false, 0);
        }

        /// <summary>
        /// The -1 defaults are passed through unchanged; tests that check the stored counts pass
        /// both numbers explicitly.
        /// </summary>
        private static int Krankmeldung(int lehrerId, DateTime beginn, DateTime ende, int arbeitstage = -1, int kalendertage = -1)
        {
            // The first count is the calendar length including both ends, e.g. Monday to the next
            // Tuesday gives 8 + 1 = 9 days. The new sick note's id is returned.
            return new Lehrerstammdatum().AddLehrterkrankheitstag(Schulnummer, lehrerId, (ende - beginn).Days + 1, beginn, ende, 1,
                arbeitstage, kalendertage, 0, 0, 1);
        }

        /// <summary>
        /// Neuberechnung nach geänderten Ferien oder Wochenplänen: Basiskalender, Kalender des
        /// Lehrers, dann alle Krankmeldungen.
        /// </summary>
        private static Lehrerkrankheitstag Neuberechnung(int lehrerId)
        {
            Krankheitstage.BasisKalenderErstellen();
            Krankheitstage.LehrerKalenderZurücksetzen(lehrerId);
            Krankheitstage.UpdateKrankheitstage();
            // Single() throws unless the teacher has exactly one sick note, so callers using this
            // helper create only one.
            return new Lehrerstammdatum().GetLehrerkrankheitstageByLehrerstammdatum(lehrerId).Single();
        }

        /// <summary>
        /// Ein Montag im Februar des Vorjahres; dort liegen in der Vorlage keine Ferien.
        /// </summary>
        private static DateTime Montag()
        {
            // Starts on 8 February and moves forward at most six days, so the Monday falls between
            // 8 and 14 February. The latest day the tests use, Monday + 11, is therefore no later
            // than 25 February, inside the 1 to 28 February window of the sum table test.
            var tag = new DateTime(DateTime.Today.Year - 1, 2, 8);
            while (tag.DayOfWeek != DayOfWeek.Monday)
            {
                tag = tag.AddDays(1);
            }
            return tag;
        }

        /// <summary>
        /// OleDb binds parameters by position to the ? marks, so the values must come in the order
        /// of the placeholders.
        /// </summary>
        private static void Ausführen(string sql, params object[] werte)
        {
            // Reads the connection string that Datenbank() set, so this helper only reaches the
            // test copy after that call.
            using (var con = new OleDbConnection(Obmelia.Data.Properties.Settings.Default.OBMELIAConnectionString))
            using (var cmd = new OleDbCommand(sql, con))
            {
                foreach (var wert in werte)
                {
                    // DateTime, bool and int get their matching OleDb types; every other value,
                    // including null, is sent as VarWChar.
                    var typ = wert is DateTime ? OleDbType.Date : wert is bool ? OleDbType.Boolean : wert is int ? OleDbType.Integer : OleDbType.VarWChar;
                    cmd.Parameters.Add("", typ).Value = wert;
                }
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Aufgaben

        [Fact]
        public void Lehrer_anlegen_ändern_und_löschen_steht_in_der_Historie()
        {
            using (Datenbank())
            {
                var manager = new LehrerstammdatumManager();
                // Registered with RV 2 and short name MUS; the update below changes both.
                int id = manager.AddLehrerstammdatum(Schulnummer, "Muster, Anna", "MUS", new DateTime(1980, 5, 1), 4, 2, "", 0,
                    false, false, false, 0, 45, "P1");
                Assert.Equal("Muster, Anna", manager.GetLehrerstammdatum(id).Lehrername);
                Assert.Contains(manager.LehrerstammdatumMitStatusList, l => l.Id == id && l.Kuerzel == "MUS");

                // Changes the short name from MUS to MUA and the RV from 2 to 5; the next lines
                // show that the catalog follows the change without a Reset.
                manager.UpdateLehrerstammdatum(new Lehrerstammdatum(id, Schulnummer, "Muster, Anna", "MUA", new DateTime(1980, 5, 1), 4, 5,
                    "", 0, false, false, false, 0, 45, "P1"));
                Assert.Equal("MUA", manager.GetLehrerstammdatum(id).Kuerzel);
                Assert.Equal("MUA", Bewegungsdatenkataloge.GetKuerzelVonId(id));
                Assert.Equal(5, Bewegungsdatenkataloge.GetRV_Id(id));

                manager.DeleteLehrerstammdatum(id);
                Assert.Null(manager.GetLehrerstammdatum(id));
                // A deleted id is answered with "?" instead of a short name.
                Assert.Equal("?", Bewegungsdatenkataloge.GetKuerzelVonId(id));

                var historie = new QueryManager().QueryHistorieList;
                // Actions 1, 2 and 3 are the history rows for adding, changing and deleting, as
                // their texts show.
                Assert.Contains(historie, h => h.Aktion == 1 && h.AktionText == "Hinzugefügt" && h.NeuerWert == "MUS" && h.User == "OBMELIA-Admin");
                Assert.Contains(historie, h => h.Aktion == 2 && h.AlterWert.StartsWith("Kürzel MUA:") && h.AlterWert.EndsWith("geändert."));
                Assert.Contains(historie, h => h.Aktion == 3 && h.NeuerWert == "MUA");
            }
        }

        [Fact]
        public void Krankmeldung_über_Wochenende_und_Feiertag_zählt_Arbeits_und_Kalendertage()
        {
            using (Datenbank())
            {
                var montag = Montag();
                int id = LehrerAnlegen("KRA", 4, 2, new DateTime(1980, 1, 1));
                Wochenarbeitstage(id, new DateTime(montag.Year, 1, 1), new DateTime(montag.Year, 12, 31));
                // A one-day holiday on the Wednesday, added after the weekly plan.
                new FerienZeitraumManager().AddFerienZeitraum(Schulnummer, montag.AddDays(2), montag.AddDays(2), 2, 0, "Feiertag");
                Krankmeldung(id, montag, montag.AddDays(8));

                // The holiday is only counted after the recalculation; the stored sick note does
                // not change on its own.
                var krankmeldung = Neuberechnung(id);

                // Montag bis Dienstag der Folgewoche: 9 Kalendertage, ohne Wochenende und Feiertag 6.
                Assert.Equal(6, krankmeldung.PlausiRelevanteKrankheitstage);
                // The measures count takes every calendar day, including the weekend and the
                // holiday.
                Assert.Equal(9, krankmeldung.MassnahmenRelevanteKrankheitstage);
            }
        }

        [Fact]
        public void Ferienzeitraum_ändert_die_Arbeitstage_nach_der_Neuberechnung()
        {
            using (Datenbank())
            {
                var montag = Montag();
                int id = LehrerAnlegen("FER", 3, 2, new DateTime(1980, 1, 1));
                Wochenarbeitstage(id, new DateTime(montag.Year, 1, 1), new DateTime(montag.Year, 12, 31));
                Krankmeldung(id, montag, montag.AddDays(4));
                // Monday to Friday with no holiday gives 5 working days.
                Assert.Equal(5, Neuberechnung(id).PlausiRelevanteKrankheitstage);

                var manager = new FerienZeitraumManager();
                int ferienId = manager.AddFerienZeitraum(Schulnummer, montag.AddDays(2), montag.AddDays(2), 2, 0, "Feiertag");
                Assert.Contains(manager.GetFerienZeitraeumeByZeitraum(montag, montag.AddDays(4)), f => f.Id == ferienId);
                // The Wednesday holiday removes one day: 5 - 1 = 4.
                Assert.Equal(4, Neuberechnung(id).PlausiRelevanteKrankheitstage);

                manager.UpdateFerienZeitraum(new FerienZeitraum
                {
                    Id = ferienId, Schulnummer = Schulnummer, Beginn = montag.AddDays(2), Ende = montag.AddDays(4),
                    FreizeitArt = 1, ID_Tabs = 0, Beschreibung = "Ferien"
                });
                // Stretched over Wednesday to Friday, only Monday and Tuesday are left: 2.
                Assert.Equal(2, Neuberechnung(id).PlausiRelevanteKrankheitstage);

                manager.DeleteFerienZeitraum(ferienId);
                Assert.DoesNotContain(manager.FerienZeitraumList, f => f.Id == ferienId);
                // After the delete the full week counts again.
                Assert.Equal(5, Neuberechnung(id).PlausiRelevanteKrankheitstage);
            }
        }

        [Fact]
        public void Über_42_Tage_BEM_und_EFZ_relevant_und_Maßnahme_wird_angelegt_erledigt_gelöscht()
        {
            using (Datenbank())
            {
                // RV 5 und Krankheitsgrund 1 sind BEM- und LFZ-relevant; 43 Kalendertage.
                int id = LehrerAnlegen("BEM", 3, 5, new DateTime(1970, 1, 1));
                // From today - 52 to today - 10 there are 52 - 10 + 1 = 43 calendar days; 31
                // working days are passed as given.
                int krankId = Krankmeldung(id, DateTime.Today.AddDays(-52), DateTime.Today.AddDays(-10), 31, 43);
                var status = new LehrerstammdatumManager().GetLehrerstammdatumMitStatusById(id);
                Assert.Equal(43, status.BEMrelevanteTage);
                Assert.Equal(43, EFZRelevantManager.Instance().GetEFZTage(id));
                Assert.Contains(new QueryManager().QueryOffeneMaßnahmenList, q => q.Typ == "BEM-Maßnahme(n)" && q.Anzahl == 1);

                var maßnahmen = MaßnahmenübersichtManager.Instance();
                int maßnahmeId = maßnahmen.AddMaßnahmenübersicht(Schulnummer, id, false, 2, DateTime.Now);
                // Linking the sick note to the measure takes its days out of the BEM count (0
                // below) but not out of the EFZ count (still 43).
                MaßnahmendetailsManager.Instance().AddMaßnahmendetails(maßnahmeId, krankId);
                Assert.Equal(0, BEMRelevantManager.Instance().GetBEMTage(id));
                Assert.Equal(43, EFZRelevantManager.Instance().GetEFZTage(id));
                Assert.Contains(maßnahmen.MaßnahmenübersichtMitLehrerdatenList,
                    m => m.Id == maßnahmeId && m.Kuerzel == "BEM" && m.BezeichnungMaßnahmenart == "BEM" && !m.Erledigt);

                var maßnahme = maßnahmen.GetMaßnahmenübersicht(maßnahmeId);
                maßnahme.Erledigt = true;
                maßnahmen.UpdateMaßnahmenübersicht(maßnahme);
                Assert.True(maßnahmen.GetMaßnahmenübersicht(maßnahmeId).Erledigt);

                // Deleting the measure also removes its details, so the sick note is free again
                // and the BEM count returns to 43.
                maßnahmen.DeleteMaßnahmenübersicht(maßnahmeId);
                Assert.DoesNotContain(maßnahmen.MaßnahmenübersichtList, m => m.Id == maßnahmeId);
                Assert.DoesNotContain(MaßnahmendetailsManager.Instance().MaßnahmendetailsList, d => d.MaßnahmeId == maßnahmeId);
                Assert.Equal(43, BEMRelevantManager.Instance().GetBEMTage(id));
            }
        }

        [Fact]
        public void Summentabelle_zählt_Lehrer_und_Tage_je_Gruppe_und_Spalte()
        {
            using (Datenbank())
            {
                var montag = Montag();
                int jahr = montag.Year;
                var einstellung = EinstellungManager.Instance().GetEinstellung();
                // The survey window is 1 to 28 February of the Monday's year, so all sick notes
                // below fall inside it.
                einstellung.ErhebungszeitraumBegin = new DateTime(jahr, 2, 1);
                einstellung.ErhebungszeitraumEnde = new DateTime(jahr, 2, 28);
                einstellung.ErhebungsStichtag = new DateTime(jahr + 1, 1, 1);
                EinstellungManager.Instance().UpdateEinstellung(einstellung);

                // A: Lehrerin, Beamtin, unter 36, 2 Tage; B: Lehrer, Angestellter, über 55, 5 Tage;
                // C: Lehrerin, Angestellte, 36 bis 45, nie krank.
                int a = LehrerAnlegen("AAA", 4, 2, new DateTime(jahr - 30, 6, 1));
                int b = LehrerAnlegen("BBB", 3, 5, new DateTime(jahr - 60, 1, 1));
                int c = LehrerAnlegen("CCC", 4, 5, new DateTime(jahr - 40, 6, 1));
                foreach (var id in new[] { a, b, c })
                {
                    Wochenarbeitstage(id, new DateTime(jahr, 1, 1), new DateTime(jahr, 12, 31));
                }
                Krankmeldung(a, montag, montag.AddDays(1), 2, 2);
                Krankmeldung(b, montag.AddDays(7), montag.AddDays(11), 5, 5);

                new SummentabellenErstellung().SummentabelleErstellen(false);

                var statistik = new StatistikManager().StatistikList;
                // 28 days are exactly four weeks, so netto is always 4 × 5 = 20 weekdays, whether
                // or not the year is a leap year.
                int netto = Enumerable.Range(0, 28).Select(t => new DateTime(jahr, 2, 1).AddDays(t))
                    .Count(t => t.DayOfWeek != DayOfWeek.Saturday && t.DayOfWeek != DayOfWeek.Sunday);
                // The rows follow from A's 2 days (column 2) and B's 5 days (column 3). Group 0
                // holds all three teachers: 3 in column 0, 2 with sick days in column 1, 7 days in
                // all. Each row's net days are netto times the teachers in the group, e.g. 3 × 20
                // = 60. Group 7 has no teacher and stays at zero.
                var erwartet = new[]
                {
                    // Gruppe, Spalte, Anzahl Lehrer, Tagessumme, Nettotage
                    new[] { 0, 0, 3, 7, 3 * netto }, new[] { 0, 1, 2, 7, 3 * netto }, new[] { 0, 2, 1, 2, 3 * netto },
                    new[] { 0, 3, 1, 5, 3 * netto }, new[] { 0, 4, 0, 0, 3 * netto },
                    new[] { 1, 0, 2, 2, 2 * netto }, new[] { 1, 2, 1, 2, 2 * netto }, new[] { 2, 3, 1, 5, netto },
                    new[] { 3, 0, 1, 2, netto }, new[] { 4, 0, 2, 5, 2 * netto },
                    new[] { 5, 2, 1, 2, netto }, new[] { 6, 0, 1, 0, netto }, new[] { 7, 0, 0, 0, 0 }, new[] { 8, 3, 1, 5, netto }
                };
                foreach (var zeile in erwartet)
                {
                    var s = statistik.Single(x => x.Gruppe == zeile[0] && x.Spalte == zeile[1]);
                    Assert.Equal(zeile.Skip(2), new[] { s.AnzahlLehrer, (int)s.TagesSumme, s.NettoTage });
                }
                // Every group has a row for each of its five columns, even empty ones: 9 × 5 = 45.
                Assert.Equal(9 * 5, statistik.Count);
                // The rate is 100 × sick days / net days: 100 × 7 / 60 = 11.666..., compared to
                // six decimal places.
                Assert.Equal(700.0 / (3 * netto), statistik.Single(x => x.Gruppe == 0 && x.Spalte == 0).Quote, 6);
            }
        }

        [Fact]
        public void Statistiklieferung_wird_verschlüsselt_und_die_Klartextdatei_entfernt()
        {
            using (var db = Datenbank())
            {
                new SummentabellenErstellung().SummentabelleErstellen(true);

                string pfad = StatistikImportExport.StatistikVerschlüsselnUndSenden(db.Ordner, db.Ordner, Schulnummer, false, false);

                var ausgang = Path.Combine(db.Ordner, "Ausgang");
                // The file name is the school number, a fixed text, today's date in ddMMyyyy form
                // and the extension .enc, inside the Ausgang folder.
                Assert.Equal(Path.Combine(ausgang, Schulnummer + "_OBMELIALieferung_" + DateTime.Now.ToString("ddMMyyyy") + ".enc"), pfad);
                // The unencrypted intermediate file must not remain next to the result.
                Assert.False(File.Exists(Path.Combine(ausgang, "Lieferung.plain")));
                // 128 Bytes RSA-verschlüsselter Schlüssel, danach die AES-Blöcke der XML-Datei.
                byte[] inhalt = File.ReadAllBytes(pfad);
                Assert.True(inhalt.Length > 128 + 16);
                // After the 128-byte key, the rest must be whole 16-byte AES blocks.
                Assert.Equal(0, (inhalt.Length - 128) % 16);
                // A word from the plain XML must not appear in the bytes read as UTF-8.
                Assert.DoesNotContain("Statistik", Encoding.UTF8.GetString(inhalt));
            }
        }

        [Fact]
        public void Altdaten_nach_14_Monaten_gelöscht_außer_Krankmeldungen_einer_Maßnahme_die_nicht_BEM_ist()
        {
            using (var db = Datenbank())
            {
                // The cut-off is 1 January of this year minus 14 months, i.e. 1 November two years
                // back.
                var frist = new DateTime(DateTime.Today.Year, 1, 1).AddMonths(-14);
                int id = LehrerAnlegen("ALT", 4, 5, new DateTime(1970, 1, 1));
                var stamm = new Lehrerstammdatum();
                // Four sick notes: one without a measure, one linked to a measure of type 3, one
                // linked to a BEM measure (type 2), and one that ends on the cut-off day. Only the
                // type 3 one and the one ending on the cut-off survive (528).
                int alt = Krankmeldung(id, frist.AddDays(-60), frist.AddDays(-50), 5, 11);
                int altLfz = Krankmeldung(id, frist.AddDays(-40), frist.AddDays(-30), 5, 11);
                int altBem = Krankmeldung(id, frist.AddDays(-20), frist.AddDays(-10), 5, 11);
                int bisFrist = Krankmeldung(id, frist.AddDays(-5), frist, 3, 6);
                var maßnahmen = new MaßnahmenübersichtManager();
                int lfz = maßnahmen.AddMaßnahmenübersicht(Schulnummer, id, false, 3, DateTime.Today);
                int bem = maßnahmen.AddMaßnahmenübersicht(Schulnummer, id, false, 2, DateTime.Today);
                // An already done measure of type 1 dated the day before the cut-off; unlike the
                // two dated today, it is deleted (529).
                int altGm = maßnahmen.AddMaßnahmenübersicht(Schulnummer, id, true, 1, frist.AddDays(-1));
                new MaßnahmendetailsManager().AddMaßnahmendetails(lfz, altLfz);
                new MaßnahmendetailsManager().AddMaßnahmendetails(bem, altBem);
                // This plan ends a year before the cut-off and is deleted; the one starting 60
                // days before the cut-off is kept (530).
                Wochenarbeitstage(id, frist.AddYears(-2), frist.AddYears(-1));
                Wochenarbeitstage(id, frist.AddDays(-60), DateTime.Today);
                // These holidays end the day before the cut-off and are deleted (531).
                int altFerien = new FerienZeitraumManager().AddFerienZeitraum(Schulnummer, frist.AddDays(-9), frist.AddDays(-1), 1, 0, "Alt");
                // A history row from before the cut-off, which the cleanup must delete.
                Ausführen("INSERT INTO Historie ([User], Datum, AlterWert, NeuerWert, Aktion) VALUES (?, ?, ?, ?, ?)",
                    Obmelia.Data.Historie.Benutzer, frist.AddDays(-1), "alter Eintrag", "ALT", 2);

                // Takes the connection string as a parameter instead of reading the settings.
                AltdatenManager.DeleteOldData(db.OBMELIAConnectionString);

                Assert.Equal(new[] { altLfz, bisFrist }, stamm.GetLehrerkrankheitstageByLehrerstammdatum(id).Select(k => k.Id).OrderBy(k => k));
                Assert.Equal(new[] { lfz, bem }, maßnahmen.MaßnahmenübersichtList.Select(m => m.Id).OrderBy(m => m));
                Assert.Equal(frist.AddDays(-60), stamm.GetWochenarbeitstageByLehrerstammdatum(id).Single().DatumBeginn);
                Assert.DoesNotContain(new FerienZeitraumManager().FerienZeitraumList, f => f.Id == altFerien);
                var historie = new QueryManager().QueryHistorieList;
                Assert.DoesNotContain(historie, h => h.AlterWert == "alter Eintrag");
                // The cleanup writes its own history row counting the two deleted sick notes; the
                // text must match the stored wording character for character, including the
                // formatted cut-off date.
                Assert.Contains(historie, h => h.NeuerWert == "masch." && h.Aktion == 3
                    && h.AlterWert == "Es wurde(n) 2 Lehrerkranmeldung(en) vor dem " + frist.ToString("dd.MM.yyyy") + " gelöscht.");
            }
        }

        [Fact]
        public void Benutzer_anlegen_finden_ändern_löschen()
        {
            using (Datenbank())
            {
                var manager = new BenutzerManager();
                int id = manager.AddBenutzer("mmuster", "Muster", "Max", new DateTime(2020, 1, 1), "hash", 0, true, true);

                var benutzer = manager.GetBenutzerKennung("mmuster");
                Assert.Equal(id, benutzer.Id);
                // The user is created with the flag that forces a password change on the next
                // login.
                Assert.True(benutzer.MussAendernPWD);

                benutzer.Kennwort = "neu";
                benutzer.MussAendernPWD = false;
                benutzer.AnzahlAnmeldungen = 3;
                manager.UpdateBenutzer(benutzer);
                var geändert = manager.GetBenutzerKennung("mmuster");
                // Comparing as object arrays checks the three changed fields in one assertion.
                Assert.Equal(new object[] { "neu", false, 3 }, new object[] { geändert.Kennwort, geändert.MussAendernPWD, geändert.AnzahlAnmeldungen });
                Assert.Contains(manager.BenutzerList, b => b.Id == id);

                manager.DeleteBenutzer(id);
                // After the delete, the lookup by login name returns null instead of throwing.
                Assert.Null(manager.GetBenutzerKennung("mmuster"));
            }
        }

        [Fact]
        public void Ungeprüfter_Import_wird_gelistet_und_gelöscht()
        {
            using (Datenbank())
            {
                // So legt das Importprogramm den Eintrag an: Tabelle 1 = Krankheit.
                Ausführen("INSERT INTO Importe (Importdatum, Importtabelle, Geprüft) VALUES (?, ?, ?)", DateTime.Today, 1, false);
                var manager = new ImportManager();
                // Single() works only because the copy has no other import rows.
                var import = manager.ImportList.Single();
                Assert.Equal(1, import.Importtabelle);
                Assert.False(import.Geprüft);

                manager.DeleteImport(import.Id);
                Assert.Empty(manager.ImportList);
            }
        }

        [Fact]
        public void Einstellungen_lesen_und_ändern()
        {
            using (Datenbank())
            {
                var manager = EinstellungManager.Instance();
                var einstellung = manager.GetEinstellung();
                // The copy's settings hold the same school number that the helpers use.
                Assert.Equal(Schulnummer, einstellung.SchulNummer);

                einstellung.BEMabTage = 30;
                manager.UpdateEinstellung(einstellung);
                // The statistics flag is stored through its own method rather than
                // UpdateEinstellung.
                manager.UpdateStatistikNichtAktualisieren(true);

                var neu = manager.GetEinstellung();
                Assert.Equal(30, neu.BEMabTage);
                Assert.True(neu.StatistikNichtAktualisieren);
            }
        }

        #endregion

        #region Regeln

        /// <summary>
        /// Jahreswechsel mit und ohne Wochenplan im Folgejahr; außerhalb des Kalenderfensters
        /// (1.12. vorletztes Jahr bis Ende nächstes Jahr) bleibt der alte Wert 99.
        /// </summary>
        [Theory]
        [InlineData(-3, 2, true, null)]
        [InlineData(-3, 2, false, null)]
        [InlineData(-397, -395, true, 99)]
        [InlineData(729, 731, true, 99)]
        public void Jahresgrenzen(int von, int bis, bool folgejahr, int? erwartet)
        {
            using (Datenbank())
            {
                var neujahr = new DateTime(DateTime.Today.Year, 1, 1);
                var manager = new FerienZeitraumManager();
                // With all holidays deleted, only weekends and the weekly plans decide the count.
                foreach (var ferien in manager.FerienZeitraumList)
                {
                    manager.DeleteFerienZeitraum(ferien.Id);
                }
                int id = LehrerAnlegen("JAH", 4, 2, new DateTime(1980, 1, 1));
                // The first plan runs from two years back to 31 December of last year; the second,
                // when present, starts on 1 January.
                Wochenarbeitstage(id, neujahr.AddYears(-2), neujahr.AddDays(-1));
                if (folgejahr)
                {
                    Wochenarbeitstage(id, neujahr, neujahr.AddYears(2));
                }
                Krankheitstage.BasisKalenderErstellen();
                Krankheitstage.LehrerKalenderZurücksetzen(id);

                // Without a plan in the new year, only days up to 31 December can count.
                var ende = folgejahr ? neujahr.AddDays(bis) : neujahr.AddDays(-1);
                // Weekdays from neujahr + von to neujahr + bis, not after ende; e.g. for -3 to 2
                // without a following plan, only the days up to 31 December remain.
                int werktage = Enumerable.Range(von, bis - von + 1).Select(t => neujahr.AddDays(t))
                    .Count(t => t <= ende && t.DayOfWeek != DayOfWeek.Saturday && t.DayOfWeek != DayOfWeek.Sunday);
                // The two null rows expect this weekday count; the two 99 rows lie outside the
                // calendar window and expect the default passed in.
                Assert.Equal(erwartet ?? werktage, Krankheitstage.GetKrankheitstageStatistik(id, neujahr.AddDays(von), neujahr.AddDays(bis), 99));
            }
        }

        /// <summary>
        /// Überlappungsprüfung gegen die gespeicherte Krankmeldung Montag bis Freitag; die eigene
        /// Id zählt nicht.
        /// </summary>
        [Theory]
        [InlineData(-5, -1, false, 0)]
        [InlineData(-5, 0, false, 1)]
        [InlineData(4, 9, false, 1)]
        [InlineData(5, 9, false, 0)]
        [InlineData(0, 4, true, 0)]
        public void Überlappende_Krankmeldungen(int von, int bis, bool selbst, int erwartet)
        {
            using (Datenbank())
            {
                var montag = Montag();
                int id = LehrerAnlegen("UEB", 4, 2, new DateTime(1980, 1, 1));
                // The stored sick note covers Monday (0) to Friday (4).
                int krankId = Krankmeldung(id, montag, montag.AddDays(4), 5, 5);

                // Rows: ending on the Sunday before gives 0; ending on the Monday counts (1);
                // starting on the Friday counts (1); starting on the Saturday gives 0; the same
                // range under the note's own id gives 0. Id 0 excludes no stored note.
                Assert.Equal(erwartet, new QueryManager().GetAnzahlÜberlappenderZeiträume(selbst ? krankId : 0, id, montag.AddDays(von), montag.AddDays(bis)));
            }
        }

        /// <summary>
        /// Arbeitstage einer Krankmeldung je nach Wochenplänen: keiner, Tage außerhalb des Plans,
        /// überlappende Pläne (ein Tag zählt einmal). Kalendertage zählen immer.
        /// </summary>
        [Theory]
        [InlineData(new string[0], 0, 4, 0)]
        [InlineData(new[] { "11000" }, 0, 4, 2)]
        [InlineData(new[] { "11100", "00111" }, 0, 4, 5)]
        public void Wochenpläne_fehlend_oder_überlappend(string[] pläne, int von, int bis, int erwartet)
        {
            using (Datenbank())
            {
                var montag = Montag();
                int id = LehrerAnlegen("WOC", 4, 2, new DateTime(1980, 1, 1));
                // Rows: no plan gives 0 working days; "11000" gives Monday and Tuesday, 2; "11100"
                // and "00111" share the Wednesday, so 3 + 3 - 1 = 5, not 6.
                foreach (var plan in pläne)
                {
                    Wochenarbeitstage(id, new DateTime(montag.Year, 1, 1), new DateTime(montag.Year, 12, 31), plan);
                }
                Krankmeldung(id, montag.AddDays(von), montag.AddDays(bis));

                var krankmeldung = Neuberechnung(id);

                Assert.Equal(erwartet, krankmeldung.PlausiRelevanteKrankheitstage);
                // The calendar count is always bis - von + 1, here 5, whatever the plans.
                Assert.Equal(bis - von + 1, krankmeldung.MassnahmenRelevanteKrankheitstage);
                // The net count read from the teacher's calendar must agree with the stored
                // working days.
                Assert.Equal(erwartet, Krankheitstage.GetNettoArbeitstage(id, montag.AddDays(von), montag.AddDays(bis)));
            }
        }

        /// <summary>
        /// Nur mit der Id erzeugt, lädt die Krankmeldung auch den gespeicherten Maßnahmenstatus.
        /// </summary>
        [Fact]
        public void Krankmeldung_nur_mit_Id_liefert_den_Maßnahmenstatus()
        {
            using (Datenbank())
            {
                int id = LehrerAnlegen("MST", 4, 2, new DateTime(1980, 1, 1));
                // The value 2 passed here is the measure status that the sick note loaded by id
                // alone must return.
                int krankId = new Lehrerstammdatum().AddLehrterkrankheitstag(Schulnummer, id, 5, Montag(), Montag().AddDays(4), 1, 5, 5, 2, 0, 1);

                Assert.Equal(2, new Lehrerkrankheitstag(krankId).MassnahmenStatus);
            }
        }

        /// <summary>
        /// Das ZfsL eines Lehrers wird gespeichert; ohne Lehrer (Id 0) gibt es nichts zu speichern.
        /// </summary>
        [Fact]
        public void Zfsl_speichern_mit_und_ohne_Lehrer()
        {
            using (Datenbank())
            {
                int id = LehrerAnlegen("ZFS", 4, 1, new DateTime(1980, 1, 1));
                Obmelia.Business.Common.Direkt.SetZfsl(id, 123456);
                Assert.Equal(123456, Obmelia.Business.Common.Direkt.GetZfsl(id));

                // With id 0 the value is not stored, so reading id 0 gives 0 instead of 123456.
                Obmelia.Business.Common.Direkt.SetZfsl(0, 123456);
                Assert.Equal(0, Obmelia.Business.Common.Direkt.GetZfsl(0));
            }
        }

        #endregion
    }
}
