/*
 * Implements IFerienZeitraumListDialog over one FerienZeitraumListView that GetDialog creates
 * lazily and reuses while it stays open.
 */
using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    public class FerienZeitraumListDialog : IFerienZeitraumListDialog
    {
        private FerienZeitraumListView view;

        void IFerienZeitraumListDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IFerienZeitraumListDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IFerienZeitraumListDialog.Close()
        {
            GetDialog().Close();
        }


        private FerienZeitraumListView GetDialog()
        {
            if (view == null)
            {
                view = new FerienZeitraumListView();
                // Clearing the reference on Closed matters because a closed WPF window cannot be
                // shown again. The next BindViewModel or ShowDialog call then works on a new
                // instance.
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
