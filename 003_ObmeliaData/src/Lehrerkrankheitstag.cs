using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Ein Krankheitszeitraum einer Lehrkraft (Tabelle Lehrerkrankheitstage).
    /// </summary>
    public class Lehrerkrankheitstag
    {
        #region Eigenschaften

        /// <summary>
        /// Id des Zeitraums.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public Nullable<int> Schulnummer { get; set; }

        /// <summary>
        /// Id der Lehrkraft.
        /// </summary>
        public Nullable<int> LehrerId { get; set; }

        /// <summary>
        /// Abwesenheitstage.
        /// </summary>
        public Nullable<int> AbwTage { get; set; }

        /// <summary>
        /// Beginn.
        /// </summary>
        public Nullable<DateTime> DatumBeginn { get; set; }

        /// <summary>
        /// Ende.
        /// </summary>
        public Nullable<DateTime> DatumEnde { get; set; }

        /// <summary>
        /// Id des Krankheitsgrundes.
        /// </summary>
        public Nullable<int> AbwArt { get; set; }

        /// <summary>
        /// Für die Plausibilität relevante Krankheitstage.
        /// </summary>
        public Nullable<int> PlausiRelevanteKrankheitstage { get; set; }

        /// <summary>
        /// Für Maßnahmen relevante Krankheitstage.
        /// </summary>
        public Nullable<int> MassnahmenRelevanteKrankheitstage { get; set; }

        /// <summary>
        /// Status der Maßnahmen.
        /// </summary>
        public Nullable<int> MassnahmenStatus { get; set; }

        /// <summary>
        /// Status der Plausibilitätsprüfung.
        /// </summary>
        public Nullable<int> PlausiStatus { get; set; }

        /// <summary>
        /// Laufende Nummer.
        /// </summary>
        public int LfdNr { get; set; }

        #endregion
    }
}
