/*
 * Report kinds, numbered 0 to 2; BEM is the default.
 */
namespace Obmelia.Ui.ViewModels.Meldungen
{
    public enum Meldungstyp
    {
        BEM,
        LFZ,
        Gesundmeldung
    }
}
