namespace Obmelia.Data
{
    /// <summary>
    /// Art einer Maßnahme (1 Gesundmeldung, 2 BEM, 3 Lohnfortzahlung).
    /// </summary>
    public class Maßnahmenart
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Maßnahmenart.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Bezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        #endregion
    }
}
