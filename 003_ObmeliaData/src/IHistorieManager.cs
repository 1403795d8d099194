/*
 * Declares adding, deleting and listing Historie entries, which record an old value, a new value
 * and an action code.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IHistorieManager
    {
        int Add(string alterWert, string neuerWert, int aktion);
        void Delete(int id);
        List<Historie> FindAll();
    }
}
