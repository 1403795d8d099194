/*
 * Projects every data-layer Summenbasis row into a business Summenbasis. SummenbasisList rebuilds
 * the list on each read, and the instance returned by Instance holds no data of its own.
 */
using System.Collections.Generic;
using System.Linq;


namespace Obmelia.Business
{
    public class SummenbasisManager
    { 
      /// <summary>
      /// List mit den Summenbasis-Items.
      /// </summary>
      public List<Summenbasis> SummenbasisList {
          get {
              return GetSummenBasisList();
          }
      }
        private static SummenbasisManager _instance;

        public static SummenbasisManager Instance()
        {
            if (_instance == null)
            {
                _instance = new SummenbasisManager();
            }
            return _instance;
        }

        private static List<Summenbasis> GetSummenBasisList()
        {
            // ToList runs the query immediately, so the whole data source is read during the
            // property access, not later during enumeration.
            return (from s in new Obmelia.Data.FactoryManager().GetSummenbasisManager().FindAll() 
                    select new Summenbasis(s.LehrerId, s.Schulnummer, s.Geschlecht_Id, s.RV_Id, s.Geburtsdatum, s.LfdNr, s.KTage)).ToList();
        }
    }
}
