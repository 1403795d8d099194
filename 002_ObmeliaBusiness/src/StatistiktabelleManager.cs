/*
 * Turns flat Statistik rows into one Statistiktabelle per group, taken either from stored
 * statistics or from a temporary set built by SummentabellenErstellung. Both list properties go
 * through the same static builder. It sorts the rows by Gruppe and walks them once, collecting
 * values per column in local variables. It emits a table row whenever the group changes, and once
 * more after the loop. Every property read rebuilds the list from scratch.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia.Business.Statistiken;

namespace Obmelia.Business
{
    public class StatistiktabelleManager
    {
        private static StatistiktabelleManager _instance;
        
        /// <summary>
        /// Liste mit Statistiktabellen.
        /// </summary>
        public List<Statistiktabelle> StatistiktabelleList
        {
            get
            {
                return GetStatistiktabelleList();
            }
        }

        public List<Statistiktabelle> StatistiktabelleTempList
        {
            get
            {
                return GetTempStatistiktabelleList();  
            }
        }

        /// <summary>
        /// Creates the instance on the first call and returns it afterwards. The class holds no
        /// per-instance data, so the properties behave the same on any instance.
        /// </summary>
        public static StatistiktabelleManager Instance()
        {
            if (_instance == null)
            {
                _instance = new StatistiktabelleManager();
            }
            return _instance;
        }
        
        private List<Statistiktabelle> GetStatistiktabelleList()
        {
            // StatistikList reads the stored rows through the data layer each time it is accessed.
            var sm = new StatistikManager();

            return GetStatistiktabelleListBasis(sm.StatistikList);

        }
        private List<Statistiktabelle> GetTempStatistiktabelleList()
        {
            var sm = new SummentabellenErstellung();

            // The temporary List<Statistik> goes through the same builder as stored rows, so both
            // properties return identically shaped tables.
            return GetStatistiktabelleListBasis(sm.TempSummentabelleErstellen());

        }

        private static List<Statistiktabelle> GetStatistiktabelleListBasis(List<Statistik> listeStatistiken)
        {
            var statistiktabelleList = new List<Statistiktabelle>();

            // OrderBy is stable, so rows within a group keep their input order. Grouping is by
            // Gruppe alone: rows from different schools with the same Gruppe fall into one table
            // row, which keeps the last Schulnummer seen.
            var statlist = listeStatistiken.OrderBy(st => st.Gruppe);

            // -1 means "no group yet", so the first row does not emit an empty table row. This
            // relies on no real group using -1.
            var previousgroup = -1;

            var schulnr = 0;
            var gruppe = 0;
            var anzahlg = 0;
            var nettotage = 0;
            var tagedamin1 = 0;
            var lehrerdamin1 = 0;
            // The quote strings are never assigned later in the method, so every emitted table row
            // gets empty quotes.
            var quotedamin1 = "";
            var tagedabis3 = 0;
            var lehrerdabis3 = 0;
            var quotedabis3 = "";
            var tagedabis30 = 0;
            var lehrerdabis30 = 0;
            var quotedabis30 = "";
            var tagedamehr30 = 0;
            var lehrerdamehr30 = 0;
            var quotedamehr30 = "";
            foreach (var stat in statlist)
            {
                // On a group change, the previous group's collected values are emitted first and
                // then the counters are reset. The quotes need no reset because they never change.
                if (previousgroup != stat.Gruppe)
                {
                    if (previousgroup != -1)
                    {
                        // The group label is looked up by the group number that was current before
                        // the switch.
                        var statistiktabelle = new Statistiktabelle(schulnr, gruppe, Statistikkataloge.GetStatistikGruppe(gruppe), anzahlg, nettotage, tagedamin1, lehrerdamin1, quotedamin1, tagedabis3, lehrerdabis3, quotedabis3, tagedabis30, lehrerdabis30, quotedabis30, tagedamehr30, lehrerdamehr30, quotedamehr30);
                        statistiktabelleList.Add(statistiktabelle);
                    }
                    anzahlg = 0;
                    nettotage = 0;
                    tagedamin1 = 0;
                    lehrerdamin1 = 0;
                    tagedabis3 = 0;
                    lehrerdabis3 = 0;
                    tagedabis30 = 0;
                    lehrerdabis30 = 0;
                    tagedamehr30 = 0;
                    lehrerdamehr30 = 0;
                }
                schulnr = stat.Schulnummer;
                gruppe = stat.Gruppe;
                previousgroup = gruppe;
                // Example: a group with Spalte 0 (AnzahlLehrer 40, NettoTage 180) and Spalte 3
                // (AnzahlLehrer 5, TagesSumme 62.5) gives AnzahlGesamt 40, NettoUnterrichtsTage
                // 180, LehrerBis30 5 and TageBis30 62, because Convert.ToInt32 rounds half to
                // even. The other bands stay 0. Spalte values outside 0 to 4 are ignored, and a
                // repeated Spalte overwrites the earlier one.
                switch (stat.Spalte)
                {
                    case 0:
                        anzahlg = stat.AnzahlLehrer;
                        nettotage = stat.NettoTage;
                        break;
                    case 1:
                        lehrerdamin1 = stat.AnzahlLehrer;
                        tagedamin1 = System.Convert.ToInt32(stat.TagesSumme);
                        break;
                    case 2:
                        lehrerdabis3 = stat.AnzahlLehrer;
                        tagedabis3 =  System.Convert.ToInt32(stat.TagesSumme);
                        break;
                    case 3:
                        lehrerdabis30 = stat.AnzahlLehrer;
                        tagedabis30 =  System.Convert.ToInt32(stat.TagesSumme);
                        break;
                    case 4:
                        lehrerdamehr30 = stat.AnzahlLehrer;
                        tagedamehr30 =  System.Convert.ToInt32(stat.TagesSumme);
                        break;
                }
            }
            // Emits the last group, which the loop never closes. An empty input skips this step
            // and returns an empty list.
            if (previousgroup != -1)
            {
                var statistiktabelle = new Statistiktabelle(schulnr, gruppe, Statistikkataloge.GetStatistikGruppe(gruppe), anzahlg, nettotage, tagedamin1, lehrerdamin1, quotedamin1, tagedabis3, lehrerdabis3, quotedabis3, tagedabis30, lehrerdabis30, quotedabis30, tagedamehr30, lehrerdamehr30, quotedamehr30);
                statistiktabelleList.Add(statistiktabelle);
            }

            return statistiktabelleList;

        }

    }
}
