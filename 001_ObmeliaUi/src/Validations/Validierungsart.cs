/*
 * Gesamt is an alias for AlleValidieren; both have value zero.
 */
namespace Obmelia.Ui.Validations
{
    public enum Validierungsart
    {
        AlleValidieren,
        NeueValidieren,
        Einzelsatz,
        Gesamt = AlleValidieren
    }
}
