using System;

namespace Obmelia.Data
{
    /// <summary>
    /// User account record. MussAendernPWD and BenutzerAktiv are nullable, so each can be true,
    /// false or null, and callers must decide how null is treated. LetztesLogin may also be null,
    /// while AnzahlAnmeldungen is a plain int that starts at zero on a new instance.
    /// </summary>
    public class Benutzer
    {
        #region Eigenschaften

        /// <summary>
        /// Id des Benutzers.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Benutzerkennung (UserID).
        /// </summary>
        public string Benutzerkennung { get; set; }

        /// <summary>
        /// Nachname
        /// </summary>
        public string Nachname { get; set; }

        /// <summary>
        /// Vorname
        /// </summary>
        public string Vorname { get; set; }

        /// <summary>
        /// Datum des letzten Logins.
        /// </summary>
        public Nullable<DateTime> LetztesLogin { get; set; }

        /// <summary>
        /// Kennwort
        /// </summary>
        public string Kennwort { get; set; }

        /// <summary>
        /// Anzahl der Anmeldungen dieses Benutzers.
        /// </summary>
        public int AnzahlAnmeldungen { get; set; }

        /// <summary>
        /// Kennwortänderung verpflichtend.
        /// </summary>
        public Nullable<bool> MussAendernPWD { get; set; }

        /// <summary>
        /// Benutzer aktiv.
        /// </summary>
        public Nullable<bool> BenutzerAktiv { get; set; }

        #endregion
    }
}
