/*
 * Declares a read-only listing of MaßnahmenübersichtMitLehrerdaten entries.
 */
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IMaßnahmenübersichtMitLehrerdatenManager
    {
        List<MaßnahmenübersichtMitLehrerdaten> FindAll();
    }
}
