/*
 * Declares a read-only listing of StatistikSpalte entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IStatistikSpalteManager
    {
        List<StatistikSpalte> FindAll();
    }
}
