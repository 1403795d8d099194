using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around ResetPasswordView, which sets a user's new password. The reference is
    /// dropped on Closed, so the next call shows a fresh window.
    /// </summary>
    public class ResetPasswordDialog : IResetPasswordDialog
    {
        private ResetPasswordView view;

        void IResetPasswordDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IResetPasswordDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IResetPasswordDialog.Close()
        {
            GetDialog().Close();
        }


        private ResetPasswordView GetDialog()
        {
            if (view == null)
            {
                view = new ResetPasswordView();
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
