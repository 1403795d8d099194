/*
 * Declares the link records between a measure id and a sick-day id, with per-link and per-measure
 * deletes.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IMaßnahmendetailsManager
    {
        int Add(int maßnahmeId, int krankentageId);
        void Delete(int id);
        /// <summary>
        /// Deletes by measure id, while Delete takes the id of the link record itself.
        /// </summary>
        void DeleteMaßnahme(int maßnahmeId);
        Maßnahmendetails Find(int id);
        List<Maßnahmendetails> FindAll();
        List<Maßnahmendetails> FindMaßnahmenById(int id);
        List<Maßnahmendetails> FindKrankheitstageById(int id);
    }
}
