/*
 * Handles the buttons and grid events of a teacher's sick-day list, whose DataContext is the
 * teacher's view model. Adding builds a new sick-day view model linked to that teacher, proposes a
 * start after the last recorded sick day and opens it in a modal dialog. Editing reopens the row's
 * own view model in the same dialog. Both paths load the absence types for the teacher's RV_Id
 * first.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Obmelia.Data;
using Obmelia.Ui.ViewModels;
using Obmelia.Business;

namespace Obmelia.Ui.Views.Controls
{
    /// <summary>
    /// Interaktionslogik für LehrerkrankheitstageControl.xaml
    /// </summary>
    public partial class LehrerkrankheitstageControl : UserControl
    {
        public LehrerkrankheitstageControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Mit <see cref="btnAddLehrerkrankheitstag_Click"/> wird eine neue Instanz von
        /// <see cref="LehrerkrankheitstagView"/>
        /// aufgerufen, um einen neuen
        /// Lehrerkrankheitstag zu erstellen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddLehrerkrankheitstag_Click(object sender, RoutedEventArgs e)
        {
            LehrerkrankheitstagView lkv = new LehrerkrankheitstagView();
            LehrerkrankheitstagViewModel krankheitsTag = new LehrerkrankheitstagViewModel();

            // The cast requires the control's DataContext to be a LehrerstammdatumViewModel; any
            // other type throws InvalidCastException here.
            krankheitsTag.Lehrerstammdatum = (LehrerstammdatumViewModel)this.DataContext;

            krankheitsTag.Modus = Modus.Add;

            lkv.DataContext = krankheitsTag;

            int lehrerid = krankheitsTag.Lehrerstammdatum.Id;

            DateTime datumBeginn = DateTime.Today;

            try
            {
                // The Count check keeps Max from running on an empty sequence, which would throw;
                // with no records, or if anything in this block throws, the start stays today.
                if (krankheitsTag.Lehrerstammdatum.GetLehrerkrankheitstage().Count > 0)
                {
                    // Example: if the latest DatumEnde is three days after today, the start
                    // becomes four days after today; if it was a week ago, the day after it is
                    // past and is clamped to today.
                    datumBeginn = krankheitsTag.Lehrerstammdatum.GetLehrerkrankheitstage().Select(k => k.DatumEnde).Max().AddDays(1);

                    if (datumBeginn < DateTime.Today)
                    {
                        datumBeginn = DateTime.Today;
                    }
                }
            }
            catch (Exception ex)
            {
                ;
            }

            // Start and end get the same day, so the proposed period is one day long.
            krankheitsTag.DatumBeginn = datumBeginn;
            krankheitsTag.DatumEnde = datumBeginn;
            

            int RVId = krankheitsTag.Lehrerstammdatum.RV_Id;

            krankheitsTag.Abwesenheitsarten = Stammdatenkataloge.GetAbwesenheitsartList(RVId);

            lkv.ShowDialog();
        }

        private void btnEditLehrerkranheitstag_Click(object sender, RoutedEventArgs e)
        {
            LehrerkrankheitstagView lkv = new LehrerkrankheitstagView();
            // The clicked button carries the row item as DataContext, so the dialog works on that
            // same row instance.
            LehrerkrankheitstagViewModel krankheitsTag = (LehrerkrankheitstagViewModel)((Button)sender).DataContext;
            
            krankheitsTag.Modus = Modus.Edit;

            int RVId = krankheitsTag.Lehrerstammdatum.RV_Id;

            krankheitsTag.Abwesenheitsarten = Stammdatenkataloge.GetAbwesenheitsartList(RVId);

            // The detail error text is fetched, by teacher id and record id, only for a non-zero
            // PlausiStatus.
            if (krankheitsTag.PlausiStatus != 0)
            {
                krankheitsTag.DetailFehlertext = krankheitsTag.GetFehlertext(krankheitsTag.LehrerId, krankheitsTag.LehrerkrankheitstagId);
            }

            lkv.DataContext = krankheitsTag;

            lkv.ShowDialog();
        }



        private void LehrerKrankheitstageDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
                
                string col1= e.Column.Header.ToString();

                try
                {
                    // TrimEnd lets a header with trailing spaces still match; sorting any other
                    // column writes 0.
                    if (col1.TrimEnd() == "Beginn")
                    {
                        Farbwechsel.Text = "1";
                    }
                    else
                    {
                        Farbwechsel.Text = "0";
                    }

                }

                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
        }

        private void LehrerKrankentageDatenGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LehrerKrankentageDatenGrid.DataContext != null)
            {
                var cview = (System.Windows.Data.CollectionView)System.Windows.Data.CollectionViewSource.GetDefaultView(LehrerKrankentageDatenGrid.ItemsSource);

                if (cview.CanGroup == true)
                {
                    // The count check adds the LfdNr grouping once; later selection changes find
                    // it present and add nothing.
                    if (cview.GroupDescriptions.Count == 0)
                    {
                        System.Windows.Data.PropertyGroupDescription pgd = new System.Windows.Data.PropertyGroupDescription("LfdNr");

                        cview.GroupDescriptions.Add(pgd);
                    }
                }
            }
        }
    }
}
