/*
 * Builds lookup tables from the statistic group and column catalogues, and answers queries on them
 * through static methods. All tables and maxima are static, so every instance shares them. Each
 * static getter creates the first instance on demand, and that instance's constructor fills the
 * tables. While reading the columns, the code also maps each day count to the ID of the column
 * whose day range contains it, up to 100 days. GetGrKl then uses this map to classify a number of
 * sick days. Lookups of unknown IDs return "ungültig" instead of throwing.
 */
namespace Obmelia.Business.Statistiken
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Statistikkataloge
    {
        private static Statistikkataloge instance = null;
        private static int maxKrankheitstage = 0;
        private static int maxId = 1;
        private static int maxGrkl = 0;
        private static Dictionary<int, string> _statistikGruppen = new Dictionary<int, string>();
        private static Dictionary<int, string> _statistikSpalten = new Dictionary<int, string>();
        private static Dictionary<int, int> _grKl = new Dictionary<int, int>();

        /// <summary>
        /// Initialisierung der Statistikkataloge (Gruppen, Spalten)
        /// </summary>
        public Statistikkataloge()
        {
            InitialisierungDictionaries();
        }

        /// <summary>
        /// Dictionary-Listen mit der Verknüpfungen für die Statistik initialisieren
        /// </summary>
        private void InitialisierungDictionaries()
        {
            var statistikGruppenManager = new StatistikGruppeManager();
            var statistikSpaltenManager = new StatistikSpalteManager();

            foreach (var gruppe in statistikGruppenManager.StatistikGruppenList)
            {
                try
                {
                    // Add throws on a duplicate ID. The empty catch keeps the first Bezeichnung
                    // for that ID and moves on to the next group.
                    _statistikGruppen.Add(gruppe.ID, gruppe.Bezeichnung);
                }
                catch (Exception)
                {
                }
            }

            foreach (var spalte in statistikSpaltenManager.StatistikSpaltenList)
            {
                try
                {
                    _statistikSpalten.Add(spalte.ID, spalte.Bezeichnung);
                }
                catch (Exception)
                {
                }

                // Once the mapped maximum has reached 100 days, every later column only gets its
                // name entry. Column 0 never gets a day range.
                if ((maxKrankheitstage >= 100)
                    || (spalte.ID == 0))
                {
                    continue;
                }

                var bis = spalte.BisTage;
                if (bis > maxKrankheitstage)
                {
                    maxKrankheitstage = bis;
                }

                // Day counts above 100 are not mapped. For example, a column 3 covering 21 to 999
                // maps days 21 to 100 and sets maxKrankheitstage to 100, which ends range mapping
                // for every column after it.
                if (bis > 100)
                {
                    bis = 100;
                    maxKrankheitstage = 100;
                }

                // Where ranges overlap, the earlier column keeps the day, because Add throws on
                // the duplicate key. maxId only grows when the range has at least one day.
                for (var i = spalte.VonTage; i <= bis; i++)
                {
                    try
                    {
                        _grKl.Add(i, spalte.ID);
                    }
                    catch (Exception)
                    {
                    }

                    if (maxId < spalte.ID)
                    {
                        maxId = spalte.ID;
                    }
                }

                // Holds the ID of the last column that got past the filter, in list order, not the
                // largest ID.
                maxGrkl = spalte.ID;
            }
        }

        public static string GetStatistikGruppe(int id)
        {
            if (instance == null)
            {
                instance = new Statistikkataloge();
            }

            var grp = "";
            if (!_statistikGruppen.TryGetValue(id, out grp))
            {
                grp = "ungültig";
            }

            return grp;
        }

        public static string GetStatistikSpalte(int id)
        {
            if (instance == null)
            {
                instance = new Statistikkataloge();
            }

            var spl = "";
            if (!_statistikSpalten.TryGetValue(id, out spl))
            {
                spl = "ungültig";
            }

            return spl;
        }

        public static int GetGrKl(int tage)
        {
            if (instance == null)
            {
                instance = new Statistikkataloge();
            }

            int id;
            if (!_grKl.TryGetValue(tage, out id))
            {
                // An unmapped count above the mapped maximum falls into the highest mapped column
                // ID, which is at least 1. With the example above, 150 days gives 3. Unmapped
                // counts at or below the maximum, such as 0 or negatives, give 0.
                if (tage > maxKrankheitstage)
                {
                    id = maxId;
                }
                else
                {
                    id = 0;
                }
            }

            return id;
        }

        public static int GetAnzahlGrKl()
        {
            if (instance == null)
            {
                instance = new Statistikkataloge();
            }

            return maxGrkl;
        }

        public static int GetAnzahlGruppen()
        {
            if (instance == null)
            {
                instance = new Statistikkataloge();
            }

            // Counts distinct group IDs, since duplicates were dropped while loading.
            return _statistikGruppen.Count();
        }
    }
}
