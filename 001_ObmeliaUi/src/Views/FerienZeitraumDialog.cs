/*
 * Maps IFerienZeitraumDialog onto one FerienZeitraumView, created on first use by GetDialog.
 */
using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    public class FerienZeitraumDialog : IFerienZeitraumDialog
    {
        private FerienZeitraumView view;

        void IFerienZeitraumDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            // FerienZeitraumView sets no DataContext of its own, so this is its only source of a
            // view model.
            GetDialog().DataContext = viewModel;
        }

        void IFerienZeitraumDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IFerienZeitraumDialog.Close()
        {
            GetDialog().Close();
        }
        private FerienZeitraumView GetDialog()
        {
            if (view == null)
            {
                view = new FerienZeitraumView();
                // After Closed the field is null, so the next call builds a new window that needs
                // binding again.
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
