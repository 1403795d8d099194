using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Maßnahmenarten.
    /// </summary>
    public class MaßnahmenartManager
    {
        /// <summary>
        /// Liste aller Maßnahmenarten; wird bei jedem Zugriff neu geladen.
        /// </summary>
        public List<Maßnahmenart> MaßnahmenartList
        {
            get
            {
                var maßnahmenartList = new List<Maßnahmenart>();
                foreach (var m in new FactoryManager().GetMaßnahmenartManager().FindAll())
                {
                    maßnahmenartList.Add(new Maßnahmenart(m.ID, m.Bezeichnung));
                }
                return maßnahmenartList;
            }
        }
    }
}
