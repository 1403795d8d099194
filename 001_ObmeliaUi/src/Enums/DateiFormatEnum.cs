/*
 * Supported file formats with display descriptions; unknown is zero and so the default.
 */
using System.ComponentModel;

namespace Obmelia.Ui.Enums
{
    public enum DateiFormatEnum
    {
        [Description("unbekannt")]
        unknown,
        [Description("CSV")]
        CSV,

        [Description("TXT")]
        TXT
    }
}
