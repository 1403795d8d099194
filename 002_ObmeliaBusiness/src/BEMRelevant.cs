/*
 * Pairs a teacher id with a count of BEM-relevant days and returns the data layer's records as
 * these business objects through a lazily created singleton manager. Every query creates a new
 * FactoryManager and copies the data-layer values into new business objects.
 */
using System.Collections.Generic;
using System.Linq;
using Obmelia.Data;

namespace Obmelia.Business
{
    public class BEMRelevant
    {
        public int LehrerId { get; set; }
        public int BEMrelevanteTage { get; set; }

        private BEMRelevant()
        {

        }

        public BEMRelevant(int leherId, int bEMrelevanteTage)
        {
            LehrerId = leherId;
            BEMrelevanteTage = bEMrelevanteTage;
        }
    }

    public class BEMRelevantManager
    {
        static BEMRelevantManager _instance;

        private BEMRelevantManager()
        {

        }

        public static BEMRelevantManager Instance()
        {
            if (_instance == null)
            {
                _instance = new BEMRelevantManager();
            }
            return _instance;
        }

        public BEMRelevant GetBEMRelevant(int id)
        {
            Obmelia.Data.BEMRelevant data = new FactoryManager().GetBEMRelevantManager().Find(id);
            // The returned LehrerId is the id passed in, not a value read from the data record.
            return new BEMRelevant(id, data.BEMrelevanteTage);
        }

        public List<BEMRelevant> BEMRelevantList()
        {
            return (from b in new FactoryManager().GetBEMRelevantManager().FindAll()
                    select new BEMRelevant(b.LehrerId, b.BEMrelevanteTage)).ToList();
        }
        public int GetBEMTage(int lehrerId)
        {
            return new FactoryManager().GetBEMRelevantManager().GetTage(lehrerId);
        }
    }
}
