using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Creates the LogOnView lazily and drops it on Closed, so the next call gets a fresh window.
    /// </summary>
    public class LogOnDialog : ILogOnDialog
    {
        private LogOnView view;

        void ILogOnDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void ILogOnDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void ILogOnDialog.Close()
        {
            GetDialog().Close();
        }


        private LogOnView GetDialog()
        {
            if (view == null)
            {
                view = new LogOnView();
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
