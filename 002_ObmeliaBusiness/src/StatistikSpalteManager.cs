using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Statistikspalten (Dauerklassen der Statistiktabelle).
    /// </summary>
    public class StatistikSpalteManager
    {
        /// <summary>
        /// Liste aller Statistikspalten in der Reihenfolge der Datenschicht; Statistikkataloge
        /// rely on that order.
        /// </summary>
        public IEnumerable<StatistikSpalte> StatistikSpaltenList
        {
            get
            {
                var statistikSpaltenList = new List<StatistikSpalte>();
                foreach (var s in new FactoryManager().GetStatistikSpalteManager().FindAll())
                {
                    statistikSpaltenList.Add(new StatistikSpalte(s.ID, s.Bezeichnung, s.VonTage, s.BisTage));
                }
                return statistikSpaltenList;
            }
        }
    }
}
