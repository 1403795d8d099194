using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Eine Zelle der Statistiktabelle.
    /// </summary>
    public class Statistik
    {
        #region Eigenschaften

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public int Schulnummer { get; set; }

        /// <summary>
        /// Zeile (Statistikgruppe).
        /// </summary>
        public int Gruppe { get; set; }

        /// <summary>
        /// Spalte.
        /// </summary>
        public int Spalte { get; set; }

        /// <summary>
        /// Anzahl der Lehrkräfte.
        /// </summary>
        public Nullable<int> AnzahlLehrer { get; set; }

        /// <summary>
        /// Summe der Tage.
        /// </summary>
        public Nullable<double> TagesSumme { get; set; }

        /// <summary>
        /// Netto-Tage.
        /// </summary>
        public int NettoTage { get; set; }

        /// <summary>
        /// Quote.
        /// </summary>
        public double Quote { get; set; }

        #endregion
    }
}
