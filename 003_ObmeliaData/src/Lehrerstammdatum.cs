using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Stammdaten einer Lehrkraft, wie sie in der Tabelle Lehrerstammdaten stehen.
    /// </summary>
    public class Lehrerstammdatum
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Lehrkraft.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public int Schulnummer { get; set; }

        /// <summary>
        /// Name der Lehrkraft.
        /// </summary>
        public string Lehrername { get; set; }

        /// <summary>
        /// Kürzel der Lehrkraft.
        /// </summary>
        public string Kuerzel { get; set; }

        /// <summary>
        /// Geburtsdatum.
        /// </summary>
        public Nullable<DateTime> Geburtsdatum { get; set; }

        /// <summary>
        /// Id des Geschlechts.
        /// </summary>
        public int Geschlecht_Id { get; set; }

        /// <summary>
        /// Id des Rechtsverhältnisses.
        /// </summary>
        public int RV_Id { get; set; }

        /// <summary>
        /// Paktnummer.
        /// </summary>
        public string Paktnr { get; set; }

        /// <summary>
        /// Fehlercode der Plausibilitätsprüfung.
        /// </summary>
        public Nullable<int> PlausiFehler { get; set; }

        /// <summary>
        /// Gesundmeldung liegt vor.
        /// </summary>
        public Nullable<bool> HatGesundMeldung { get; set; }

        /// <summary>
        /// BEM liegt vor.
        /// </summary>
        public Nullable<bool> HatBEM { get; set; }

        /// <summary>
        /// Lohnfortzahlung liegt vor.
        /// </summary>
        public Nullable<bool> HatFortzahlung { get; set; }

        /// <summary>
        /// Netto-Unterrichtstage.
        /// </summary>
        public int NettoUnterichtstage { get; set; }

        /// <summary>
        /// Alter am Stichtag.
        /// </summary>
        public byte Stichtagsalter { get; set; }

        /// <summary>
        /// Personalnummer.
        /// </summary>
        public string Personalnummer { get; set; }

        #endregion
    }
}
