using System.Collections.Generic;
using SystemDbDict = System.Collections.Generic.Dictionary<string, object>;

namespace Obmelia.Data
{
    /// <summary>
    /// Quelle für Spaltenköpfe: von / bis Dauer
    /// </summary>
    public class StatistikSpalte
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        /// <summary>
        /// VonTage and BisTage bound the day count for this column. Column ranges should not
        /// overlap, or one count lands in two columns.
        /// </summary>
        public int VonTage { get; set; }
        public int BisTage { get; set; }
    }
}
