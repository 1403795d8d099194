/*
 * A dialog view model holding a folder path and description; Show only adds this instance to the
 * given collection, and the two properties raise no notifications.
 */
using Obmelia.Ui.Dialogs.ViewModels;
using System.Collections.Generic;

namespace Obmelia.Ui.ViewModels
{
    public class FolderBrowserDialogViewModel : IDialogViewModel
    {
        public string SelectedPath { get; set; }
        public string Description { get; set; }

        public void Show(System.Collections.Generic.IList<Obmelia.Ui.Dialogs.ViewModels.IDialogViewModel> collection)
        {
            collection.Add(this);
        }

    }
}
