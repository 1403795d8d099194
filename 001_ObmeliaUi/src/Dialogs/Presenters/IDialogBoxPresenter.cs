/*
 * Contract for showing a dialog view model of type T, which must implement IDialogViewModel.
 */
using Obmelia.Ui.Dialogs.Presenters;
using Obmelia.Ui.Dialogs.ViewModels;

namespace Obmelia.Ui.Dialogs.Presenters
{
    public interface IDialogBoxPresenter<T> where T : IDialogViewModel
    {
        void Show(T viewModel);
    }
}
