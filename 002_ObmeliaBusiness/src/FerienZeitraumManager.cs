using System;
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Zugriff auf die Ferienzeiträume der Schule; nichts wird zwischengespeichert.
    /// </summary>
    public class FerienZeitraumManager
    {
        private static FerienZeitraumManager _instance;

        /// <summary>
        /// Liste aller Ferienzeiträume.
        /// </summary>
        public List<FerienZeitraum> FerienZeitraumList
        {
            get { return ToFerienZeitraumList(new FactoryManager().GetFerienZeitraumManager().FindAll()); }
        }

        /// <summary>
        /// Lazy singleton; not synchronised, so two threads could each create an instance.
        /// </summary>
        public static FerienZeitraumManager Instance()
        {
            return _instance ?? (_instance = new FerienZeitraumManager());
        }

        /// <summary>
        /// Ferienzeiträume, die den Zeitraum von beginn bis ende berühren.
        /// </summary>
        public IEnumerable<FerienZeitraum> GetFerienZeitraeumeByZeitraum(DateTime beginn, DateTime ende)
        {
            return ToFerienZeitraumList(new FactoryManager().GetFerienZeitraumManager().FindByZeitraum(beginn, ende));
        }

        /// <returns>Die ID des neuen Ferienzeitraums.</returns>
        public int AddFerienZeitraum(int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung)
        {
            return new FactoryManager().GetFerienZeitraumManager().Add(schulnummer, beginn, ende, freizeitArt, iD_Tabs, beschreibung);
        }

        public void UpdateFerienZeitraum(FerienZeitraum f)
        {
            new FactoryManager().GetFerienZeitraumManager().Update(f.Id, f.Schulnummer, f.Beginn, f.Ende, f.FreizeitArt, f.ID_Tabs, f.Beschreibung);
        }

        public void DeleteFerienZeitraum(int id)
        {
            new FactoryManager().GetFerienZeitraumManager().Delete(id);
        }

        /// <summary>
        /// Beginn and Ende are read with .Value; a missing Schulnummer or ID_Tabs becomes 0.
        /// </summary>
        private static List<FerienZeitraum> ToFerienZeitraumList(List<FerienZeitRaum> ferienZeitRaeume)
        {
            var ferienZeitraumList = new List<FerienZeitraum>();
            foreach (var f in ferienZeitRaeume)
            {
                ferienZeitraumList.Add(new FerienZeitraum(f.Id, f.Schulnummer.GetValueOrDefault(), f.Beginn.Value, f.Ende.Value, f.FreizeitArt, f.ID_Tabs.GetValueOrDefault(), f.Beschreibung));
            }
            return ferienZeitraumList;
        }
    }
}
