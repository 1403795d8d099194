/*
 * Plain data holder pairing a LehrerId with its EFZrelevanteTage count.
 */
namespace Obmelia.Data
{
    public class EFZRelevant
    {
        public int LehrerId { get; set; }
        public int EFZrelevanteTage { get; set; }
    }
}
