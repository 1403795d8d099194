using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Dialogs.Presenters
{
    /// <summary>
    /// Zeigt ein MessageBoxViewModel als MessageBox an und legt die Antwort in Result ab.
    /// </summary>
    public class MessageBoxPresenter : IDialogBoxPresenter<MessageBoxViewModel>
    {
        public void Show(MessageBoxViewModel viewModel)
        {
            viewModel.Result = MessageBox.Show(viewModel.Message, viewModel.Caption, viewModel.Buttons,
                viewModel.Image);
        }
    }
}
