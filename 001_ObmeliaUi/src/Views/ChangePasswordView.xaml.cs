/*
 * Pushes each password box's SecurePassword into a matching property of whatever object is the
 * DataContext. It also moves focus according to the text of the Fokus control, and it checks the
 * first new password when focus leaves that box. The DataContext is reached through dynamic, so
 * the property is looked up by name at run time; while no DataContext is set, changes are dropped.
 * Only PasswordNeu1PWB_LostFocus decides whether btnSave is enabled.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for ChangePasswordView.xaml
    /// </summary>
    public partial class ChangePasswordView : Window
    {
        public ChangePasswordView()
        {
            InitializeComponent();
        }

        private void PasswordAltBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // The dynamic assignment resolves SecurePassword at run time, so a DataContext without
            // a settable property of that name throws a binder exception.
            if (this.DataContext != null)
                ((dynamic)this.DataContext).SecurePassword = ((PasswordBox)sender).SecurePassword;
        }

        private void PasswordNeu1Box_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
                ((dynamic)this.DataContext).SecurePasswordNew = ((PasswordBox)sender).SecurePassword;
        }

        private void PasswordNeu2Box_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
                ((dynamic)this.DataContext).SecurePasswordConfirm = ((PasswordBox)sender).SecurePassword;
        }

        private void Fokus_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any text other than exactly "PasswordAltBox", including an empty string, sends focus
            // to the first new password box.
            if (Fokus.Text == "PasswordAltBox")
                PasswordAltPWB.Focus();
            else
                PasswordNeu1PWB.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var benutzerViewModel = (ViewModels.BenutzerViewModel)((Button)sender).DataContext;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void PasswordNeu1PWB_LostFocus(object sender, RoutedEventArgs e)
        {
            // The check runs on the plain Password string every time focus leaves the box. A
            // failure shows the message and disables saving until a later check passes.
            if (!Ui.Common.Sicherheit.IsSecurePassword(PasswordNeu1PWB.Password))
            {
                MessageBox.Show("Das Kennwort erfüllt nicht mindestens zwei der folgenden Bedingungen: \n\r" +
                                "- mindestens eine Ziffer, \n\r" +
                                "- mindestens ein Kleinbuchstabe, \n\r" +
                                "- mindestens ein Großbuchstabe, \n\r" +
                                "- mindestens ein Sonderzeichen. \n\r" +
                                "Das Kennwort muss mindesten 8 Zeichen lang sein. \n\r",
                                "Kennwortüberprüfung");
                btnSave.IsEnabled = false;
            }
            else
                btnSave.IsEnabled = true;
        }
    }
}
