namespace Obmelia.Data
{
    /// <summary>
    /// Eine Schule aus dem Schlüsselkatalog.
    /// </summary>
    public class Schule
    {
        #region Eigenschaften

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public int Schulnummer { get; set; }

        /// <summary>
        /// Name, Zeile 1.
        /// </summary>
        public string SchulName1 { get; set; }

        /// <summary>
        /// Name, Zeile 2.
        /// </summary>
        public string SchulName2 { get; set; }

        /// <summary>
        /// Name, Zeile 3.
        /// </summary>
        public string SchulName3 { get; set; }

        /// <summary>
        /// Straße.
        /// </summary>
        public string Straße { get; set; }

        /// <summary>
        /// Postleitzahl.
        /// </summary>
        public string PLZ { get; set; }

        /// <summary>
        /// Ort.
        /// </summary>
        public string Ort { get; set; }

        /// <summary>
        /// Schlüssel SCF021.
        /// </summary>
        public string SCF021 { get; set; }

        /// <summary>
        /// Schlüssel SCF008.
        /// </summary>
        public string SCF008 { get; set; }

        /// <summary>
        /// Schulform-Schlüssel.
        /// </summary>
        public string SCK005 { get; set; }

        /// <summary>
        /// Schlüssel SCK007SF.
        /// </summary>
        public string SCK007F { get; set; }

        /// <summary>
        /// Schlüssel SCK0062.
        /// </summary>
        public int SCK062 { get; set; }

        /// <summary>
        /// Schlüssel SCK0063.
        /// </summary>
        public int SCK063 { get; set; }

        #endregion
    }
}
