using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Obmelia.Business;
using Obmelia.Business.Statistiken;
using Obmelia.Ui.Common;
using Obmelia.Ui.ViewModels;
using Xunit;

namespace Obmelia.Tests
{
    /// <summary>
    /// Import, measures and statistics screens, through the Business calls their view models make
    /// and the UI classes that run without WPF.
    /// </summary>
    [Collection("Datenbank")]
    public class AuswertungUiTests
    {
        /// <summary>
        /// The import tool leaves one row per run in Importe, unchecked (as stubs/GPCIO writes it);
        /// only an unchecked row makes the import screen go on to the check.
        /// </summary>
        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void ImportZeileMeldetNeueDatenNurUngeprüft(int geprüft, bool neueDaten)
        {
            using (var db = new TestDatenbank())
            {
                Assert.False(ImportSchnittstelle.SindNeueDatenImportiert());

                using (var connection = new SqliteConnection("Data Source=" + Path.Combine(db.Ordner, "OBMELIA.mdb")))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = "INSERT INTO Importe (Importdatum, Importtabelle, Geprüft) VALUES (@importdatum, @importtabelle, @geprueft)";
                    command.Parameters.AddWithValue("@importdatum", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    command.Parameters.AddWithValue("@importtabelle", 1);
                    command.Parameters.AddWithValue("@geprueft", geprüft);
                    command.ExecuteNonQuery();
                }

                Assert.Equal(neueDaten, ImportSchnittstelle.SindNeueDatenImportiert());
            }
        }

        /// <summary>
        /// The row's done button stores the measure as done; the list's done/open filter then
        /// shows it only among the done ones.
        /// </summary>
        [Fact]
        public void MaßnahmeÜberDieZeileErledigtWirdGespeichertUndGefiltert()
        {
            using (var db = new TestDatenbank())
            {
                int lehrer = new LehrerstammdatumManager().AddLehrerstammdatum(188888, "Muster, Erika", "MUS", new DateTime(1970, 5, 1), 4, 2, "", 0, false, false, false, 0, 0, "");
                int id = new MaßnahmenübersichtManager().AddMaßnahmenübersicht(188888, lehrer, false, 2, DateTime.Today);

                var liste = new MaßnahmenübersichtListViewModel(0);
                liste.MaßnahmenübersichtList.Single(m => m.Id == id).MaßnahmeErledigtCommand.Execute(null);

                Assert.True(new MaßnahmenübersichtManager().GetMaßnahmenübersicht(id).Erledigt);
                liste.FilterErledigt = 2;
                Assert.DoesNotContain(liste.MaßnahmenübersichtList, m => m.Id == id);
                liste.FilterErledigt = 1;
                Assert.True(liste.MaßnahmenübersichtList.Single(m => m.Id == id).Erledigt);
            }
        }

        /// <summary>
        /// The statistics list shows StatistiktabelleManager's rows: one per group, each holding
        /// the cells SummentabelleErstellen stored for that group.
        /// </summary>
        [Fact]
        public void StatistiklisteZeigtDieGespeichertenSummen()
        {
            using (var db = new TestDatenbank())
            {
                // Survey period of the template: 01.08.2026 to 31.07.2027.
                int lehrer = new LehrerstammdatumManager().AddLehrerstammdatum(188888, "Muster, Erika", "MUS", new DateTime(1970, 5, 1), 4, 2, "", 0, false, false, false, 0, 0, "");
                var lehrkraft = new Lehrerstammdatum();
                lehrkraft.AddWochenarbeitstag(188888, lehrer, new DateTime(2026, 8, 1), new DateTime(2027, 7, 31), true, true, true, true, true, false, 0);
                lehrkraft.AddLehrterkrankheitstag(188888, lehrer, 5, new DateTime(2026, 9, 7), new DateTime(2026, 9, 11), 1, 5, 5, 0, 0, 1);
                new SummentabellenErstellung().SummentabelleErstellen(false);

                var gespeichert = new StatistikManager().StatistikList;
                var zeilen = StatistiktabelleManager.Instance().StatistiktabelleList;

                Assert.Equal(gespeichert.Select(s => s.Gruppe).Distinct().OrderBy(g => g), zeilen.Select(z => z.Gruppe));
                Assert.Equal(1, zeilen.Single(z => z.Gruppe == 0).AnzahlGesamt);
                Assert.Equal(5, zeilen.Single(z => z.Gruppe == 0).TageBis30);
                foreach (var s in gespeichert)
                {
                    var z = zeilen.Single(r => r.Gruppe == s.Gruppe);
                    int[] werte = { z.AnzahlGesamt, z.LehrerMin1, z.LehrerBis3, z.LehrerBis30, z.LehrerÜber30 };
                    int[] tage = { z.TageMin1, z.TageMin1, z.TageBis3, z.TageBis30, z.TageÜber30 };
                    Assert.Equal(s.AnzahlLehrer, werte[s.Spalte]);
                    Assert.Equal(s.TagesSumme, tage[s.Spalte]);
                    Assert.Equal(s.NettoTage, z.NettoUnterrichtsTage);
                }
            }
        }
    }
}
