namespace Obmelia.Data
{
    /// <summary>
    /// Festlegung wieweit das BEM eines Lehrers zurück wirkt.
    /// </summary>
    public class BEMRelevant
    {
        /// <summary>
        /// Id des Lehrers.
        /// </summary>
        public int LehrerId { get; set; }

        /// <summary>
        /// Wie viele Tage vor der aktuellen DBGrenze sind noch relevant.
        /// </summary>
        public int BEMrelevanteTage { get; set; }

        /// <summary>
        /// Standard-Konstruktor.
        /// </summary>
        public BEMRelevant()
        {
        }
    }
}
