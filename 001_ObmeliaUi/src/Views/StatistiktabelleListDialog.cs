using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around StatistiktabelleListView. The view is cleared on Closed, because a closed WPF window
    /// cannot be shown again.
    /// </summary>
    public class StatistiktabelleListDialog : IStatistiktabelleListDialog
    {
        private StatistiktabelleListView view;

        void IStatistiktabelleListDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IStatistiktabelleListDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IStatistiktabelleListDialog.Close()
        {
            GetDialog().Close();
        }


        private StatistiktabelleListView GetDialog()
        {
            if (view == null)
            {
                view = new StatistiktabelleListView();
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
