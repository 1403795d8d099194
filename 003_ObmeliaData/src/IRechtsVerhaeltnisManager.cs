/*
 * Declares a read-only listing of RechtsVerhaeltnis entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IRechtsVerhaeltnisManager
    {
        List<RechtsVerhaeltnis> FindAll();
    }
}
