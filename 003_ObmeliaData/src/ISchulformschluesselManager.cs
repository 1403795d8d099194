/*
 * Declares Schulformschluessel listing and lookup by string key.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface ISchulformschluesselManager
    {
        List<Schulformschluessel> FindAll();
        Schulformschluessel FindBySchluessel(string schluessel);
    }
}
