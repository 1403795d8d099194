using System;
namespace Obmelia.Data
{
    /// <summary>
    /// Eine Maßnahme mit den Daten der Lehrkraft und den Bezeichnungen von Maßnahmenart und Rechtsverhältnis.
    /// </summary>
    public class MaßnahmenübersichtMitLehrerdaten
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Maßnahme.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Schulnummer.
        /// </summary>
        public int Schulnummer { get; set; }

        /// <summary>
        /// Id der Lehrkraft.
        /// </summary>
        public int Lehrer { get; set; }

        /// <summary>
        /// Maßnahme erledigt.
        /// </summary>
        public bool Erledigt { get; set; }

        /// <summary>
        /// Id der Maßnahmenart.
        /// </summary>
        public int MaßnahmenArt { get; set; }

        /// <summary>
        /// Gültig ab.
        /// </summary>
        public DateTime GültigAb { get; set; }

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
        /// Bezeichnung der Maßnahmenart.
        /// </summary>
        public string BezeichnungMaßnahmenart { get; set; }

        /// <summary>
        /// Bezeichnung des Rechtsverhältnisses.
        /// </summary>
        public string BezeichnungRechtsverhältnis { get; set; }

        #endregion
    }
}
