using System.Collections.Generic;

namespace Obmelia.Data
{
    /// <summary>
    /// Interface zum Zugiff auf die Tabelle Lehrerstammdatum mit Status
    /// </summary>
    public interface ILehrerstammdatumMitStatusManager
    {
        List<LehrerstammdatumMitStatus> FindAll();
        /// <summary>
        /// Returns the status row for one teacher id.
        /// </summary>
        LehrerstammdatumMitStatus FindStatusById(int id);
    }
}
