using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around BenutzerListView, the user list. The reference is dropped on Closed,
    /// because a closed WPF window cannot reopen.
    /// </summary>
    public class BenutzerListDialog : IBenutzerListDialog
    {
        private BenutzerListView view;

        void IBenutzerListDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IBenutzerListDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IBenutzerListDialog.Close()
        {
            GetDialog().Close();
        }


        private BenutzerListView GetDialog()
        {
            if (view == null)
            {
                view = new BenutzerListView();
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
