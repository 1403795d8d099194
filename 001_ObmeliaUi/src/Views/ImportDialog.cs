using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around ImportView. The view is cleared on Closed, because a closed WPF window
    /// cannot be shown again.
    /// </summary>
    public class ImportDialog : IImportDialog
    {
        private ImportView view;

        void IImportDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IImportDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IImportDialog.Close()
        {
            GetDialog().Close();
        }


        private ImportView GetDialog()
        {
            if (view == null)
            {
                view = new ImportView();
                view.Closed += view_Closed;
            }
            return view;
        }

        private void view_Closed(object sender, EventArgs e)
        {
            view = null;
        }

    }
}
