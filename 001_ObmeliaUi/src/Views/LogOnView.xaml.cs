using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for LogOnView.xaml
    /// </summary>
    public partial class LogOnView : Window
    {
        public LogOnView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox.Password is not bindable, so the box pushes its SecureString into the view
        /// model here.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
                ((dynamic)this.DataContext).SecurePassword = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Mit vorbelegter Benutzerkennung beginnt die Eingabe beim Kennwort.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(BenutzerkennungTextBox.Text))
                BenutzerkennungTextBox.Focus();
            else
                PasswordPWB.Focus();
        }
    }
}
