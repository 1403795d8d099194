/*
 * Two internal enums list value kinds and row groups. Without explicit numbers, their members
 * count up from zero in declaration order.
 */
using Obmelia.Data;
using Obmelia.Data.OBMELIADataSetTableAdapters;

namespace Obmelia.Business.Statistiken
{
    internal enum Werte
    {
        AnzahlLehrer,
        TagesSumme,
        NettoTage
    };

    internal enum Zeilen
    {
        Insgesamt,
        Lehrerinnen,
        Lehrer,
        Beamte,
        Angestellte,
        Unter36,
        Ab36Bis45,
        Ab46Bis55,
        Ab56
    };

}
