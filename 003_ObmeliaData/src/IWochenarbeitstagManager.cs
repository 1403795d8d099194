/*
 * Declares the data access for Wochenarbeitstag records, which hold a date range, six day flags
 * and a plausibility status per teacher. The interface has single and list versions of add and
 * delete, lookups, and a query for the last earlier date.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    /// <summary>
    /// Interface zum Zugriff auf die Tabelle Wochenarbeitstage
    /// </summary>
    public interface IWochenarbeitstagManager
    {
        /// <summary>
        /// The six day flags are positional bools, so their order must match the declaration
        /// exactly.
        /// </summary>
        int Add(int schulnummer, int lehrerId, DateTime datumBeginn, DateTime datumEnde, bool mo, bool di,
            bool mi, bool don, bool fr, bool sa, int plausiStatus);
        void AddList(List<Wochenarbeitstag> wochenarbeitstagList);
        void Delete(int id);
        void DeleteList(List<Wochenarbeitstag> wochenarbeitstagList);
        /// <summary>
        /// Takes no lehrerId, so the teacher of an existing record is not passed when it is
        /// updated.
        /// </summary>
        void Update(int id, int schulnummer, DateTime datumBeginn, DateTime datumEnde, bool mo, bool di,
            bool mi, bool don, bool fr, bool sa, int PlausiStatus);
        List<Wochenarbeitstag> FindByLehrerstammdatum(int customerId);
        Wochenarbeitstag Find(int orderId);
        List<Wochenarbeitstag> FindAll();
        /// <summary>
        /// The return type is nullable, so callers must handle a null result.
        /// </summary>
        DateTime? ScalarQueryLetztesVorherigesDatum(int lehrerId, DateTime neuerBeginn);
    }
}
