/*
 * Runs the Data-layer managers from FactoryManager against the template database, one fresh
 * TestDatenbank per test, the same way Business calls them. Each test creates rows through Add and
 * checks the returned Id. It then changes the rows through Update or raw SQL, reads them back
 * through a different finder or a joined query, and often ends with Delete. Most tests first need
 * a teacher, so they call NeueLehrkraft and pass its Id on to the period, weekly-plan and measure
 * managers. The shared "Datenbank" collection keeps these tests from running in parallel with
 * others in that collection.
 */
using System;
using System.Linq;
using Obmelia.Data;
using Obmelia.Data.DBManager;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Die Datenschicht über FactoryManager, wie Business sie aufruft, auf einer Kopie der Vorlage.
    /// </summary>
    [Collection("Datenbank")]
    public class DataTests
    {
        /// <summary>
        /// Inserts a teacher for school 188888 with fixed data and returns the new Id from Add;
        /// only the name and rvId vary, so tests that need two teachers tell them apart by name.
        /// </summary>
        private static int NeueLehrkraft(FactoryManager fac, string name, int rvId)
        {
            return fac.GetLehrerstammdatumManager().Add(188888, name, "KZ", new DateTime(1980, 5, 1), 4, rvId, "", 0,
                false, false, false, 180, (byte)46, "4711");
        }

        [Fact]
        public void LehrkraftWirdAngelegtGefundenGeaendertUndGeloescht()
        {
            // Each test works on its own copy of the template, so rows added here are not seen by
            // the other tests.
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var m = fac.GetLehrerstammdatumManager();
                var id = NeueLehrkraft(fac, "Muster", 2);
                Assert.True(id > 0);
                // FindByLehrerIdExt returns a sequence, and Single also proves that exactly one
                // row has the new Id.
                Assert.Equal("Muster", m.FindByLehrerIdExt(id).Single().Lehrername);

                // Update takes the Id first and then the same fields in the same order as Add;
                // every field is given a new value, so the reads below show that Update reached
                // the row.
                m.Update(id, 188888, "Beispiel", "BS", new DateTime(1981, 6, 2), 3, 5, "P1", 1, true, false, true, 170, (byte)45, "4712");
                var l = m.FindAll().Single(x => x.Id == id);
                Assert.Equal("Beispiel", l.Lehrername);
                Assert.Equal(new DateTime(1981, 6, 2), l.Geburtsdatum);
                Assert.Equal(5, l.RV_Id);
                // HatGesundMeldung is a nullable bool, so .Value would throw if the column came
                // back null.
                Assert.True(l.HatGesundMeldung.Value);
                Assert.Equal((byte)45, l.Stichtagsalter);

                m.Delete(id);
                Assert.DoesNotContain(m.FindAll(), x => x.Id == id);
            }
        }

        [Fact]
        public void KrankheitszeitraumWirdAngelegtGeaendertGefundenUndGeloescht()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                var m = fac.GetLehrerkrankheitstagManager();
                // Adds a period from 7 to 11 Sept 2026 for the teacher created just before; Add
                // returns the new period's Id.
                var id = m.Add(188888, lehrerId, 5, new DateTime(2026, 9, 7), new DateTime(2026, 9, 11), 2, 5, 5, 0, 0, 1);
                Assert.True(id > 0);

                // Update takes no teacher Id, so the period stays linked to lehrerId; the finder
                // below and FindByLehrerkrankheitstag confirm that from both sides.
                m.Update(id, 188888, 3, new DateTime(2026, 9, 7), new DateTime(2026, 9, 9), 1, 3, 3, 0, 10, 2);
                var k = m.FindByLehrerstammdatum(lehrerId).Single();
                Assert.Equal(id, k.Id);
                Assert.Equal(new DateTime(2026, 9, 9), k.DatumEnde);
                Assert.Equal(1, k.AbwArt);
                Assert.Equal(10, k.PlausiStatus);
                Assert.Equal(2, k.LfdNr);
                // Reverse lookup from the period's Id back to the teacher it belongs to.
                Assert.Equal(lehrerId, fac.GetLehrerstammdatumManager().FindByLehrerkrankheitstag(id).Id);

                m.Delete(id);
                Assert.Empty(m.FindByLehrerstammdatum(lehrerId));
            }
        }

        [Fact]
        public void KrankheitszeitraumOhneLfdNrWirdMitMinusEinsGefunden()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var m = fac.GetLehrerkrankheitstagManager();
                var id = m.Add(188888, NeueLehrkraft(fac, "Muster", 2), 5, new DateTime(2026, 9, 7), new DateTime(2026, 9, 11), 2, 5, 5, 0, 0, 1);
                string error;
                // Sets LfdNr to NULL with raw SQL through UpdateDb.RunCmd, which reports success
                // as a bool and passes any message out in error, so the test can see how Find
                // reads a NULL column.
                Assert.True(UpdateDb.RunCmd("UPDATE Lehrerkrankheitstage SET LfdNr=NULL WHERE Id=" + id, out error));

                // Find reads a NULL LfdNr as -1.
                Assert.Equal(-1, m.Find(id).LfdNr);
            }
        }

        [Fact]
        public void WochenarbeitstageWerdenAngelegtGeaendertGefundenUndGeloescht()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                var m = fac.GetWochenarbeitstagManager();
                // The last argument is the plausibility status: 0 here and 100 after Update, which
                // PlausiStatus then shows.
                var id = m.Add(188888, lehrerId, new DateTime(2026, 8, 1), new DateTime(2026, 12, 31), true, true, true, true, true, false, 0);
                Assert.True(id > 0);

                m.Update(id, 188888, new DateTime(2026, 8, 1), new DateTime(2027, 1, 31), true, false, true, false, true, false, 100);
                var w = m.FindByLehrerstammdatum(lehrerId).Single();
                Assert.Equal(new DateTime(2027, 1, 31), w.DatumEnde);
                Assert.False(w.Di.Value);
                Assert.Equal(100, w.PlausiStatus);
                // Asked with 1 Feb 2027, the query returns the period's end of 31 Jan 2027; asked
                // with 31 Jan itself, it returns null, so an end date counts only if it lies
                // strictly before the given date.
                Assert.Equal(new DateTime(2027, 1, 31), m.ScalarQueryLetztesVorherigesDatum(lehrerId, new DateTime(2027, 2, 1)));
                Assert.Null(m.ScalarQueryLetztesVorherigesDatum(lehrerId, new DateTime(2027, 1, 31)));

                m.Delete(id);
                Assert.Empty(m.FindByLehrerstammdatum(lehrerId));
            }
        }

        [Fact]
        public void UeberlappungZaehltAndereZeitraeumeAberNichtDenZeitraumSelbst()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                var m = fac.GetLehrerkrankheitstagManager();
                var id = m.Add(188888, lehrerId, 5, new DateTime(2026, 3, 10), new DateTime(2026, 3, 14), 2, 5, 5, 0, 0, 1);
                var q = fac.GetQueryManager();
                // The stored period runs 10–14 March and the query range 14–20 March, so the two
                // share only the 14th, and that already counts as overlap; 0 as the first argument
                // excludes no period, giving 1.
                Assert.Equal(1, q.AnzahlÜberlappenderZeiträume(0, lehrerId, new DateTime(2026, 3, 14), new DateTime(2026, 3, 20)));
                // Passing the period's own Id excludes it from the count, so a period is not
                // counted as overlapping itself: 0.
                Assert.Equal(0, q.AnzahlÜberlappenderZeiträume(id, lehrerId, new DateTime(2026, 3, 14), new DateTime(2026, 3, 20)));
            }
        }

        [Fact]
        public void OffeneMassnahmenZaehlenLehrkraftUeber42Tagen()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                var gesundId = NeueLehrkraft(fac, "Gesund", 2);
                // Both teachers get the same 60-day period from 70 to 10 days ago, and the two
                // rows differ only in 43 versus 42 in the next two arguments; the dates are
                // relative to today, so the period lies in the past.
                fac.GetLehrerkrankheitstagManager().Add(188888, lehrerId, 60, DateTime.Today.AddDays(-70), DateTime.Today.AddDays(-10), 2, 43, 43, 0, 0, 1);
                fac.GetLehrerkrankheitstagManager().Add(188888, gesundId, 60, DateTime.Today.AddDays(-70), DateTime.Today.AddDays(-10), 2, 42, 42, 0, 0, 1);

                // Single picks the one summary row whose Typ is the BEM text; its count of 1 means
                // 43 days qualify and 42 do not.
                var bem = fac.GetQueryManager().FindAllOffeneMaßnahmen().Single(o => o.Typ == "BEM-Maßnahme(n)");
                Assert.Equal(1, bem.Anzahl);
                // GetTage returns the 43 stored with the teacher's period.
                Assert.Equal(43, fac.GetBEMRelevantManager().GetTage(lehrerId));
            }
        }

        [Fact]
        public void HistorieKommtMitDemNamenDesBenutzersZurueck()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                // Historie.Benutzer is static state that is read when the entry is written;
                // setting it to user 1 lets the query return that user's names from the template.
                Historie.Benutzer = 1;
                fac.GetHistorieManager().Add("Lehrkraft angelegt", "KZ", 1);

                // Single also shows that the template copy holds no other history rows.
                var h = fac.GetQueryManager().FindAllHistorie().Single();
                Assert.Equal("OBMELIA-Admin", h.User);
                Assert.Equal("Administrator", h.Nachname);
                // The text passed to Add comes back as AlterWert, and the last argument, 1, comes
                // back as Aktion.
                Assert.Equal("Lehrkraft angelegt", h.AlterWert);
                Assert.Equal(1, h.Aktion);
            }
        }

        [Fact]
        public void StatistikWirdDurchDeleteQueryUndAddErsetzt()
        {
            using (new TestDatenbank())
            {
                var m = new FactoryManager().GetStatistikManager();
                m.Add(188888, 0, 0, 10, 55.5, 1800, 3.08);
                m.Add(188888, 1, 0, 6, 30, 1000, 3.0);
                // Delete takes no arguments and clears the earlier rows, so only the row added
                // after it is left for FindAll.
                m.Delete();
                m.Add(188888, 2, 4, 4, 25.5, 800, 3.19);

                var s = m.FindAll().Single();
                Assert.Equal(2, s.Gruppe);
                Assert.Equal(4, s.AnzahlLehrer);
                Assert.Equal(25.5, s.TagesSumme);
                // Double values such as 25.5 and 3.19 come back exactly as they were stored.
                Assert.Equal(3.19, s.Quote);
            }
        }

        [Fact]
        public void StatusZeigtKrankheitPlausiFehlerUndOffeneMassnahmen()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                // The period runs from yesterday to tomorrow, so it covers today and the teacher
                // counts as currently ill (Krank 1); the status row reports 3 total days, 2
                // working days, 3 BEM-relevant days and plausibility status 10 from this call.
                fac.GetLehrerkrankheitstagManager().Add(188888, lehrerId, 3, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), 2, 2, 3, 0, 10, 1);
                // A weekly plan with status 0, which gives PLStatusWochenarbeitstage 0 and
                // AnzahlWochenarbeitstage 1.
                fac.GetWochenarbeitstagManager().Add(188888, lehrerId, new DateTime(2026, 8, 1), new DateTime(2027, 7, 31), true, true, true, true, true, false, 0);
                // One measure for the teacher, which is reported as AnzahlOM 1.
                fac.GetMaßnahmenübersichtManager().Add(188888, lehrerId, false, 2, DateTime.Today);

                // FindStatusById combines the teacher's periods, weekly plans and measures into
                // one row of counts and statuses.
                var s = fac.GetLehrerstammdatumMitStatusManager().FindStatusById(lehrerId);
                Assert.Equal(10, s.PLStatusLehrerkrankheitstage);
                Assert.Equal(0, s.PLStatusWochenarbeitstage);
                Assert.Equal(3, s.KrankGesamttage);
                Assert.Equal(2, s.KrankArbeitstage);
                Assert.Equal(1, s.AnzahlKrankheitstage);
                Assert.Equal(1, s.AnzahlWochenarbeitstage);
                Assert.Equal(3, s.BEMrelevanteTage);
                Assert.Equal(1, s.Krank);
                Assert.Equal(1, s.AnzahlOM);
            }
        }

        [Fact]
        public void DeleteMassnahmeLoeschtAlleDetailsDerMassnahme()
        {
            using (new TestDatenbank())
            {
                var fac = new FactoryManager();
                var lehrerId = NeueLehrkraft(fac, "Muster", 2);
                // Maßnahmenart 2 and the teacher's RV 2 come back as their catalogue texts from
                // the template in the joined row below.
                var maßnahmeId = fac.GetMaßnahmenübersichtManager().Add(188888, lehrerId, false, 2, DateTime.Today);
                var d = fac.GetMaßnahmendetailsManager();
                d.Add(maßnahmeId, 11);
                d.Add(maßnahmeId, 12);
                Assert.Equal(2, d.FindMaßnahmenById(maßnahmeId).Count);
                var ml = fac.GetMaßnahmenübersichtMitLehrerdatenManager().FindAll().Single();
                Assert.Equal("BEM", ml.BezeichnungMaßnahmenart);
                Assert.Equal("Beamte/r auf Lebenszeit", ml.BezeichnungRechtsverhältnis);

                // DeleteMaßnahme takes the measure Id and removes both detail rows at once.
                d.DeleteMaßnahme(maßnahmeId);
                Assert.Empty(d.FindMaßnahmenById(maßnahmeId));
            }
        }
    }
}
