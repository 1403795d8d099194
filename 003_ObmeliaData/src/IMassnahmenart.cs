/*
 * Declares a read-only listing of Maßnahmenart entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IMaßnahmenartManager
    {
        List<Maßnahmenart> FindAll();
    }
}
