using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Dialogs.Presenters
{
    /// <summary>
    /// Zeigt die Verzeichnisauswahl an. Der Aufruf kehrt erst nach der Auswahl zurück, so dass
    /// der Aufrufer SelectedPath gleich nach Show lesen kann; bei Abbruch bleibt SelectedPath
    /// unverändert.
    /// </summary>
    public class FolderBrowserDialogPresenter : IDialogBoxPresenter<FolderBrowserDialogViewModel>
    {
        public void Show(FolderBrowserDialogViewModel viewModel)
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.Description = viewModel.Description;
                dlg.SelectedPath = viewModel.SelectedPath;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    viewModel.SelectedPath = dlg.SelectedPath;
                }
            }
        }
    }
}
