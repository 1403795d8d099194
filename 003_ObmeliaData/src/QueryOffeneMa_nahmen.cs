namespace Obmelia.Data
{
    /// <summary>
    /// Anzahl der offenen Maßnahmen eines Typs.
    /// </summary>
    public class QueryOffeneMaßnahmen
    {
        #region Eigenschaften

        /// <summary>
        /// Anzahl.
        /// </summary>
        public int Anzahl { get; set; }

        /// <summary>
        /// Typ der Maßnahmen.
        /// </summary>
        public string Typ { get; set; }

        #endregion
    }
}
