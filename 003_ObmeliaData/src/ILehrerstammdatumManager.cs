/*
 * Declares create, update, delete and several lookups for Lehrerstammdatum records, including
 * finding the teacher behind a sick-day record or a working-day record.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    /// <summary>
    /// Interface zum Zugriff auf die Tabelle Lehrerstammdatum
    /// </summary>
    public interface ILehrerstammdatumManager
    {
        /// <summary>
        /// Returns an int. stichtagsalter is a byte, so it only holds values from 0 to 255.
        /// </summary>
        int Add(int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum,
            int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung,
            bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, 
            string personalnummer);
        void Delete(int id);
        /// <summary>
        /// Takes the same values in the same order as Add, with the id first.
        /// </summary>
        void Update(int id, int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum,
            int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung,
            bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer);
        List<Lehrerstammdatum> FindAll();
        /// <summary>
        /// Returns a list for a single id, so more than one record may match.
        /// </summary>
        List<Lehrerstammdatum> FindByLehrerIdExt(int id);
        /// <summary>
        /// Looks the teacher up through the id of a Lehrerkrankheitstag record, not a teacher id.
        /// </summary>
        Lehrerstammdatum FindByLehrerkrankheitstag(int lehrerkrankheitstagId);
        /// <summary>
        /// Same lookup as above, but through a Wochenarbeitstag record id.
        /// </summary>
        Lehrerstammdatum FindByWochenarbeitstag(int wochenarbeitstagId);
    }
}
