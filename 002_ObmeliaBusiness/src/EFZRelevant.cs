/*
 * Pairs a teacher id with a count of EFZ-relevant days; only the two-argument constructor is
 * public.
 */
using Obmelia.Data;

namespace Obmelia.Business
{
    public class EFZRelevant
    {
        public int LehrerId { get; set; }
        public int EFZrelevanteTage { get; set; }

        private EFZRelevant()
        {

        }

        public EFZRelevant(int leherId, int eFZrelevanteTage)
        {
            LehrerId = leherId;
            EFZrelevanteTage = eFZrelevanteTage;
        }
    }
}
