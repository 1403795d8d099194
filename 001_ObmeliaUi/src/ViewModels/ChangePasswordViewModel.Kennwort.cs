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
        /// Kennung des Benutzers, dessen Kennwort geändert wird (Überschrift des Fensters)
        /// </summary>
        public string Benutzerkennung { get; set; }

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
        /// Erklärt, wer ein vergessenes Kennwort ersetzen kann; der Dialog bleibt offen.
        /// </summary>
        private void KennwortVergessenClick()
        {
            MessageBox.Show("Ihr Administrator kann Ihr Kennwort in der Benutzerverwaltung zurücksetzen. " +
                            "Danach müssen Sie bei der Anmeldung ein neues Kennwort vergeben.",
                            "Kennwort vergessen", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
