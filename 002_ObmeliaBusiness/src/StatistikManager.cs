/*
 * Business wrapper over the data layer's statistics manager: it adds one row, deletes rows, or
 * reads all rows as Statistik objects. Each call creates a new FactoryManager, so no state is
 * shared between calls.
 */
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    public class StatistikManager
    {
        /// <summary>
        /// Liste alle Statistiken. Wird nur mit Einträge gefüllt, wenn der Prozess
        /// zum Ermitteln der Statistiken ausgeführt wurde.
        /// </summary>
        public List<Statistik> StatistikList
        {
            get
            {
                return GetStatistikList();
            }
        }

        /// <summary>
        /// Neuen Statistik-Datensatz zum Tabelle der Statistiken hinzufügen.
        /// </summary>
        /// <returns>Die möglicherweise automatisch erzeugte ID.</returns>
        public int AddStatistik(int schulnummer,int gruppe,int spalte,int anzahlLehrer,double tagesSumme,int nettoTage,double quote)
        {
            var sm = new FactoryManager().GetStatistikManager();

            // The id comes straight from the data layer's Add. This class does not validate any of
            // the values.
            var id = sm.Add(schulnummer, gruppe, spalte, anzahlLehrer, tagesSumme, nettoTage, quote);

            return id;
        }

        public void DeleteStatistiken()
        {
            var sm = new FactoryManager().GetStatistikManager();
            // Delete takes no arguments; the data layer decides which rows it removes.
            sm.Delete();
        }

        private List<Statistik> GetStatistikList()
        {
            var statistikList = new List<Statistik>();

            var sm = new FactoryManager().GetStatistikManager();

            var stat = sm.FindAll();

            foreach (var statistikData in stat)
            {
                // The .Value calls mean AnzahlLehrer and TagesSumme are nullable in the data row.
                // A null in either throws InvalidOperationException and aborts the whole list.
                // TagesSumme is then cast to double.
                var statistikBusiness = new Statistik(statistikData.Schulnummer, statistikData.Gruppe, statistikData.Spalte,
                                                      statistikData.AnzahlLehrer.Value,
                                                      (double)statistikData.TagesSumme.Value, statistikData.NettoTage,statistikData.Quote);
                statistikList.Add(statistikBusiness);
            }

            return statistikList;

        }
    }
}
