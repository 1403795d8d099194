using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Statistikgruppen (Zeilen der Statistiktabelle).
    /// </summary>
    public class StatistikGruppeManager
    {
        /// <summary>
        /// Liste aller Statistikgruppen in der Reihenfolge der Datenschicht.
        /// </summary>
        public IEnumerable<StatistikGruppe> StatistikGruppenList
        {
            get
            {
                var statistikGruppenList = new List<StatistikGruppe>();
                foreach (var g in new FactoryManager().GetStatistikGruppeManager().FindAll())
                {
                    statistikGruppenList.Add(new StatistikGruppe(g.ID, g.Bezeichnung));
                }
                return statistikGruppenList;
            }
        }
    }
}
