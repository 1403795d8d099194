using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Schreibt Einträge in die Historie; der Benutzer wird von der Datenschicht ergänzt.
    /// </summary>
    public class HistorieManager
    {
        /// <summary>
        /// Neuen Historieneintrag hinzufügen.
        /// </summary>
        /// <param name="alterWert">Historientext</param>
        /// <param name="neuerWert">Kürzel oder Kennzeichen des Auslösers</param>
        /// <param name="aktion">Wert aus HistorieArt</param>
        /// <returns>Die ID des neuen Eintrags.</returns>
        public int Add(string alterWert, string neuerWert, int aktion)
        {
            return new FactoryManager().GetHistorieManager().Add(alterWert, neuerWert, aktion);
        }
    }
}
