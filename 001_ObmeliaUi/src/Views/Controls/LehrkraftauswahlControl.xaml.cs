/*
 * Connects the teacher search box and selection grid to a LehrerstammdatumListViewModel taken from
 * the DataContext. A search event copies the box text into SuchString, and every selection change
 * rebuilds LeerDruck as the ids of the selected teachers.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Obmelia.Data;
using Obmelia.Ui.ViewModels;
using Obmelia.Business;

namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaktionslogik für LehrkraftauswahlControl.xaml
    /// </summary>
    public partial class LehrkraftauswahlControl : UserControl
    {
        public LehrkraftauswahlControl()
        {
            InitializeComponent();
        }


        private void SearchTextBox_Search(object sender, RoutedEventArgs e)
        {
            LehrerstammdatumListViewModel lehrerstammdatumlistViewmodel = (LehrerstammdatumListViewModel)this.DataContext;

            lehrerstammdatumlistViewmodel.SuchString = txtSearch.Text;
                        
        }

        /// <summary>
        /// Change Event für DataGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LehrerStammDatenGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LehrerstammdatumListViewModel lehrerstammdatumlistViewmodel = (LehrerstammdatumListViewModel)this.DataContext;

            // The list is created on first use, so it can be null before the first selection
            // change.
            if (lehrerstammdatumlistViewmodel.LeerDruck == null)
            {
                lehrerstammdatumlistViewmodel.LeerDruck = new List<int>();
            }

            // Clearing before refilling makes LeerDruck mirror the current selection exactly; with
            // nothing selected it ends up empty instead of keeping old ids.
            lehrerstammdatumlistViewmodel.LeerDruck.Clear();

            if (LehrerStammDatenGrid.SelectedItems.Count > 0)
            {
                // Each selected item is cast to LehrerstammdatumViewModel, so the grid's rows must
                // be of that type or the loop throws.
                foreach (LehrerstammdatumViewModel lehrerstammdatum in LehrerStammDatenGrid.SelectedItems)
                {
                    int lehrerId = lehrerstammdatum.Id;

                    lehrerstammdatumlistViewmodel.LeerDruck.Add(lehrerId);
                }
            }


        }
    }

}
