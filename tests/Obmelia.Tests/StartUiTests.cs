/*
 * Tests the login hash, the statistics key date, moving the data folder and database backups,
 * mostly against a fresh template copy per test. TestDatenbank and GlobaleEinstellungen set
 * process-wide static state, so the class joins the "Datenbank" xUnit collection and does not run
 * in parallel with the other database test classes. The SetStichtag cases first store a key date
 * through SetzeStichtag.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Threading;
using Obmelia.Business;
using Obmelia.Data.DBManager;
using Obmelia.Ui.Common;
using Obmelia.Ui.ViewModels;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Anmeldung (Sicherheit), Stichtag der Statistik (GlobaleEinstellungen.SetStichtag), Verschieben
    /// und Sichern der Datenbank, je auf einer eigenen Kopie der Vorlage.
    /// </summary>
    [Collection("Datenbank")]
    public class StartUiTests
    {
        /// <summary>
        /// Turns a plain string into a SecureString through NetworkCredential. The empty user name
        /// plays no part; every hash call here takes the password in this form.
        /// </summary>
        private static SecureString Kennwort(string kennwort)
        {
            return new NetworkCredential("", kennwort).SecurePassword;
        }

        /// <summary>
        /// The stored hash is built from "Geheim#12" with "Meier" as salt. A change in letter case
        /// or a different Kennung each gives a different hash, so only the identical pair matches.
        /// </summary>
        [Theory]
        [InlineData("Geheim#12", "Meier", true)]
        [InlineData("geheim#12", "Meier", false)]
        [InlineData("Geheim#12", "Müller", false)]
        public void AnmeldungVergleichtDenMitDerKennungGesalzenenHash(string eingabe, string kennung, bool passt)
        {
            var gespeichert = Sicherheit.GetHash(Kennwort("Geheim#12"), "Meier");
            Assert.Equal(passt, Sicherheit.GetHash(Kennwort(eingabe), kennung) == gespeichert);
        }

        [Fact]
        public void VorlageMeldetAdminMitStartkennwortAn()
        {
            using (new TestDatenbank())
            {
                var admin = new BenutzerManager().GetBenutzerKennung("OBMELIA-Admin");
                // The template stores the admin's hash of "Start#2026", salted with the admin's
                // own Kennung, and has MussAendernPWD set.
                Assert.Equal(admin.Kennwort, Sicherheit.GetHash(Kennwort("Start#2026"), admin.Benutzerkennung));
                Assert.True(admin.MussAendernPWD);
            }
        }

        [Fact]
        public void ChangePasswordSpeichertNeuenHashUndHebtZwangAuf()
        {
            using (new TestDatenbank())
            {
                string neuerHash;
                // The new hash is both stored and returned through the out parameter. The next
                // lines check that it equals a fresh GetHash with the same salt and that the
                // change flag is cleared.
                Assert.True(Sicherheit.ChangePassword("OBMELIA-Admin", Kennwort("Neu#2026x"), out neuerHash));

                var admin = new BenutzerManager().GetBenutzerKennung("OBMELIA-Admin");
                Assert.Equal(Sicherheit.GetHash(Kennwort("Neu#2026x"), "OBMELIA-Admin"), neuerHash);
                Assert.Equal(neuerHash, admin.Kennwort);
                Assert.False(admin.MussAendernPWD);
            }
        }

        [Fact]
        public void ChangePasswordFuerUnbekanntenBenutzerScheitert()
        {
            using (new TestDatenbank())
            {
                string neuerHash;
                // An unknown Kennung makes ChangePassword return false, and the out value is still
                // assigned, as an empty string.
                Assert.False(Sicherheit.ChangePassword("Niemand", Kennwort("Neu#2026x"), out neuerHash));
                Assert.Equal("", neuerHash);
            }
        }

        /// <summary>
        /// Eight characters with upper case, lower case and a digit pass, and so does lower case
        /// plus "!". Seven characters fail, and so do eight lowercase letters. Lower case plus "ä"
        /// fails, so the umlaut does not count as a second group.
        /// </summary>
        [Theory]
        [InlineData("Abcdefg1", true)]
        [InlineData("Abcdef1", false)]
        [InlineData("abcdefgh", false)]
        [InlineData("abcdefg!", true)]
        [InlineData("abcdefgä", false)]
        public void IsSecurePasswordVerlangtAchtZeichenAusZweiGruppen(string kennwort, bool sicher)
        {
            Assert.Equal(sicher, Sicherheit.IsSecurePassword(kennwort));
        }

        /// <summary>
        /// Setzt den gespeicherten und den geladenen Stichtag wie LoadEigenschaften.
        /// </summary>
        private static void SetzeStichtag(DateTime stichtag)
        {
            // Reads the settings record, changes only the key date and writes the record back, so
            // the template's other settings stay as they are.
            var manager = new EinstellungManager();
            var einstellung = manager.GetEinstellung();
            einstellung.ErhebungsStichtag = stichtag;
            manager.UpdateEinstellung(einstellung);
            // The static copy is set too, so code reading GlobaleEinstellungen sees the same date
            // as the database.
            GlobaleEinstellungen.ErhebungsStichtag = stichtag;
        }

        [Fact]
        public void SetStichtagNormalesJahrNimmtVorjahrAlsZeitraum()
        {
            using (new TestDatenbank())
            {
                SetzeStichtag(new DateTime(2026, 10, 15));

                // Starting from 15 Oct 2026, the call keeps day and month and takes the year 2027.
                // The stored period becomes the whole previous year, 1 Jan to 31 Dec 2026.
                Assert.Equal(new DateTime(2027, 10, 15), GlobaleEinstellungen.SetStichtag(2027, false, false));

                var einstellung = new EinstellungManager().GetEinstellung();
                Assert.Equal(new DateTime(2027, 10, 15), einstellung.ErhebungsStichtag);
                Assert.Equal(new DateTime(2026, 1, 1), einstellung.ErhebungszeitraumBegin);
                Assert.Equal(new DateTime(2026, 12, 31), einstellung.ErhebungszeitraumEnde);
            }
        }

        [Theory]
        [InlineData(2027, 28)]
        [InlineData(2028, 29)]
        public void SetStichtagSchalttagWirdImGemeinjahrDer28(int jahr, int tag)
        {
            using (new TestDatenbank())
            {
                // A key date of 29 Feb becomes 28 Feb in 2027, which has no leap day, and stays 29
                // Feb in 2028.
                SetzeStichtag(new DateTime(2024, 2, 29));

                Assert.Equal(new DateTime(jahr, 2, tag), GlobaleEinstellungen.SetStichtag(jahr, false, false));
                Assert.Equal(new DateTime(jahr, 2, tag), new EinstellungManager().GetEinstellung().ErhebungsStichtag);
            }
        }

        [Fact]
        public void SetStichtagSchulauflösungNimmtErstenJanuarDesFolgejahres()
        {
            using (new TestDatenbank())
            {
                // With the second flag set, the call for 2026 returns 1 Jan 2027. The period ends
                // on 31 Dec 2026 and begins on 1 Jan of the current calendar year.
                Assert.Equal(new DateTime(2027, 1, 1), GlobaleEinstellungen.SetStichtag(2026, true, false));

                var einstellung = new EinstellungManager().GetEinstellung();
                Assert.Equal(new DateTime(2027, 1, 1), einstellung.ErhebungsStichtag);
                Assert.Equal(new DateTime(DateTime.Now.Year, 1, 1), einstellung.ErhebungszeitraumBegin);
                Assert.Equal(new DateTime(2026, 12, 31), einstellung.ErhebungszeitraumEnde);
            }
        }

        [Fact]
        public void SetStichtagProbeerhebungEndetAmLetztenFebruartag()
        {
            using (new TestDatenbank())
            {
                SetzeStichtag(new DateTime(2026, 10, 15));
                var jahr = DateTime.Now.Year;

                // With the third flag set, the call returns 29 Aug of the current year and leaves
                // the stored key date at 15 Oct 2026. Only the period changes, to 1 Jan through
                // the last day of February of that year.
                Assert.Equal(new DateTime(jahr, 8, 29), GlobaleEinstellungen.SetStichtag(2026, false, true));

                var einstellung = new EinstellungManager().GetEinstellung();
                Assert.Equal(new DateTime(2026, 10, 15), einstellung.ErhebungsStichtag);
                Assert.Equal(new DateTime(jahr, 1, 1), einstellung.ErhebungszeitraumBegin);
                Assert.Equal(new DateTime(jahr, 2, DateTime.IsLeapYear(jahr) ? 29 : 28), einstellung.ErhebungszeitraumEnde);
            }
        }

        [Fact]
        public void AktuellesCommandLiestDieOffenenMaßnahmenJeArt()
        {
            using (new TestDatenbank())
            {
                var start = new StartViewModel(0);
                // Clearing the list first means the assertions can only pass if the command fills
                // it again.
                start.OffeneMaßnahmen = null;

                start.AktuellesCommand.Execute(null);

                // The types are sorted so the command's order does not matter. In the fresh
                // template, each of the three kinds counts zero.
                Assert.Equal(new[] { "BEM-Maßnahme(n)", "Gesundmeldung(en)", "Lohnfortzahlungsmaßnahme(n)" },
                    start.OffeneMaßnahmen.Select(m => m.Typ).OrderBy(t => t).ToArray());
                Assert.All(start.OffeneMaßnahmen, m => Assert.Equal(0, m.Anzahl));
            }
        }

        [Fact]
        public void VerschiebenAusDemProgrammordnerMitDokumentenVerbindetMitDerKopie()
        {
            using (var db = new TestDatenbank())
            {
                Directory.CreateDirectory(Path.Combine(db.Ordner, "Dokumente"));
                var ziel = Directory.CreateDirectory(Path.Combine(db.Ordner, "Daten")).FullName;
                GlobaleEinstellungen.ProgrammPfad = db.Ordner;
                string meldung;

                // A result of 0 is expected. The connection string then points at OBMELIA.mdb in
                // the target folder, and reading the template's school number through it shows the
                // copy is in use.
                Assert.Equal(0, GlobaleEinstellungen.DatenVezeichnisVerschieben(db.Ordner, ziel, out meldung));

                Assert.Equal(string.Format(AccessDB.AccessOleDbConnectionStringFormat, Path.Combine(ziel, "OBMELIA.mdb")),
                    GlobaleEinstellungen.Connectionstring);
                Assert.Equal(188888, new EinstellungManager().GetEinstellung().SchulNummer);
            }
        }

        [Fact]
        public void VerschiebenInEinenOrdnerMitDatenbankVerschiebtNichts()
        {
            using (var db = new TestDatenbank())
            {
                var ziel = Directory.CreateDirectory(Path.Combine(db.Ordner, "Daten")).FullName;
                File.Copy(Path.Combine(db.Ordner, "OBMELIA.mdb"), Path.Combine(ziel, "OBMELIA.mdb"));
                GlobaleEinstellungen.ProgrammPfad = AppContext.BaseDirectory;
                string meldung;

                // Here the target already holds an OBMELIA.mdb and the source is not the program
                // folder. The call returns 4, and GPCTABS.mdb still in the source folder shows
                // nothing was moved.
                Assert.Equal(4, GlobaleEinstellungen.DatenVezeichnisVerschieben(db.Ordner, ziel, out meldung));
                Assert.True(File.Exists(Path.Combine(db.Ordner, "GPCTABS.mdb")));
            }
        }

        [Fact]
        public void ZweiSicherungenEinesTagesSindZweiDateienMitDemJeweiligenStand()
        {
            using (var db = new TestDatenbank())
            {
                GlobaleEinstellungen.DatenbankPfad = db.Ordner;
                GlobaleEinstellungen.SicherungsPfad = Path.Combine(db.Ordner, "Sicherung");
                Sicherung.DatenbankSichern();
                // Waits over a second so the two backups fall in different seconds; the test
                // expects two files.
                Thread.Sleep(1100);
                SetzeStichtag(new DateTime(2026, 3, 3));
                Sicherung.DatenbankSichern();

                var sicherungen = Directory.GetFiles(GlobaleEinstellungen.SicherungsPfad).OrderBy(f => f).ToArray();
                Assert.Equal(2, sicherungen.Length);
                // Pointing the data settings at the name-sorted last file makes the next
                // EinstellungManager read from it. Finding 3 Mar 2026 there shows the second
                // backup holds the changed state.
                Obmelia.Data.Properties.Settings.Default["OBMELIAConnectionString"] =
                    string.Format(AccessDB.AccessOleDbConnectionStringFormat, sicherungen[1]);
                Assert.Equal(new DateTime(2026, 3, 3), new EinstellungManager().GetEinstellung().ErhebungsStichtag);
            }
        }
    }
}
