using System.ComponentModel;
using System.Security;
using System.Windows;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for ResetPasswordView.xaml
    /// </summary>
    public partial class ResetPasswordView : Window
    {
        private bool übernehmen;

        /// <summary>
        /// Bare window; its DataContext is the BenutzerViewModel whose ResetPassword opened it.
        /// </summary>
        public ResetPasswordView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs before the bound close command, so the entry is taken over when the window closes.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            übernehmen = true;
        }

        /// <summary>
        /// ResetPassword reads SecurePassword.Length once the dialog has closed, so it is always
        /// set here: the entry after Übernehmen, otherwise an empty password, which changes
        /// nothing.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this.DataContext != null)
                ((BenutzerViewModel)this.DataContext).SecurePassword = übernehmen ? PasswordNeuPWB.SecurePassword : new SecureString();
        }
    }
}
