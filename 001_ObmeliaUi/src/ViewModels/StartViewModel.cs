/*
 * Backs the main window: it keeps the open-measures counts shown as "Aktuelles", opens each screen
 * through a dialog interface got from ServiceProvider, and runs export, backup, deletion of old
 * data and compaction in place. Every screen command waits for its dialog and then calls
 * Aktualisieren, so the counts follow whatever changed there. Results and errors of the in-place
 * tasks reach the user only through Meldung, which shows a box on the Dialogs collection the
 * window hosts.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using Obmelia.Business;
using Obmelia.Export;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.Validations;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// ViewModel des Hauptfensters: die offenen Maßnahmen ("Aktuelles"), das Öffnen der
    /// Bildschirme über ihre Dialog-Interfaces und die Aufgaben ohne eigenen Bildschirm.
    /// </summary>
    public class StartViewModel : ViewModel
    {
        #region Singleton

        /// <summary>
        /// Die zuletzt erzeugte Instanz; Instance() legt sie beim ersten Aufruf an.
        /// </summary>
        private static StartViewModel _instance;

        #endregion

        #region Properties

        /// <summary>
        /// Replaced as a whole on each refresh, never edited in place, so the setter's notification
        /// is what rebinds the view.
        /// </summary>
        private ObservableCollection<QueryOffeneMaßnahmen> _offeneMaßnahmen;
        /// <summary>
        /// Anzahl der offenen Maßnahmen je Art.
        /// </summary>
        public ObservableCollection<QueryOffeneMaßnahmen> OffeneMaßnahmen
        {
            get { return _offeneMaßnahmen; }
            set
            {
                _offeneMaßnahmen = value;
                OnPropertyChanged("OffeneMaßnahmen");
            }
        }

        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();
        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Der Parameter Dummy erhält beim Auflösen über den UnityServiceLocator den Wert 0.
        /// </summary>
        public StartViewModel(int Dummy)
        {
            // Loads the counts before registering the instance; the constructor sets _instance on
            // every call, so the most recently built object is the one Instance() returns.
            Aktualisieren();
            _instance = this;
        }

        /// <summary>
        /// Builds the object only if none exists yet; otherwise it returns whichever instance was
        /// constructed last.
        /// </summary>
        public static StartViewModel Instance()
        {
            if (_instance == null)
            {
                _instance = new StartViewModel(0);
            }
            return _instance;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Liest die offenen Maßnahmen neu ein.
        /// </summary>
        private void Aktualisieren()
        {
            // A new manager per refresh, so each call reads the current query result instead of a
            // cached list.
            var queryManager = new QueryManager();
            // Copies the query list into a fresh collection and assigns it through the property,
            // raising the change notification.
            OffeneMaßnahmen = new ObservableCollection<QueryOffeneMaßnahmen>(queryManager.QueryOffeneMaßnahmenList);
        }

        /// <summary>
        /// One OK box with the information icon for every outcome message of this class, errors
        /// included.
        /// </summary>
        private void Meldung(string message, string caption)
        {
            var m = new MessageBoxViewModel(message, caption);
            m.Buttons = MessageBoxButton.OK;
            m.Image = MessageBoxImage.Information;
            m.Show(this.Dialogs);
        }

        /// <summary>
        /// Schreibt alle Daten als ZIP-Datei mit CSV-Dateien in das Dokumentverzeichnis.
        /// </summary>
        private void ExportAll()
        {
            // The name carries the time down to the second, so a later export gets its own file in
            // the document folder.
            var datei = Path.Combine(GlobaleEinstellungen.DokumentPfad,
                "OBMELIA_Export_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".zip");
            try
            {
                var result = OBMELIAExport.ExportAll(datei);
                // A result of 8 is reported as an incomplete file; any other value counts as
                // success. An exception gets its own message below.
                if (result == 8)
                {
                    Meldung("Beim Export der Daten ist ein Fehler aufgetreten. Die Datei " + datei +
                            " ist unvollständig.", "Export");
                }
                else
                {
                    Meldung("Die Daten wurden in die Datei " + datei + " exportiert.", "Export");
                }
            }
            catch (Exception ex)
            {
                Meldung("Beim Export der Daten ist ein Fehler aufgetreten: " + ex.Message, "Export");
            }
        }

        private void DatenbankSichern()
        {
            try
            {
                // The success message names SicherungsPfad; on failure only the exception text is
                // shown.
                Sicherung.DatenbankSichern();
                Meldung("Die Datenbank wurde im Verzeichnis " + GlobaleEinstellungen.SicherungsPfad +
                        " gesichert.", "Sicherung");
            }
            catch (Exception ex)
            {
                Meldung(ex.Message, "Sicherung");
            }
        }

        /// <summary>
        /// Löscht nach Rückfrage die Daten, deren Löschfrist abgelaufen ist.
        /// </summary>
        private void AltdatenLöschen()
        {
            // Deletion runs only after an explicit Yes; with No or a closed box the method returns
            // before touching the data.
            var frage = new MessageBoxViewModel("Sollen alle Daten gelöscht werden, deren Löschfrist abgelaufen ist?",
                "Altdaten löschen");
            frage.Buttons = MessageBoxButton.YesNo;
            frage.Image = MessageBoxImage.Question;
            if (frage.Show(this.Dialogs) != MessageBoxResult.Yes)
            {
                return;
            }
            try
            {
                // Runs against the configured connection string, not the database path used for
                // compaction.
                AltdatenManager.DeleteOldData(GlobaleEinstellungen.Connectionstring);
                Meldung("Die alten Daten wurden gelöscht.", "Altdaten löschen");
            }
            catch (Exception ex)
            {
                Meldung(ex.Message, "Altdaten löschen");
            }
            // Outside the try, so the counts are read again after a successful delete as well as
            // after an exception.
            Aktualisieren();
        }

        private void DatenbankKomprimieren()
        {
            try
            {
                // Works on the database file path; a result of 4 is reported as the file being in
                // use, any other value as success.
                var result = Obmelia.Data.DBManager.AccessDB.CompactAccessDB(GlobaleEinstellungen.DatenbankPfad);
                if (result == 4)
                {
                    Meldung("Die Datenbank wird gerade verwendet und konnte nicht komprimiert werden.",
                        "Datenbank komprimieren");
                }
                else
                {
                    Meldung("Die Datenbank wurde komprimiert.", "Datenbank komprimieren");
                }
            }
            catch (Exception ex)
            {
                Meldung("Beim Komprimieren der Datenbank ist ein Fehler aufgetreten: " + ex.Message,
                    "Datenbank komprimieren");
            }
        }

        #endregion

        #region Commands

        // Jeder Bildschirm bekommt die gemeinsame Instanz seines ViewModels; die Fenster der
        // Lehrerdaten, der Fehlerliste, der Einstellungen und der Historie setzen ihr ViewModel
        // selbst. Nach dem Schließen wird "Aktuelles" neu gelesen.

        public ActionCommand AktuellesCommand
        {
            // A new command object on each get; it only rereads the counts.
            get { return new ActionCommand(p => this.Aktualisieren()); }
        }

        public ActionCommand EingabeCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    // The dialog is resolved first, and the list instance is prepared before being
                    // bound to it.
                    var dialog = ServiceProvider.Instance.Get<IEingabeDialog>();
                    // Leerer Suchtext lädt die Liste neu, mit dem Stand nach Import, Prüfung oder Ferien.
                    LehrerstammdatumListViewModel.Instance().SuchString = "";
                    // Binds the shared instance from Instance(), which its own public constructor
                    // may also have registered.
                    dialog.BindViewModel(LehrerstammdatumListViewModel.Instance());
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand FehlerlisteCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    // Checks all teachers before the dialog opens, so the error list it shows
                    // reflects the current data; this dialog is given no view model here.
                    ImportPL.Prüfen(Validierungsart.Gesamt, 0);
                    ServiceProvider.Instance.Get<IFehlerlisteDialog>().ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand MaßnahmenCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    var dialog = ServiceProvider.Instance.Get<IMaßnahmenDialog>();
                    // A new list view model on each opening, with both filters at -1; its
                    // constructor makes it the instance that Instance() hands to its rows.
                    dialog.BindViewModel(new MaßnahmenübersichtListViewModel(0));
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand StatistikCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    var dialog = ServiceProvider.Instance.Get<IStatistiktabelleListDialog>();
                    // A new view model per opening; its constructor rebuilds the stored table
                    // unless StatistikNichtAktualisieren is set, then loads and checks the rows.
                    dialog.BindViewModel(new StatistiktabelleListViewModel(0));
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand ImportCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    var dialog = ServiceProvider.Instance.Get<IImportDialog>();
                    // Built without a Dummy argument, unlike the list view models opened here.
                    dialog.BindViewModel(new ImportViewModel());
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand FerienCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    var dialog = ServiceProvider.Instance.Get<IFerienZeitraumListDialog>();
                    // Constructed fresh, so the holiday list is read anew each time the screen
                    // opens.
                    dialog.BindViewModel(new FerienZeitraumListViewModel(0));
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand BenutzerCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    var dialog = ServiceProvider.Instance.Get<IBenutzerListDialog>();
                    // Same pattern: resolve, bind a fresh list view model, wait for close,
                    // refresh.
                    dialog.BindViewModel(new BenutzerListViewModel(0));
                    dialog.ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand EinstellungCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    // Settings the dialog stored are loaded back into GlobaleEinstellungen before
                    // the counts are refreshed, so later reads see the new values.
                    ServiceProvider.Instance.Get<IEinstellungDialog>().ShowDialog();
                    GlobaleEinstellungen.LoadEigenschaften();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand HistorieCommand
        {
            get
            {
                return new ActionCommand(p =>
                {
                    // Opened without a bound view model; afterwards only the counts are refreshed.
                    ServiceProvider.Instance.Get<IHistorieDialog>().ShowDialog();
                    this.Aktualisieren();
                });
            }
        }

        public ActionCommand ExportCommand
        {
            // Export, backup, deletion and compaction run on the window itself and report through
            // Meldung; only the deletion refreshes the counts.
            get { return new ActionCommand(p => this.ExportAll()); }
        }

        public ActionCommand SicherungCommand
        {
            get { return new ActionCommand(p => this.DatenbankSichern()); }
        }

        public ActionCommand AltdatenLöschenCommand
        {
            get { return new ActionCommand(p => this.AltdatenLöschen()); }
        }

        public ActionCommand KomprimierenCommand
        {
            get { return new ActionCommand(p => this.DatenbankKomprimieren()); }
        }

        public ActionCommand HilfeCommand
        {
            // Passes an empty topic to the help display.
            get { return new ActionCommand(p => Hilfe.Anzeigen("")); }
        }

        #endregion
    }
}
