using Obmelia.Ui.Serviceinterface;
using System;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Lazy wrapper around MaßnahmenView. The view is cleared on Closed, because a closed WPF window
    /// cannot be shown again.
    /// </summary>
    public class MaßnahmenDialog : IMaßnahmenDialog
    {
        private MaßnahmenView view;

        void IMaßnahmenDialog.BindViewModel<TViewModel>(TViewModel viewModel)
        {
            GetDialog().DataContext = viewModel;
        }

        void IMaßnahmenDialog.ShowDialog()
        {
            GetDialog().ShowDialog();
        }

        void IMaßnahmenDialog.Close()
        {
            GetDialog().Close();
        }


        private MaßnahmenView GetDialog()
        {
            if (view == null)
            {
                view = new MaßnahmenView();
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
