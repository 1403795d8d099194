/*
 * Adapts IEingabeDialog to one lazily created EingabeView, and every call goes through GetDialog.
 */
using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    public class EingabeDialog : IEingabeDialog
    {
        private EingabeView view;

        void IEingabeDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IEingabeDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IEingabeDialog.Close()
        {
            GetDialog().Close();
        }


        private EingabeView GetDialog()
        {
            if (view == null)
            {
                view = new EingabeView();
                // A closed WPF window cannot be shown again. Dropping the reference on Closed
                // makes the next call build a new window, so BindViewModel must then be called
                // again.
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
