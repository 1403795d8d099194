using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around ChangePasswordView. The reference is dropped on Closed, so the next call
    /// shows a fresh window.
    /// </summary>
    public class ChangePasswordDialog : IChangePasswordDialog
    {
        private ChangePasswordView view;

        void IChangePasswordDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IChangePasswordDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IChangePasswordDialog.Close()
        {
            GetDialog().Close();
        }


        private ChangePasswordView GetDialog()
        {
            if (view == null)
            {
                view = new ChangePasswordView();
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
