/*
 * Copies the catalog of legal relationships from the data layer into business objects. Each get of
 * RechtsVerhaeltnisseList asks a new FactoryManager for all rows and builds one object per row. It
 * passes all eleven fields in a fixed order: ID, Sort, Kennung, Klartext, the four relevance
 * flags, Gueltig and the validity range.
 */
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Rechtsverhältnisse.
    /// </summary>
    public class RechtsVerhaeltnisManager
    {
        /// <summary>
        /// Liste aller Rechtsverhältnisse; wird bei jedem Zugriff neu geladen.
        /// </summary>
        public IEnumerable<RechtsVerhaeltnis> RechtsVerhaeltnisseList
        {
            get
            {
                var rechtsVerhaeltnisList = new List<RechtsVerhaeltnis>();
                foreach (var r in new FactoryManager().GetRechtsVerhaeltnisManager().FindAll())
                {
                    rechtsVerhaeltnisList.Add(new RechtsVerhaeltnis(r.ID, r.Sort, r.Kennung, r.Klartext, r.Stat_Relevant, r.GM_Relevant,
                        r.BEM_Relevant, r.LFZ_Relevant, r.Gueltig, r.Gueltig_ab, r.Gueltig_bis));
                }
                return rechtsVerhaeltnisList;
            }
        }
    }
}
