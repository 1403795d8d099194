/*
 * Declares queries that span tables: history, open measures, and a count of overlapping date
 * ranges.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IQueryManager
    {
        List<QueryHistorie> FindAllHistorie();
        List<QueryOffeneMaßnahmen> FindAllOffeneMaßnahmen();
        /// <summary>
        /// Returns an int count for one teacher and one date range; it also takes a record id.
        /// </summary>
        int AnzahlÜberlappenderZeiträume(int id, int lehrerId, DateTime beginn, DateTime ende);
    }
}
