/*
 * Pairs a Gruppe number with a Spalte number; outside the class it can only be built with both.
 */
namespace Obmelia.Business
{
    internal class GSKey
    {
        public int Gruppe { get; set; }

        public int Spalte { get; set; }

        private GSKey()
        {
        }

        internal GSKey(int gruppe, int spalte)
        {
            Gruppe = gruppe;
            Spalte = spalte;
        }
    }
}
