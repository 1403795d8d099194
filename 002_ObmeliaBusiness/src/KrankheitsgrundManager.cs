/*
 * Maps each data-layer Krankheitsgrund row into a business Krankheitsgrund, passing all twelve
 * fields unchanged in constructor order.
 */
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Krankheitsgründe (Abwesenheitsarten).
    /// </summary>
    public class KrankheitsgrundManager
    {
        /// <summary>
        /// Liste aller Krankheitsgründe; wird bei jedem Zugriff neu geladen.
        /// </summary>
        public IEnumerable<Krankheitsgrund> KrankheitsgruendeList
        {
            get
            {
                // The list is filled eagerly, so callers get a finished snapshot rather than a
                // deferred query; it stays empty when FindAll returns no rows.
                var krankheitsgrundList = new List<Krankheitsgrund>();
                foreach (var k in new FactoryManager().GetKrankheitsgrundManager().FindAll())
                {
                    krankheitsgrundList.Add(new Krankheitsgrund(k.ID, k.Sort, k.Kennung, k.Klartext, k.Stat_Relevant, k.GM_Relevant,
                        k.BEM_Relevant, k.LFZ_Relevant, k.RV_Kennungen, k.Gueltig, k.Gueltig_ab, k.Gueltig_bis));
                }
                return krankheitsgrundList;
            }
        }
    }
}
