/*
 * Wraps one EinstellungView behind IEinstellungDialog, creating it on first use in GetDialog and
 * reusing it until it closes.
 */
using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    public class EinstellungDialog : IEinstellungDialog
    {
        private EinstellungView view;

        void IEinstellungDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IEinstellungDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IEinstellungDialog.Close()
        {
            GetDialog().Close();
        }


        private EinstellungView GetDialog()
        {
            if (view == null)
            {
                view = new EinstellungView();
                // A WPF window cannot be reopened after Close, so the Closed handler clears the
                // field and the next call starts with a new view and its own view model.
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
