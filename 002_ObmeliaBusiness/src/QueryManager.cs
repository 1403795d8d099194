/*
 * Business-side access to query results from the data layer. Each member creates a new
 * FactoryManager, asks it for the data query manager and either returns its result directly or
 * copies each data row into a business object. Nothing is cached, so every read of
 * QueryHistorieList or QueryOffeneMaßnahmenList queries again and returns a new list.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Business
{
    public class QueryManager
    {
        /// <summary>
        /// Liste aller Historieneinträge.
        /// </summary>
        public List<QueryHistorie> QueryHistorieList
        {
            get
            {
                // Each access runs a full query, so read the property once into a local variable
                // before looping over it.
                return GetQueryHistorieList();
            }
        }


        private List<QueryHistorie> GetQueryHistorieList()
        {
            // Stays empty, not null, when the data layer returns no rows.
            var queryHistorieList = new List<QueryHistorie>();

            var qh = new Obmelia.Data.FactoryManager().GetQueryManager().FindAllHistorie();

            foreach (var queryHistorieData in qh)
            {
                // AktionText is passed through but may be replaced inside the QueryHistorie
                // constructor for action codes 1 to 3.
                var queryHistorieBusiness = new QueryHistorie(queryHistorieData.Id, queryHistorieData.User, queryHistorieData.Datum,
                                                     queryHistorieData.AlterWert, queryHistorieData.NeuerWert, queryHistorieData.Aktion, 
                                                     queryHistorieData.AktionText, queryHistorieData.Nachname, queryHistorieData.Vorname);
                queryHistorieList.Add(queryHistorieBusiness);
            }
            return queryHistorieList;
        }

        public List<QueryOffeneMaßnahmen> QueryOffeneMaßnahmenList
        {
            get
            {
                return GetQueryOffeneMaßnahmen();
            }
        }

        private List<QueryOffeneMaßnahmen> GetQueryOffeneMaßnahmen()
        {

            var queryOffeneMaßnahmenList = new List<QueryOffeneMaßnahmen>();

            var oM = new Obmelia.Data.FactoryManager().GetQueryManager().FindAllOffeneMaßnahmen();

            foreach (var queryOffeneMaßnahmen in oM)
            {
                // Only the count and the type text are copied from each row, in the data layer's
                // order.
                var queryoMBusiness = new QueryOffeneMaßnahmen(queryOffeneMaßnahmen.Anzahl, queryOffeneMaßnahmen.Typ);
                queryOffeneMaßnahmenList.Add(queryoMBusiness);
            }

            return queryOffeneMaßnahmenList;

        }

        /// <summary>
        /// Rückgabe der Anzahl eines überlappenden Zeitraums.
        /// </summary>
        /// <param name="id">Primärschlüssel der Maßnahme</param>
        /// <param name="lehrerId">ID des Lehrers</param>
        /// <param name="beginn">Anfang der Maßnahme</param>
        /// <param name="ende">Ende der Maßnahme</param>
        /// <returns>Anzahl der überlappenden Zeiträume</returns>
        public int GetAnzahlÜberlappenderZeiträume(int id, int lehrerId, DateTime beginn, DateTime ende)
        {
            var qm = new Obmelia.Data.FactoryManager().GetQueryManager();

            // The overlap count is computed entirely in the data layer, and its result is returned
            // unchanged.
            return qm.AnzahlÜberlappenderZeiträume(id, lehrerId, beginn, ende);
        }
    }
}
