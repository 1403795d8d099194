using System.Security;
using System.Windows;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// The half of ChangePasswordViewModel that ChangePasswordView writes to: the three password
    /// boxes push their SecureString here, and the caller reads them after the dialog returned
    /// true.
    /// </summary>
    public partial class ChangePasswordViewModel
    {
        /// <summary>
        /// Bisheriges Kennwort
        /// </summary>
        public SecureString SecurePassword { get; set; }

        /// <summary>
        /// Neues Kennwort
        /// </summary>
        public SecureString SecurePasswordNew { get; set; }

        /// <summary>
        /// Bestätigung des neuen Kennworts
        /// </summary>
        public SecureString SecurePasswordConfirm { get; set; }

        /// <summary>
        /// Without the password nothing can be changed here, so the dialog tells who can help and
        /// closes as cancelled.
        /// </summary>
        private void KennwortVergessenClick()
        {
            MessageBox.Show("Bitte wenden Sie sich an Ihren Administrator. Er kann Ihr Kennwort zurücksetzen.", "Kennwort vergessen");
            _changePasswordView.DialogResult = false;
            _changePasswordView.Close();
        }
    }
}
