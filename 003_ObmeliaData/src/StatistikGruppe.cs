namespace Obmelia.Data
{
    /// <summary>
    /// Eine Zeile (Gruppe) der Statistiktabelle.
    /// </summary>
    public class StatistikGruppe
    {
        #region Eigenschaften

        /// <summary>
        /// Id der Gruppe.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Bezeichnung.
        /// </summary>
        public string Bezeichnung { get; set; }

        #endregion
    }
}
