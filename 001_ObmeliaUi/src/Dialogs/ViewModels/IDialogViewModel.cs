namespace Obmelia.Ui.Dialogs.ViewModels
{
    /// <summary>
    /// Kennzeichnet ein ViewModel, das in die Dialogs-Auflistung eines ViewModels gelegt und vom
    /// DialogHost des Fensters angezeigt wird.
    /// </summary>
    public interface IDialogViewModel
    {
    }
}
