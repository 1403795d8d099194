/*
 * Modes for handling duplicates during import; unknown is zero and the default, and DoppelteAsNew
 * alone has no description.
 */
using System.ComponentModel;

namespace Obmelia.Ui.Enums
{
    public enum ImportmodusEnum
    {
        [Description("unbekannt")]
        unknown,
        [Description("Doppelte ignorieren")]
        DoppelteIgnorieren,
        [Description("Doppelte zusammenführen")]
        DoppelteMergen,
        DoppelteAsNew,
        [Description("Abbruch")]
        Abbort
    }
}
