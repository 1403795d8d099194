namespace Obmelia.Data
{
    /// <summary>
    /// Ein Schulformschlüssel.
    /// </summary>
    public class Schulformschluessel
    {
        #region Eigenschaften

        /// <summary>
        /// Id.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Schlüssel.
        /// </summary>
        public string SCHLUESSEL { get; set; }

        /// <summary>
        /// Schulform.
        /// </summary>
        public string SCHULFORM { get; set; }

        #endregion
    }
}
