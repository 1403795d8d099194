using System;
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for EingabeDatumGesundmeldungView.xaml
    /// </summary>
    public partial class EingabeDatumGesundmeldungView : Window
    {
        /// <summary>
        /// The caller reads datumPicker after the window closes, so the selected date must outlive
        /// Close.
        /// </summary>
        public EingabeDatumGesundmeldungView()
        {
            InitializeComponent();
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Defaults to today so that closing without picking still yields a date.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            datumPicker.SelectedDate = DateTime.Today;
        }
    }
}
