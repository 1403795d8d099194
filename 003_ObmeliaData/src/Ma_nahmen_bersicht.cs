using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Eine Maßnahme zu einer Lehrkraft (Tabelle Maßnahmenübersicht).
    /// </summary>
    public class Maßnahmenübersicht
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Maßnahme.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public int Schulnummer { get; set; }

        /// <summary>
        /// Id der Lehrkraft.
        /// </summary>
        public int Lehrer { get; set; }

        /// <summary>
        /// Maßnahme erledigt.
        /// </summary>
        public bool Erledigt { get; set; }

        /// <summary>
        /// Id der Maßnahmenart.
        /// </summary>
        public int MaßnahmenArt { get; set; }

        /// <summary>
        /// Gültig ab.
        /// </summary>
        public DateTime GültigAb { get; set; }

        #endregion
    }
}
