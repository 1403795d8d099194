/*
 * Declares read access to BEMRelevant entries by id, as a list, and as a day count.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IBEMRelevantManager
    {
        int GetTage(int id);
        BEMRelevant Find(int id);
        List<BEMRelevant> FindAll();
    }
}
