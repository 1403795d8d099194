/*
 * Backs the dialogs that edit, add, change the password of and reset the password of one Benutzer.
 * It copies a Benutzer into bindable properties, keeps a MemberwiseClone snapshot in
 * originalValue, and saves through BenutzerManager. Each dialog is resolved from ServiceProvider
 * and bound to this same instance, so whatever it edits lands directly in these properties. Saving
 * in Edit mode compares against the snapshot; when the Benutzerkennung changed but the hash did
 * not, it goes through ResetPassword, which saves again via UpdateBenutzer. After adds and
 * deletes, the BenutzerListViewModel singleton reloads its list, and errors surface as LogOnError
 * text or as message boxes pushed into Dialogs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Service;
using Microsoft.Win32;
using System.Security;
using System.Windows;
using System.ComponentModel.DataAnnotations;
using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.ViewModels
{
    public partial class BenutzerViewModel : ViewModel, System.ComponentModel.IDataErrorInfo
    {


        /// <summary>
        /// Written by the bound dialogs: ChangePassword reads it as the current password, and
        /// ResetPassword reads it as the replacement password once its modal dialog returns.
        /// </summary>
        private SecureString _securePassword;
       
        
        /// <summary>
        /// Read together with _securePasswordConfirm, both when adding a user in UpdateBenutzer and
        /// in ChangePassword.
        /// </summary>
        private SecureString _securePasswordNew;
        
        private SecureString _securePasswordConfirm;
        private System.Windows.Visibility _visibilityKennwortVergessen = System.Windows.Visibility.Collapsed;
        private System.Windows.Visibility _visibilityPasswordAlt;
        private IResetPasswordDialog resetDialog;
        
        
        private string _logOnError;
        /// <summary>
        /// Set to 1 by OpenChangePassword before the change-password dialog is shown.
        /// </summary>
        private int _logOnType;
        private IBenutzerDialog dialog;
        /// <summary>
        /// Holds the name of the control that should receive focus; OpenChangePassword sets it to
        /// the old-password box.
        /// </summary>
        private string _fokus;
        private IChangePasswordDialog changePasswordDialog;
        private int _id;
        private string _benutzerkennung;
        private string _nachname;
        private string _vorname;
        private DateTime _letztesLogin;
        private string _kennwort;
        private int _anzahlAnmeldungen;
        private bool _kennungEnabled = true;
        private bool _mussAendernPWD;
        private bool _benutzerAktiv;
        private bool _löschbar;
        private Modus _modus;
        private BenutzerListViewModel _benutzerListe;
        /// <summary>
        /// Shallow copy of this view model taken after loading and after each Edit save; Undo
        /// restores from it, and UpdateBenutzer compares Benutzerkennung and Kennwort against it.
        /// </summary>
        private BenutzerViewModel originalValue;
        /// <summary>
        /// Message boxes are shown by adding their view models to this collection
        /// (m.Show(this.Dialogs)).
        /// </summary>
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }
        private bool _isValidDelete;
         
        public System.Windows.Visibility KennwortSichtbar { get; set; }

        public System.Windows.Visibility ButtonSichtbar { get; set; }

        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
            }
        }

        public bool KennungEnabled
        {
            get { return _kennungEnabled; }
            set
            {
                _kennungEnabled = value;
                OnPropertyChanged("KennungEnabled");
            }
        }

        public string Benutzerkennung
        {
            get { return _benutzerkennung; }
            set
            {
                _benutzerkennung = value;
                OnPropertyChanged("Benutzerkennung");
            }
        }

        public string Nachname
        {
            get { return _nachname; }
            set
            {
                _nachname = value;
                OnPropertyChanged("Nachname");
            }
        }

        public string Vorname
        {
            get { return _vorname; }
            set
            {
                _vorname = value;
                OnPropertyChanged("Vorname");
            }
        }

        public DateTime LetztesLogin
        {
            get { return _letztesLogin; }
            set
            {
                _letztesLogin = value;
                OnPropertyChanged("LetztesLogin");
            }
        }

        public string LetztesLoginText
        {
            get
            {
                // Dates before 1 January 2010, including the default DateTime.MinValue of a user
                // who never logged in, display as "-"; for example, 2015-03-04 displays in the
                // current culture's short date form.
                if (_letztesLogin < new DateTime(2010,1,1))
                {
                    return "-";
                }
                else
                {
                   return _letztesLogin.ToShortDateString();
                }
            }
        }

        public string Kennwort
        {
            get { return _kennwort; }
            set
            {
                _kennwort = value;
                OnPropertyChanged("Kennwort");
            }
        }

        public BenutzerListViewModel BenutzerListe
        {
            get { return _benutzerListe; }
            set
            {
                _benutzerListe = value;
                OnPropertyChanged("BenutzerListe");
            }
        }

        public SecureString SecurePassword
        {
            get { return _securePassword; }
            set
            {
                _securePassword = value;
                OnPropertyChanged("SecurePassword");
            }
        }

        public SecureString SecurePasswordNew
        {
            get { return _securePasswordNew; }
            set
            {
                _securePasswordNew = value;
                OnPropertyChanged("SecurePasswordNew");
            }
        }

        public SecureString SecurePasswordConfirm
        {
            get { return _securePasswordConfirm; }
            set
            {
                _securePasswordConfirm = value;
                OnPropertyChanged("SecurePasswordConfirm");
            }
        }


        public string LogOnError
        {
            get { return _logOnError; }
            set
            {
                _logOnError = value;
                OnPropertyChanged("LogOnError");
            }
        }

        public int LogOnType
        {
            get { return _logOnType; }
            set
            {
                _logOnType = value;
                OnPropertyChanged("LogOnType");
            }
        }


        public System.Windows.Visibility VisibilityPasswordAlt
        {
            get { return _visibilityPasswordAlt; }
            set
            {
                _visibilityPasswordAlt = value;
                OnPropertyChanged("VisibilityPasswordAlt");
            }
        }

        public string Fokus
        {
            get { return _fokus; }
            set
            {
                _fokus = value;
                OnPropertyChanged("Fokus");
            }
        }

        public int AnzahlAnmeldungen
        {
            get { return _anzahlAnmeldungen; }
            set
            {
                _anzahlAnmeldungen = value;
                OnPropertyChanged("AnzahlAnmeldungen");
            }
        }



        public bool MussAendernPWD
        {
            get { return _mussAendernPWD; }
            set
            {
                _mussAendernPWD = value;
                OnPropertyChanged("MussAendernPWD");
            }
        }

        public string MussAendernPWDText
        {
            get
            {
                if (_mussAendernPWD)
                {
                    return "Ja";
                }
                else
                {
                    return "Nein";
                }
            }
        }

        public bool BenutzerAktiv
        {
            get { return _benutzerAktiv; }
            set
            {
                _benutzerAktiv = value;
                OnPropertyChanged("BenutzerAktiv");
            }
        }

        public bool Löschbar
        {
            get { return _löschbar; }
            set
            {
                _löschbar = value;
            }
        }

        public System.Windows.Visibility VisibilityKennwortVergessen
        {
            get { return _visibilityKennwortVergessen; }
            set { 
                _visibilityKennwortVergessen = value;
                OnPropertyChanged("VisibilityKennwortVergessen");
            }
        }


        /// <summary>
        /// Add shows the password entry and hides the buttons; Edit (any other value) does the
        /// reverse. For example, ShowEditDialog sets Edit, so KennwortSichtbar becomes Hidden and
        /// ButtonSichtbar becomes Visible.
        /// </summary>
        public Modus Modus
        {
            get { return _modus; }
            set
            {
                _modus = value;
                if(_modus == Modus.Add)
                {
                    KennwortSichtbar = Visibility.Visible;
                    ButtonSichtbar = Visibility.Hidden;
                }
                else
                {
                    KennwortSichtbar = Visibility.Hidden;
                    ButtonSichtbar = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Used by the public constructor below.
        /// </summary>
        internal BenutzerViewModel()
        {

        }

        /// <summary>
        /// Copies every field of the Benutzer, then takes the originalValue snapshot last, so the
        /// snapshot holds the loaded values including Löschbar and KennungEnabled.
        /// </summary>
        public BenutzerViewModel(Benutzer b)
            : this()
        {
            this.Id = b.Id;
            this.Benutzerkennung = b.Benutzerkennung;
            this.Nachname = b.Nachname;
            this.Vorname = b.Vorname;
            this.LetztesLogin = b.LetztesLogin;
            this.Kennwort = b.Kennwort;
            this.AnzahlAnmeldungen = b.AnzahlAnmeldungen;
            this.MussAendernPWD = b.MussAendernPWD;
            this.BenutzerAktiv = b.BenutzerAktiv;
                
           
            // The account "OBMELIA-Admin" cannot be deleted, and its Benutzerkennung is not
            // editable.
            if (this.Benutzerkennung == "OBMELIA-Admin")
            {
                this.Löschbar = false;
                KennungEnabled = false;
            }
            else
            {
                Löschbar = true;
                KennungEnabled = true;
            }
                // Strings and value types make up the copied state, so later property changes on
                // this instance do not alter the snapshot.
                originalValue = (BenutzerViewModel)this.MemberwiseClone();
        }

        /// <summary>
        /// Modus is set before binding, so the dialog opens with the Edit layout. Because the
        /// dialog edits this very instance, cancelling relies on Undo to restore the snapshot.
        /// </summary>
        private void ShowEditDialog()
        {
            this.Modus = Modus.Edit;
            this.dialog = ServiceProvider.Instance.Get<IBenutzerDialog>();
            this.dialog.BindViewModel<BenutzerViewModel>(this);
            this.dialog.ShowDialog();


        }

        /// <summary>
        /// Stores the given values through BenutzerManager and takes the returned database id as
        /// Id. Any exception is caught and shown as a message box, and Id then keeps its old value.
        /// </summary>
        public void AddBenutzer(string benutzerkennung, string nachname, string vorname, DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv, int id)
        {
            BenutzerManager bm = new BenutzerManager();
            try
            {
                int benutzerID = bm.AddBenutzer(benutzerkennung, nachname, vorname, letztesLogin, kennwort, anzahlAnmeldungen, mussAendernPWD, benutzerAktiv);
                this.Id = benutzerID;
            }
            catch (Exception ex)
            {
                MessageBoxViewModel m = new MessageBoxViewModel("", "");
                m.Message = "Es ist folgender Fehler aufgetreten: " + ex.Message;
                m.Show(this.Dialogs);
            }
        }

        /// <summary>
        /// In Add mode the hash is built from SecurePasswordNew and saved. In Edit mode the current
        /// properties are written back, and the snapshot is then refreshed. Any other Modus does
        /// nothing.
        /// </summary>
        public void UpdateBenutzer()
        {
            BenutzerManager bm = new BenutzerManager();
            if (this.Modus  == Modus.Add)
            {
                // When the new and confirm passwords differ, nothing is saved and no message is
                // set.
                if (Sicherheit.IstKennwortIdentisch(this.SecurePasswordNew, this.SecurePasswordConfirm))
                {
                    try
                    {
                        // The hash is salted with the user ID, so the same password gives
                        // different hashes for different users; a later change of Benutzerkennung
                        // asks for a new password (Edit below).
                        this.Kennwort = Sicherheit.GetHash(SecurePasswordNew, this.Benutzerkennung);
                        // A new user is always stored with mussAendernPWD and benutzerAktiv set to
                        // true, whatever the properties hold.
                        bm.AddBenutzer(Benutzerkennung, Nachname, Vorname, LetztesLogin, Kennwort, AnzahlAnmeldungen, true, true);
                        // Reloads the shared list so that the new row appears, and resets MaxIndex
                        // to the new row count.
                        this.Container.BenutzerList = this.Container.GetBenutzers();
                        this.Container.MaxIndex = this.Container.BenutzerList.Count();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxViewModel m = new MessageBoxViewModel("", "");
                        m.Message = "Es ist folgender Fehler aufgetreten: " + ex.Message;
                        m.Show(this.Dialogs);
                    }
                }
            }
            else if (this.Modus == Modus.Edit)
            {
                // The stored hash is salted with the old Benutzerkennung, so a changed one needs a
                // new password; ResetPassword asks for it and saves the user through this method.
                if (this.Benutzerkennung != originalValue.Benutzerkennung && this.Kennwort == originalValue.Kennwort)
                {
                    ResetPassword();
                    return;
                }
                // Each argument is an assignment to this object's own property, whose value is
                // then passed on; MussAendernPWD = true therefore also sets this view model's flag
                // to true before the row is saved.
                Benutzer b = new Benutzer(Id = Id, Benutzerkennung = Benutzerkennung, Nachname = Nachname, Vorname = Vorname, LetztesLogin = LetztesLogin, Kennwort = Kennwort, AnzahlAnmeldungen = AnzahlAnmeldungen, MussAendernPWD = true, BenutzerAktiv = BenutzerAktiv);
                bm.UpdateBenutzer(b);
                // Refreshing the snapshot makes the saved state the new baseline. A later Undo
                // returns to it, and the Benutzerkennung check above compares against it.
                originalValue = (BenutzerViewModel)this.MemberwiseClone();
            }
        }

        /// <summary>
        /// Deletes by Id only after the list's confirmation prompt returns true, then reloads the
        /// list and its MaxIndex.
        /// </summary>
        public void DeleteBenutzer()
        {
            bool loeschabfrage = BenutzerListViewModel.Instance().Löschabfrage("Wollen Sie den Benutzer wirklich löschen?");
            if (loeschabfrage)
            {
                BenutzerManager bm = new BenutzerManager();
                bm.DeleteBenutzer(Id);
                this.Container.BenutzerList = this.Container.GetBenutzers();
                this.Container.MaxIndex = this.Container.BenutzerList.Count();
            }
        }

        public bool IsValid
        {
            get { return true; }
        }

        public bool IsValidDelete
        {
            get
            {
                return _isValidDelete;
            }
            set
            {
                _isValidDelete = value;
                OnPropertyChanged("IsValidDelete");
            }
        }

        /// <summary>
        /// In Edit mode, copies every editable field back from the snapshot, each raising
        /// PropertyChanged so the bound dialog refreshes. In Add mode there is nothing to restore,
        /// so the add dialog is closed instead.
        /// </summary>
        private void Undo()
        {
            if (this.Modus == Modus.Edit)
            {
                this.Benutzerkennung = originalValue.Benutzerkennung;
                this.Nachname = originalValue.Nachname;
                this.Vorname = originalValue.Vorname;
                this.LetztesLogin = originalValue.LetztesLogin;
                this.Kennwort = originalValue.Kennwort;
                this.AnzahlAnmeldungen = originalValue.AnzahlAnmeldungen;
                this.MussAendernPWD = originalValue.MussAendernPWD;
                this.BenutzerAktiv = originalValue.BenutzerAktiv;
            }
            else
            {
                BenutzerListViewModel.Instance().CloseAddDialog();
            }
        }

        /// <summary>
        /// Each read creates a fresh ActionCommand wrapping the matching private method; the same
        /// applies to the commands below.
        /// </summary>
        public ActionCommand ShowEditCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.ShowEditDialog());
            }
        }

        public ActionCommand KennwortVergessenCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.KennwortVergessen());
            }
        }

        public ActionCommand UpdateCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.UpdateBenutzer());
            }
        }
        public ActionCommand DeleteCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.DeleteBenutzer());
            }
        }

        public ActionCommand CancelCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.Undo());
            }
        }

        /// <summary>
        /// The command is enabled only while IsValidChangePWD is true, which holds only for
        /// "OBMELIA-Admin".
        /// </summary>
        public ActionCommand ChangePasswordCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.ChangePassword(),
                     v => this.IsValidChangePWD);
            }
        }

        public ActionCommand CloseChangePasswordCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.CloseChangePassword());
            }
        }

        public ActionCommand OpenChangePasswordCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.OpenChangePassword());
            }
        }

        /// <summary>
        /// Prepares state before the modal dialog opens: focus goes to the old-password box and the
        /// forgot-password link is hidden. It also stores the dialog so that ChangePassword and
        /// CloseChangePassword can close it.
        /// </summary>
        private void OpenChangePassword()
        {
            this.LogOnType = 1;
            this.Fokus = "PasswordAltBox";
            VisibilityKennwortVergessen = System.Windows.Visibility.Collapsed;
            this.changePasswordDialog = ServiceProvider.Instance.Get<IChangePasswordDialog>();
            this.changePasswordDialog.BindViewModel<BenutzerViewModel>(this);
            this.changePasswordDialog.ShowDialog();
        }

        /// <summary>
        /// The command is disabled for "OBMELIA-Admin" through IsValidResetPWD.
        /// </summary>
        public ActionCommand ResetPasswordCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.ResetPassword(),
                     v => this.IsValidResetPWD);
            }
        }

        public ActionCommand CloseResetPasswordCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.CloseResetPassword());
            }
        }


        /// <summary>
        /// Checks three things in order: that all three password fields are filled, that the old
        /// password is right, and that the new password matches its confirmation. Each failed check
        /// sets LogOnError and leaves the dialog open. Example: wrong old password, and the hash
        /// differs from Kennwort, so the error for a faulty existing password is shown.
        /// </summary>
        public void ChangePassword()
        {
            LogOnError = "";

            if (this._securePassword != null && this._securePasswordNew != null && this._securePasswordConfirm != null)
            {
                // The current password is checked by hashing the entry with the Benutzerkennung
                // and comparing the result to the stored hash in Kennwort.
                if (Sicherheit.GetHash(this._securePassword, this.Benutzerkennung) != this.Kennwort)
                {
                    LogOnError = "Fehler bei der Anmeldung. Fehlerhaftes bestehendes Kennwort.";
                    return;
                }
                else if (Sicherheit.GetHash(this._securePasswordNew, this._benutzerkennung) == (Sicherheit.GetHash(this._securePasswordConfirm, this._benutzerkennung)))
                {
                    // Reached when the new and confirm entries give the same hash; both use the
                    // same Benutzerkennung, so equal entries give equal hashes.
                    string neuerHash;
                    // Sicherheit.ChangePassword reports success and returns the new hash through
                    // neuerHash. The hash is copied into Kennwort only on success, so a failure
                    // keeps the old hash.
                    bool b = Sicherheit.ChangePassword(this.Benutzerkennung, this.SecurePasswordNew, out neuerHash);
                    if (b == false)
                    {
                        MessageBoxViewModel m = new MessageBoxViewModel("", "");
                        m.Message = "Beim Ändern des Kennwortes ist ein Fehler aufgetreten.";
                        m.Show(this.Dialogs);
                    }

                    else
                    {
                        this.Kennwort = neuerHash;


                    }
                    // The dialog closes after both success and failure of the save; only failed
                    // input checks keep it open.
                    changePasswordDialog.Close();

                }
                else
                {
                    LogOnError = "Fehler bei der Anmeldung. Die Kennwörter stimmen nicht überein.";

                    return;
                }


            }
            else
            {
                LogOnError = "Fehler bei der Anmeldung. Kein Kennwort und/oder keine Bestätigung eingegeben.";
                return;

            }
        }

        /// <summary>
        /// Relies on OpenChangePassword having stored changePasswordDialog.
        /// </summary>
        public void CloseChangePassword()
        {
            changePasswordDialog.Close();
        }

        /// <summary>
        /// Opens a modal dialog bound to this instance, then uses whatever password it left in
        /// SecurePassword. The new hash is built with the current, possibly changed,
        /// Benutzerkennung. UpdateBenutzer then sees a Kennwort different from the snapshot and
        /// saves instead of coming back here.
        /// </summary>
        public void ResetPassword()
        {
            this.resetDialog = ServiceProvider.Instance.Get<IResetPasswordDialog>();
            this.resetDialog.BindViewModel<BenutzerViewModel>(this);
            this.resetDialog.ShowDialog();
            // This runs after the modal dialog returns. No entry, or an empty one, leaves the
            // stored password unchanged.
            if (this.SecurePassword != null && this.SecurePassword.Length > 0)
            {
                Kennwort = Sicherheit.GetHash(this.SecurePassword, this.Benutzerkennung);
                Benutzer b = new Benutzer(this.Id, this.Benutzerkennung, this.Nachname, this.Vorname, LetztesLogin, Kennwort, AnzahlAnmeldungen, MussAendernPWD, BenutzerAktiv);
                // Forces Edit, so that UpdateBenutzer takes the save branch even when this was
                // reached from another mode.
                this.Modus = Modus.Edit;
                UpdateBenutzer();
            }
        }

        /// <summary>
        /// Relies on ResetPassword having stored resetDialog.
        /// </summary>
        public void CloseResetPassword()
        {
            resetDialog.Close();

        }

        string System.ComponentModel.IDataErrorInfo.Error
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// WPF asks for the error of each bound property by name. A blank or whitespace-only
        /// Benutzerkennung or Nachname yields a message, and any other name or value yields null,
        /// meaning no error.
        /// </summary>
        string System.ComponentModel.IDataErrorInfo.this[string columnName]
        {
            get
            {
                string error = null;

                switch (columnName)
                {
                    case "Benutzerkennung":

                        if (string.IsNullOrWhiteSpace(this.Benutzerkennung))
                            error = "Es muss ein Benutzername angegeben werden.";

                        break;

                    case "Nachname":
                        if (string.IsNullOrWhiteSpace(this.Nachname))
                            error = "Es muss ein Nachname angegeben werden.";

                        break;
                }
                return error;
            }
        }

        /// <summary>
        /// True only for "OBMELIA-Admin"; IsValidResetPWD below is its exact opposite.
        /// </summary>
        public bool IsValidChangePWD
        {
            get 
            {
                if (Benutzerkennung == "OBMELIA-Admin")
                    return true;
                return false;
            }
        }

        public bool IsValidResetPWD
        {
            get
            {
                if (Benutzerkennung == "OBMELIA-Admin")
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Returns the BenutzerListViewModel singleton on every read; list reloads after add and
        /// delete go through it.
        /// </summary>
        public BenutzerListViewModel Container
        {
            get { return BenutzerListViewModel.Instance(); }
        }
    }
}
