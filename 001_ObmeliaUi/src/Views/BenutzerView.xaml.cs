using System.Windows;
using System.Windows.Controls;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.ViewModels;

namespace Obmelia.Ui.Views
{
    /// <summary>
    /// Interaction logic for BenutzerView.xaml
    /// </summary>
    public partial class BenutzerView : Window, IBenutzerView
    {
        /// <summary>
        /// Bare window; its DataContext is the BenutzerViewModel that BenutzerDialog binds, in Add
        /// or Edit mode.
        /// </summary>
        public BenutzerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Centers the window on the given window; anything that is not a Window leaves it without
        /// owner.
        /// </summary>
        public void SetOwner(object window)
        {
            this.Owner = window as Window;
        }

        /// <summary>
        /// PasswordBox.Password is not bindable, so each box pushes its SecureString into the view
        /// model here.
        /// </summary>
        private void kennwortPWB_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
                ((BenutzerViewModel)this.DataContext).SecurePasswordNew = ((PasswordBox)sender).SecurePassword;
        }

        private void kennwortConfirmPWB_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (this.DataContext != null)
                ((BenutzerViewModel)this.DataContext).SecurePasswordConfirm = ((PasswordBox)sender).SecurePassword;
        }

        /// <summary>
        /// Both boxes hand their passwords to the view model, also when nothing was typed. The view
        /// model saves but never closes this window, so it closes itself once the save command has
        /// run; a failure message is shown while the window still hosts the dialogs.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            var benutzer = (BenutzerViewModel)this.DataContext;
            benutzer.SecurePasswordNew = kennwortPWB.SecurePassword;
            benutzer.SecurePasswordConfirm = kennwortConfirmPWB.SecurePassword;
            benutzer.UpdateCommand.Execute(null);
            this.Close();
        }

        /// <summary>
        /// In Add mode the cancel command closes the window through
        /// BenutzerListViewModel.CloseAddDialog; in Edit mode it only restores the values, so the
        /// window closes itself.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (((BenutzerViewModel)this.DataContext).Modus == Modus.Edit)
                this.Close();
        }
    }
}
