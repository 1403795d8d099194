/*
 * Declares a read-only listing of Summenbasis entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface ISummenbasisManager
    {
        List<Summenbasis> FindAll();
    }
}
