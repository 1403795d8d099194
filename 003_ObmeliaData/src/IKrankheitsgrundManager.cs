/*
 * Declares a read-only listing of Krankheitsgrund entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IKrankheitsgrundManager
    {
        List<Krankheitsgrund> FindAll();
    }
}
