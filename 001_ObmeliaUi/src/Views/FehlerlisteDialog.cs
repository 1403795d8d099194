/*
 * Exposes one FehlerlisteView through IFehlerlisteDialog. The window is built lazily by GetDialog
 * and kept until it closes.
 */
using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    public class FehlerlisteDialog : IFehlerlisteDialog
    {
        private FehlerlisteView view;

        void IFehlerlisteDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IFehlerlisteDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IFehlerlisteDialog.Close()
        {
            GetDialog().Close();
        }

        private FehlerlisteView GetDialog()
        {
            if (view == null)
            {
                view = new FehlerlisteView();
                // Closed clears the field because a closed window cannot be shown again. After
                // that, BindViewModel has to be called again on the newly created window.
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
