using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around HistorieView, the change history. The reference is dropped on Closed,
    /// because a closed WPF window cannot reopen.
    /// </summary>
    public class HistorieDialog : IHistorieDialog
    {
        private HistorieView view;

        void IHistorieDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IHistorieDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IHistorieDialog.Close()
        {
            GetDialog().Close();
        }


        private HistorieView GetDialog()
        {
            if (view == null)
            {
                view = new HistorieView();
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
