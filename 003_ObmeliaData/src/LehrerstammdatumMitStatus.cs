using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Stammdaten einer Lehrkraft mit den Kennzahlen ihrer Krankheitszeiträume, Wochenarbeitstage und Maßnahmen.
    /// </summary>
    public class LehrerstammdatumMitStatus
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
        public DateTime Geburtsdatum { get; set; }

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
        public int PlausiFehler { get; set; }

        /// <summary>
        /// Gesundmeldung liegt vor.
        /// </summary>
        public bool HatGesundMeldung { get; set; }

        /// <summary>
        /// BEM liegt vor.
        /// </summary>
        public bool HatBEM { get; set; }

        /// <summary>
        /// Lohnfortzahlung liegt vor.
        /// </summary>
        public bool HatFortzahlung { get; set; }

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

        /// <summary>
        /// Plausibilitätsstatus der Krankheitszeiträume.
        /// </summary>
        public int PLStatusLehrerkrankheitstage { get; set; }

        /// <summary>
        /// Plausibilitätsstatus der Wochenarbeitstage.
        /// </summary>
        public int PLStatusWochenarbeitstage { get; set; }

        /// <summary>
        /// Krankheitstage gesamt.
        /// </summary>
        public int KrankGesamttage { get; set; }

        /// <summary>
        /// Krankheitstage an Arbeitstagen.
        /// </summary>
        public int KrankArbeitstage { get; set; }

        /// <summary>
        /// Anzahl der Krankheitszeiträume.
        /// </summary>
        public int AnzahlKrankheitstage { get; set; }

        /// <summary>
        /// Anzahl der Wochenarbeitstage-Zeiträume.
        /// </summary>
        public int AnzahlWochenarbeitstage { get; set; }

        /// <summary>
        /// BEM-relevante Tage.
        /// </summary>
        public int BEMrelevanteTage { get; set; }

        /// <summary>
        /// EFZ-relevante Tage.
        /// </summary>
        public int EFZrelevanteTage { get; set; }

        /// <summary>
        /// Für die Gesundmeldung relevante Tage.
        /// </summary>
        public int GMrelevanteTage { get; set; }

        /// <summary>
        /// 1, wenn die Lehrkraft heute krank ist.
        /// </summary>
        public int Krank { get; set; }

        /// <summary>
        /// Anzahl der offenen Maßnahmen.
        /// </summary>
        public int AnzahlOM { get; set; }

        /// <summary>
        /// Für die Gesundmeldung relevante Tage bis heute.
        /// </summary>
        public int GMrelevanteTageBisHeute { get; set; }

        #endregion
    }
}
