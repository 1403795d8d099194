/*
 * Declares read access to EFZRelevant entries by id, as a list, and as a day count.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IEFZRelevantManager
    {
        int GetTage(int id);
        EFZRelevant Find(int id);
        List<EFZRelevant> FindAll();
    }
}
