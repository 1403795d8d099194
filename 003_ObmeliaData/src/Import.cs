using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Ein Import aus dem Schulverwaltungsprogramm.
    /// </summary>
    public class Import
    {
        #region Eigenschaften

        /// <summary>
        /// Id des Imports.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Datum des Imports.
        /// </summary>
        public DateTime Importdatum { get; set; }

        /// <summary>
        /// Importierte Tabelle.
        /// </summary>
        public int Importtabelle { get; set; }

        /// <summary>
        /// Import geprüft.
        /// </summary>
        public bool Geprüft { get; set; }

        #endregion
    }
}
