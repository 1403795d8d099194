/*
 * Settings window that creates its own EinstellungViewModel and limits the Stichtag date picker to
 * one calendar year, set when the window is initialized.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for EinstellungView.xaml
    /// </summary>
    public partial class EinstellungView : Window
    {
        public EinstellungView()
        {
            this.InitializeComponent();
            // If EinstellungDialog.BindViewModel runs afterwards, it replaces this instance.
            this.DataContext = new ViewModels.EinstellungViewModel();
        }

        private void OpenViewInfo(object sender, RoutedEventArgs e)
        {
            var wnd = new InfoView();
            wnd.ShowDialog();
        }

        private void Button_SchließenClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btn_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void einstellungView_Initialized(object sender, EventArgs e)
        {
            // The picker shows the previous calendar year, but never one earlier than 2015. In
            // 2024 the range is 1 Jan to 31 Dec 2023, and in 2016 or earlier it stays at 2015.
            int jahr = DateTime.Now.Year - 1;
            if (jahr < 2015)
            {
                jahr = 2015;
            }
            this.stichtagDatePicker.DisplayDateStart = new DateTime(jahr, 1, 1);
            this.stichtagDatePicker.DisplayDateEnd = new DateTime(jahr, 12, 31);
            
        }
    }
}
