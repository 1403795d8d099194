namespace Obmelia.Data
{
    /// <summary>
    /// Verknüpfung einer Maßnahme mit einem Krankheitszeitraum.
    /// </summary>
    public class Maßnahmendetails
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Verknüpfung.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Id der Maßnahme.
        /// </summary>
        public int MaßnahmeId { get; set; }

        /// <summary>
        /// Id des Krankheitszeitraums.
        /// </summary>
        public int KrankentageId { get; set; }

        #endregion
    }
}
