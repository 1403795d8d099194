using System.Net;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Anmeldung: Prüfung von Benutzerkennung und Kennwort, erzwungene Kennwortänderung und
    /// "Kennwort vergessen".
    /// </summary>
    public partial class BenutzerViewModel
    {
        private ILogOnDialog logOnDialog;

        /// <summary>
        /// True, sobald die Anmeldung gelungen ist.
        /// </summary>
        public bool Angemeldet { get; private set; }

        public ActionCommand LogOnCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.LogOn());
            }
        }

        /// <summary>
        /// Zeigt die Anmeldung und kehrt erst nach dem Schließen des Fensters zurück; true, wenn die
        /// Anmeldung gelungen ist.
        /// </summary>
        public bool ShowLogOn()
        {
            this.LogOnType = 0;
            this.logOnDialog = ServiceProvider.Instance.Get<ILogOnDialog>();
            this.logOnDialog.BindViewModel<BenutzerViewModel>(this);
            this.logOnDialog.ShowDialog();
            return this.Angemeldet;
        }

        /// <summary>
        /// Das Kennwort wird mit der gespeicherten Benutzerkennung als Salt gehasht und mit dem
        /// gespeicherten Hash verglichen; das Notfallkennwort des Tages gilt nur für OBMELIA-Admin
        /// (siehe KennwortVergessen), wird ohne Salt gehasht geprüft und verlangt danach ein neues
        /// Kennwort. Inaktive Benutzer werden abgewiesen.
        /// </summary>
        public void LogOn()
        {
            LogOnError = "";

            if (string.IsNullOrWhiteSpace(this.Benutzerkennung) || this.SecurePassword == null || this.SecurePassword.Length == 0)
            {
                LogOnError = "Fehler bei der Anmeldung. Keine Benutzerkennung und/oder kein Kennwort eingegeben.";
                return;
            }

            BenutzerManager bm = new BenutzerManager();
            Benutzer benutzer = bm.GetBenutzerKennung(this.Benutzerkennung.Trim());
            if (benutzer == null)
            {
                LogOnError = "Fehler bei der Anmeldung. Die Benutzerkennung ist nicht bekannt.";
                return;
            }

            bool notfall = benutzer.Benutzerkennung == "OBMELIA-Admin" && Sicherheit.IsNotfallkennwort(GlobaleEinstellungen.SchulNummer, Sicherheit.GetHash(this.SecurePassword, ""));
            if (!notfall && Sicherheit.GetHash(this.SecurePassword, benutzer.Benutzerkennung) != benutzer.Kennwort)
            {
                LogOnError = "Fehler bei der Anmeldung. Benutzerkennung oder Kennwort ist falsch.";
                VisibilityKennwortVergessen = System.Windows.Visibility.Visible;
                return;
            }

            if (!benutzer.BenutzerAktiv)
            {
                LogOnError = "Fehler bei der Anmeldung. Der Benutzer ist nicht aktiv.";
                return;
            }

            this.Id = benutzer.Id;
            this.Benutzerkennung = benutzer.Benutzerkennung;
            this.Nachname = benutzer.Nachname;
            this.Vorname = benutzer.Vorname;
            this.LetztesLogin = benutzer.LetztesLogin;
            this.Kennwort = benutzer.Kennwort;
            this.AnzahlAnmeldungen = benutzer.AnzahlAnmeldungen;
            this.MussAendernPWD = benutzer.MussAendernPWD;
            this.BenutzerAktiv = benutzer.BenutzerAktiv;

            if ((this.MussAendernPWD || notfall) && !KennwortÄndern())
            {
                return;
            }

            this.AnzahlAnmeldungen = this.AnzahlAnmeldungen + 1;
            Sicherheit.SetLogonInfo(this.Benutzerkennung, this.AnzahlAnmeldungen);
            GlobaleEinstellungen.Benutzer = this.Benutzerkennung;
            GlobaleEinstellungen.SaveBenutzer();
            Obmelia.Data.Historie.Benutzer = this.Id;

            this.Angemeldet = true;
            this.logOnDialog.Close();
        }

        /// <summary>
        /// Verlangt ein neues Kennwort über den Dialog zum Ändern des Kennworts, mit einem
        /// ChangePasswordViewModel, dessen Ok den Dialog mit true schließt. Das bisherige Kennwort
        /// ist mit der Anmeldung schon geprüft. True, wenn das neue Kennwort gespeichert wurde.
        /// </summary>
        private bool KennwortÄndern()
        {
            var dialog = ServiceProvider.Instance.Get<IChangePasswordDialog>();
            var view = new ChangePasswordDialogView(dialog);
            var kennwortDialog = new ChangePasswordViewModel(view) { Benutzerkennung = this.Benutzerkennung };
            dialog.BindViewModel<ChangePasswordViewModel>(kennwortDialog);
            if (view.ShowDialog() != true)
            {
                LogOnError = "Fehler bei der Anmeldung. Das Kennwort muss vor der Anmeldung geändert werden.";
                return false;
            }

            if (kennwortDialog.SecurePasswordNew == null || kennwortDialog.SecurePasswordConfirm == null
                || !Sicherheit.IstKennwortIdentisch(kennwortDialog.SecurePasswordNew, kennwortDialog.SecurePasswordConfirm))
            {
                LogOnError = "Fehler bei der Anmeldung. Die Kennwörter stimmen nicht überein.";
                return false;
            }
            if (!Sicherheit.IsSecurePassword(new NetworkCredential("", kennwortDialog.SecurePasswordNew).Password))
            {
                LogOnError = "Fehler bei der Anmeldung. Das neue Kennwort ist nicht sicher genug.";
                return false;
            }

            string neuerHash;
            if (!Sicherheit.ChangePassword(this.Benutzerkennung, kennwortDialog.SecurePasswordNew, out neuerHash))
            {
                LogOnError = "Fehler bei der Anmeldung. Beim Ändern des Kennwortes ist ein Fehler aufgetreten.";
                return false;
            }
            this.Kennwort = neuerHash;
            this.MussAendernPWD = false;
            return true;
        }

        /// <summary>
        /// IChangePasswordView über dem IChangePasswordDialog, damit ChangePasswordViewModel den Dialog
        /// mit Ok oder Abbrechen schließen und das Ergebnis setzen kann.
        /// </summary>
        private class ChangePasswordDialogView : IChangePasswordView
        {
            private readonly IChangePasswordDialog _dialog;

            public ChangePasswordDialogView(IChangePasswordDialog dialog)
            {
                _dialog = dialog;
            }

            public bool? DialogResult { get; set; }

            public void Close()
            {
                _dialog.Close();
            }

            public bool? ShowDialog()
            {
                _dialog.ShowDialog();
                return DialogResult;
            }

            public void SetOwner(object window)
            {
            }
        }

        /// <summary>
        /// Erklärt, wie ein vergessenes Kennwort ersetzt wird.
        /// </summary>
        public void KennwortVergessen()
        {
            MessageBoxViewModel m = new MessageBoxViewModel("", "Kennwort vergessen");
            m.Message = "Ihr OBMELIA-Administrator kann Ihr Kennwort in der Benutzerverwaltung zurücksetzen. " +
                        "Danach müssen Sie bei der Anmeldung ein neues Kennwort vergeben.\r\n\r\n" +
                        "Hat der Administrator (OBMELIA-Admin) sein Kennwort vergessen, kann er sich mit dem " +
                        "Notfallkennwort des heutigen Tages für die Schulnummer " + GlobaleEinstellungen.SchulNummer +
                        " anmelden und muss dann ein neues Kennwort vergeben.";
            m.Buttons = System.Windows.MessageBoxButton.OK;
            m.Image = System.Windows.MessageBoxImage.Information;
            m.Show(this.Dialogs);
        }
    }
}
