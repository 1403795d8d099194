using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Ein Krankheitsgrund.
    /// </summary>
    public class Krankheitsgrund
    {
        #region Eigenschaften

        /// <summary>
        /// Id.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Sortierung.
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// Kennung.
        /// </summary>
        public string Kennung { get; set; }

        /// <summary>
        /// Klartext.
        /// </summary>
        public string Klartext { get; set; }

        /// <summary>
        /// Relevant für die Statistik.
        /// </summary>
        public bool Stat_Relevant { get; set; }

        /// <summary>
        /// Relevant für die Gesundmeldung.
        /// </summary>
        public int GM_Relevant { get; set; }

        /// <summary>
        /// Relevant für das BEM.
        /// </summary>
        public bool BEM_Relevant { get; set; }

        /// <summary>
        /// Relevant für die Lohnfortzahlung.
        /// </summary>
        public bool LFZ_Relevant { get; set; }

        /// <summary>
        /// Kennungen der Rechtsverhältnisse, für die der Grund gilt ("#" für alle).
        /// </summary>
        public string RV_Kennungen { get; set; }

        /// <summary>
        /// Gültig.
        /// </summary>
        public bool Gueltig { get; set; }

        /// <summary>
        /// Gültig ab.
        /// </summary>
        public DateTime Gueltig_ab { get; set; }

        /// <summary>
        /// Gültig bis.
        /// </summary>
        public DateTime Gueltig_bis { get; set; }

        #endregion
    }
}
