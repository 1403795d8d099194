using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Katalog der Freizeitarten (Ferien, Feiertag, ...).
    /// </summary>
    public class FreizeitArtManager
    {
        /// <summary>
        /// Liste aller Freizeitarten; wird bei jedem Zugriff neu geladen.
        /// </summary>
        public List<FreizeitArt> FreizeitArtList
        {
            get
            {
                var freizeitArtList = new List<FreizeitArt>();
                foreach (var f in new FactoryManager().GetFreizeitArtManager().FindAll())
                {
                    freizeitArtList.Add(new FreizeitArt(f.ID, f.Bezeichnung));
                }
                return freizeitArtList;
            }
        }
    }
}
