/*
 * Declares a read-only listing of FreizeitArt entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IFreizeitArtManager
    {
        List<FreizeitArt> FindAll();
    }
}
