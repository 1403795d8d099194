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
        private bool _ok;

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
            _ok = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Defaults to today so that OK without picking still yields a date.
        /// </summary>
        private void Window_Initialized(object sender, EventArgs e)
        {
            datumPicker.SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// Abbrechen or closing the window leaves no date selected, so nothing is printed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if (!_ok)
            {
                datumPicker.SelectedDate = null;
            }
        }
    }
}
