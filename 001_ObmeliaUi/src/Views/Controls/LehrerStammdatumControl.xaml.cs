/*
 * Sets up a teacher record control whose five action buttons start disabled and are enabled by the
 * DataContext change handler. When the global setting reports no personnel number, it hides the
 * personnel-number field and gives its column's space to another column. The add button handler
 * forwards to the add command of the list view model returned by Instance().
 */
using Obmelia.Ui.Common;
using Obmelia.Ui.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaction logic for LehrerstammdatumControl.xaml
    /// </summary>
    public partial class LehrerstammdatumControl : UserControl
    {
        #region Constructor
        public LehrerstammdatumControl()
        {
            InitializeComponent();

            // These stay off until the DataContext change handler below turns them on.
            btnBEM.IsEnabled = false;
            btnGM.IsEnabled = false;
            btnLFZ.IsEnabled = false;
            btnEdit.IsEnabled = false;
            btnDelete.IsEnabled = false;

            if (!GlobaleEinstellungen.HatPersonalnummer)
            {
                lblPersonalnummer.Visibility = Visibility.Collapsed;
                Personalnummer.Visibility = Visibility.Collapsed;
                // Zero width removes the hidden column's space, and the star width lets the other
                // column fill what remains.
                WidthPersNr.Width = new System.Windows.GridLength(0);
                WidthRV.Width = new System.Windows.GridLength(1, GridUnitType.Star);
            }
        }
        #endregion Constructor
        #region Events

        // verwendet um im UI umschalten zu können auf den ViewState "Read"
        // hier wird beim ersten Mal, dass ein DataContext gesetzt wird
        // die Buttons freigeschaltet
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs on every DataContext change, whatever the new value is, including null.
            btnBEM.IsEnabled = true;
            btnGM.IsEnabled = true;
            btnLFZ.IsEnabled = true;
            btnEdit.IsEnabled = true;
            btnDelete.IsEnabled = true;
        }

        private void btnShowAdd(object sender, RoutedEventArgs e)
        {
            LehrerstammdatumListViewModel.Instance().ShowAddCommand.Execute(this);
        }
        #endregion
    }
}
