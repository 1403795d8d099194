using System;
using System.Collections.Generic;
using SystemDbDict = System.Collections.Generic.Dictionary<string, object>;

namespace Obmelia.Data
{
    /// <summary>
    /// Weekly working-day pattern of one teacher for the period from DatumBeginn to DatumEnde.
    /// Either bound may be null, which leaves that side of the period open. There is no Sunday
    /// flag, so the pattern covers Monday to Saturday only. Each day flag is a bool? with three
    /// states, so null must be handled apart from false when counting working days.
    /// </summary>
    public class Wochenarbeitstag
    {
        /// <summary>
        /// Surrogatschlüssel
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Verweis auf "Lehrerstammdatum"
        /// </summary>
        public int? Schulnummer { get; set; }
        /// <summary>
        /// Verweis auf Lehrkraft per Lehrerstammdataen
        /// </summary>
        public int LehrerId { get; set; }

        /// <summary>
        /// Zeitbasierter Eintrag von
        /// </summary>
        public DateTime? DatumBeginn { get; set; }
        /// <summary>
        /// Zeitbasierter Eintrag bis
        /// </summary>
        public DateTime? DatumEnde { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Mo { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Di { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Mi { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Do { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Fr { get; set; }
        /// <summary>
        /// Arbeitstagselemente für die Woche
        /// </summary>
        public bool? Sa { get; set; }

        /// <summary>
        /// 0 = neutral, 1 = okay, 2 = fehlerhaft
        /// </summary>
        public int? PlausiStatus { get; set; }

        /// <summary>
        /// This is virtual so a subclass, such as a lazy-loading proxy, can override it. It may
        /// stay null even when LehrerId is set.
        /// </summary>
        public virtual Lehrerstammdatum Lehrerstammdaten { get; set; }
    }
}
