/*
 * Reads and adds the links between a measure and a sick-leave period through the data layer. Each
 * get of MaßnahmendetailsList asks a new FactoryManager for all links and copies Id, MaßnahmeId
 * and KrankentageId into one object per link. AddMaßnahmendetails passes both ids down and returns
 * the id the data layer reports.
 */
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Zuordnung von Krankmeldungen zu Maßnahmen.
    /// </summary>
    public class MaßnahmendetailsManager
    {
        private static MaßnahmendetailsManager _instance;

        /// <summary>
        /// Liste aller Zuordnungen.
        /// </summary>
        public List<Maßnahmendetails> MaßnahmendetailsList
        {
            get
            {
                var maßnahmendetailsList = new List<Maßnahmendetails>();
                foreach (var m in new FactoryManager().GetMaßnahmendetailsManager().FindAll())
                {
                    maßnahmendetailsList.Add(new Maßnahmendetails(m.Id, m.MaßnahmeId, m.KrankentageId));
                }
                return maßnahmendetailsList;
            }
        }

        public static MaßnahmendetailsManager Instance()
        {
            // The instance is created on the first call and returned unchanged on every later
            // call.
            return _instance ?? (_instance = new MaßnahmendetailsManager());
        }

        /// <returns>Die ID der neuen Zuordnung.</returns>
        public int AddMaßnahmendetails(int maßnahmeId, int krankentageId)
        {
            return new FactoryManager().GetMaßnahmendetailsManager().Add(maßnahmeId, krankentageId);
        }
    }
}
