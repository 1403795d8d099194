/*
 * Kinds of import data; Stamm is zero and the default value.
 */
namespace Obmelia.Ui.Enums
{
    public enum ImportartEnums
    {
        Stamm,
        Krankheit,
        Unterricht,
        Abteilung,
        Ferien,
        Gruppenprozesse
    }
}
