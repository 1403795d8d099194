using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Creates the LehrerstammdatumView lazily and drops it on Closed, so the next call gets a
    /// fresh window.
    /// </summary>
    public class LehrerstammdatumDialog : IModalDialog
    {
        private LehrerstammdatumView view;

        void IModalDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IModalDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IModalDialog.Close()
        {
            GetDialog().Close();
        }


        private LehrerstammdatumView GetDialog()
        {
            if (view == null)
            {
                view = new LehrerstammdatumView();
                view.Closed += view_Closed;
            }
            return view;
        }

        /// <summary>
        /// A closed WPF window cannot be shown again, so the reference is cleared.
        /// </summary>
        private void view_Closed(object sender, EventArgs e)
        {
            view = null;
        }

    }
}
