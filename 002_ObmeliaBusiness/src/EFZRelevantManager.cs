/*
 * Lazily created single instance that passes a teacher id to the data layer's EFZ manager and
 * returns its day count.
 */
using Obmelia.Data;

namespace Obmelia.Business
{
    public class EFZRelevantManager
    {
        static EFZRelevantManager _instance;

        private EFZRelevantManager()
        {

        }

        public static EFZRelevantManager Instance()
        {
            if (_instance == null)
            {
                _instance = new EFZRelevantManager();
            }
            return _instance;
        }

        public int GetEFZTage(int lehrerId)
        {
            // Each call builds a new FactoryManager and nothing is cached, so every call goes to
            // the data layer again.
            return new FactoryManager().GetEFZRelevantManager().GetTage(lehrerId);
        }
    }
}
