/*
 * Declares a read-only listing of FerienZeitRaumAllgemein entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IFerienZeitRaumAllgemeinManager
    {
        List<FerienZeitRaumAllgemein> FindAll();
    }
}
