/*
 * Declares a read-only listing of StatistikGruppe entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IStatistikGruppeManager
    {
        List<StatistikGruppe> FindAll();
    }
}
