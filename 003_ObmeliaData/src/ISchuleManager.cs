/*
 * Declares Schule lookups by id, by SCK007, or in full.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface ISchuleManager
    {
        Schule Find(int id);
        Schule FindBySCK007(int SCK007);
        List<Schule> FindAll();
    }
}
