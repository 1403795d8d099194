using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around BenutzerView, the window to add or edit one user. The reference is dropped
    /// on Closed, so the next call shows a fresh window.
    /// </summary>
    public class BenutzerDialog : IBenutzerDialog
    {
        private BenutzerView view;

        void IBenutzerDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IBenutzerDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IBenutzerDialog.Close()
        {
            GetDialog().Close();
        }


        private BenutzerView GetDialog()
        {
            if (view == null)
            {
                view = new BenutzerView();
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
