using System.Collections.Generic;

namespace Obmelia.Data
{
    /// <summary>
    /// Interface zum Zugriff auf den StatistikManager für Fliesskommatage
    /// </summary>
    public interface IStatistikManager
    {
        /// <summary>
        /// Writes one statistics row per school, group and column; tagesSumme is a double here, so
        /// fractional days are kept.
        /// </summary>
        int Add(int schulnummer, int gruppe, int spalte, int anzahlLehrer, double tagesSumme, int nettoTage, double quote);
        /// <summary>
        /// Takes no argument, so it works on the whole statistics table rather than a single row.
        /// </summary>
        void Delete();
        List<Statistik> FindAll();
    }
}
