using System.ComponentModel;

namespace Obmelia.Ui.Enums
{
    public enum ImportmodusEnum
    {
        [Description("unbekannt")]
        DoppelteIgnorieren,
        [Description("Doppelte ignotieren")]
        DoppelteMergen,
        [Description("Doppelte zusammenführen")]
        DoppelteAsNew,
        [Description("Abbruch")]
        Abbort
    }
}
