using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Ein Eintrag der Änderungshistorie.
    /// </summary>
    public class Historie
    {
        /// <summary>
        /// Id des angemeldeten Benutzers, die jeder neue Eintrag erhält.
        /// </summary>
        public static int Benutzer { get; set; }

        #region Eigenschaften

        /// <summary>
        /// Id des Eintrags.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Id des Benutzers.
        /// </summary>
        public int User { get; set; }

        /// <summary>
        /// Zeitpunkt.
        /// </summary>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Alter Wert.
        /// </summary>
        public string AlterWert { get; set; }

        /// <summary>
        /// Neuer Wert.
        /// </summary>
        public string NeuerWert { get; set; }

        /// <summary>
        /// Aktion (1 Hinzugefügt, 2 Geändert, 3 Gelöscht).
        /// </summary>
        public int Aktion { get; set; }

        #endregion
    }
}
