/*
 * Runs data imports per import kind from commands, reporting progress in Nachricht and results
 * through message boxes in Dialogs. Each command calls Datenimport, which runs
 * ImportSchnittstelle.Datenimport under a wait cursor. When new data arrived, it resets
 * Bewegungsdatenkataloge and calls Validierung. Validierung deletes every entry in the
 * ImportManager's import list; if an unchecked entry of a listed kind was seen, it runs
 * ImportPL.Prüfen and reports the result. Each constructor call stores its instance in a static
 * field that Instance() returns.
 */
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Export;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Enums;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.Validations;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Obmelia.Ui.ViewModels
{
    public class ImportViewModel : ViewModel
    {
        private int _importArt;
        private string _nachricht;

        /// <summary>
        /// Holds the most recently constructed instance; Instance() returns null until the
        /// constructor has run once.
        /// </summary>
        private static ImportViewModel instance;
        private ObservableCollection<ImportViewModel> _import;
        /// <summary>
        /// These flags start true and feed the can-execute predicates of the matching import
        /// commands, so setting one false disables that command.
        /// </summary>
        private bool _isValidStamm = true;
        private bool _isValidKrankheit = true;
        private bool _isValidUnterricht = true;
        private bool _isValidAbteilung = true;
        private bool _isValidFerien = true;

        /// <summary>
        /// Dialogs-Property
        /// </summary>
        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get
            {
                return _Dialogs;
            }
        }
        /// <summary>
        /// Message boxes from Datenimport and Validierung are shown by passing this collection to
        /// their Show method.
        /// </summary>
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        /// <summary>
        /// Public Geter/Setter für die ImportArt
        /// </summary>
        public int Importart
        {
            get
            {
                return _importArt;
            }
            set
            {
                _importArt = value;
                OnPropertyChanged("Importart");
            }
        }
        /// <summary>
        /// Public Getter/Setter für die Nachricht
        /// </summary>
        public string Nachricht
        {
            get
            {
                return _nachricht;
            }
            set
            {
                _nachricht = value;
                OnPropertyChanged("Nachricht");
            }
        }
        /// <summary>
        /// Public Getter/Setter, ob Import aktiv oder nicht
        /// </summary>
        public bool IsValidStamm
        {
            get
            {
                return _isValidStamm;
            }
            set
            {
                _isValidStamm = value;
                OnPropertyChanged("IsValidStamm");
            }
        }
        /// <summary>
        /// Public Getter/Setter, ob Import aktiv oder nicht
        /// </summary>
        public bool IsValidKrankheit
        {
            get
            {
                return _isValidKrankheit;
            }
            set
            {
                _isValidKrankheit = value;
                OnPropertyChanged("IsValidKrankheit");
            }
        }
        /// <summary>
        /// Public Getter/Setter, ob Import aktiv oder nicht
        /// </summary>
        public bool IsValidUnterricht
        {
            get
            {
                return _isValidUnterricht;
            }
            set
            {
                _isValidUnterricht = value;
                OnPropertyChanged("IsValidUnterricht");
            }
        }
        /// <summary>
        /// Public Getter/Setter, ob Import aktiv oder nicht
        /// </summary>
        public bool IsValidAbteilung
        {
            get
            {
                return _isValidAbteilung;
            }
            set
            {
                _isValidAbteilung = value;
                OnPropertyChanged("IsValidAbteilung");
            }
        }
        /// <summary>
        /// Public Getter/Setter, ob Import aktiv oder nicht
        /// </summary>
        public bool IsValidFerien
        {
            get
            {
                return _isValidFerien;
            }
            set
            {
                _isValidFerien = value;
                OnPropertyChanged("IsValidFerien");
            }
        }

        /// <summary>
        /// Öffentliche Methode, um auf das ImportViewModel Objekt zugreifen zu können
        /// </summary>
        /// <returns></returns>
        public static ImportViewModel Instance()
        {
            return instance;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ImportViewModel()
        {
            Nachricht = "";
            // Each new instance replaces the previous one in the static field.
            instance = this;
        }

        /// <summary>
        /// Menge der ImportViewModel Objekte
        /// </summary>
        public ObservableCollection<ImportViewModel> Import
        {
            get
            {
                return _import;
            }

            set
            {
                _import = value;
                OnPropertyChanged("Import");
                // The setter also raises a notification for Nachricht, although Nachricht itself
                // is unchanged here.
                OnPropertyChanged("Nachricht");
            }
        }

        /// <summary>
        /// Command für die Stammdatenimport
        /// </summary>
        public ActionCommand ImportStammCommand
        {
            get
            {
                // The second lambda is the can-execute predicate; it reads IsValidStamm each time
                // it is evaluated.
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Stamm);
                }
                    , (v) => { return IsValidStamm; });

                return result;
            }
        }
        /// <summary>
        /// Command für die Krankheitsdatenimport
        /// </summary>
        public ActionCommand ImportKrankheitCommand
        {
            get
            {
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Krankheit);
                }
                    , (v) => { return IsValidKrankheit; });

                return result;
            }
        }
        /// <summary>
        /// Command für die Unterrichtsdatenimport
        /// </summary>
        public ActionCommand ImportUnterrichtCommand
        {
            get
            {
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Unterricht);
                }
                    , (v) => { return IsValidUnterricht; });

                return result;
            }
        }
        /// <summary>
        /// Command für die Abteilungsdatenimport
        /// </summary>
        public ActionCommand ImportAbteilungCommand
        {
            get
            {
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Abteilung);
                }
                    , (v) => { return IsValidAbteilung; }
                    );

                return result;
            }
        }
        /// <summary>
        /// Command für die Ferienzeiten
        /// </summary>
        public ActionCommand ImportFerienCommand
        {
            get
            {
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Ferien);
                }
                    , (v) => { return IsValidFerien; });

                return result;
            }
        }
        /// <summary>
        /// Command für die Gruppenprozesse
        /// </summary>
        public ActionCommand GruppenprozesseCommand
        {
            get
            {
                // Built without a can-execute predicate, so no IsValid flag gates this command.
                ActionCommand result = new ActionCommand((b) =>
                {
                    Datenimport(ImportartEnums.Gruppenprozesse);
                }
                    );

                return result;
            }
        }

        /// <summary>
        /// Importvalidierung
        /// </summary>
        private void Validierung()
        {
            // Becomes true when at least one unchecked entry of the listed kinds is seen, which
            // decides whether ImportPL.Prüfen runs.
            bool anzeigen = false;

            ImportManager manager = new ImportManager();
            foreach (Import importitem in manager.ImportList)
            {
                // True for an entry whose Importtabelle is one of the listed kinds and whose
                // Geprüft flag is false.
                if (importitem.Importtabelle == (int)ImportartEnums.Stamm && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Unterricht && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Krankheit && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Unterricht && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Abteilung && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Unterricht && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Ferien && !importitem.Geprüft
                || importitem.Importtabelle == (int)ImportartEnums.Unterricht && !importitem.Geprüft)
                {
                    anzeigen = true;
                }

                // Every entry is deleted, whether or not it set anzeigen, using a new manager for
                // each deletion.
                new ImportManager().DeleteImport(importitem.Id);
            }

            if (anzeigen)
            {
                try
                {
                    // Prüfen returns true when it found errors; a false result shows no message.
                    bool fehler = ImportPL.Prüfen(Validierungsart.NeueValidieren, 0);
                    if (fehler)
                    {
                        MessageBoxViewModel box = new MessageBoxViewModel("", "")
                        {
                            Message = "Es wurden Fehler beim Import gefunden."
                        };
                        box.Show(Dialogs);
                    }
                }
                catch (Exception)
                {
                    // Any exception from the check is caught here and only a generic message is
                    // shown; the exception details are discarded.
                    MessageBoxViewModel box = new MessageBoxViewModel("", "")
                    {
                        Message = "Es sind schwerwiegende Fehler vorhanden, die eine erfolgreiche Ferhlerprüfung unmöglich machen.\r\nWurde evtl. beim Inmport ein falsches Importformat verwendet?"
                    };
                    box.Show(Dialogs);
                }
            }
        }
        /// <summary>
        /// Method for data import
        /// </summary>
        /// <param name="importart"></param>
        private void Datenimport(ImportartEnums importart)
        {
            // Stays 0 if the import call throws; the exception then leaves the method after the
            // finally block, so the final Nachricht update is skipped.
            int returnCode = 0;

            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                string nichtImportiert = "";
                // Resets the message for this run; later lines append to it.
                Nachricht = "Die Verarbeitung wurde gestartet.\r\n";
                returnCode = ImportSchnittstelle.Datenimport(importart, out nichtImportiert);
                // The return code is reported and validation runs only when new data was imported;
                // otherwise only the "no data" line is added.
                if (ImportSchnittstelle.SindNeueDatenImportiert())
                {
                    if (returnCode != 0)
                        Nachricht += "Der Import endete mit ReturnCode " + returnCode.ToString() + ".\r\n";

                    string nachricht = "Die Daten wurden verarbeitet. Die jetzt folgende Prüfung kann in Abhängigkeit von der Datenmenge einige Minuten dauern.";
                    MessageBoxViewModel box = new MessageBoxViewModel("", "")
                    {
                        Message = nachricht
                    };
                    // The information box is added before validation starts, so it is already in
                    // Dialogs while the check runs.
                    box.Show(Dialogs);

                    // Cached catalogues are reset before validation so the check sees the newly
                    // imported data.
                    Bewegungsdatenkataloge.Reset();
                    Validierung();
                }
                else
                {
                    Nachricht += "Es wurden keine Daten verarbeitet.\r\n";
                }
            }
            finally
            {
                // The cursor override is cleared even when the import throws.
                Mouse.OverrideCursor = null;
            }
            // A zero code replaces the whole message, including the "no data" text. Example:
            // returnCode 0 leaves only "Ende"; returnCode 2 keeps the text with "ReturnCode 2".
            if (returnCode == 0)
                Nachricht = "Ende";
        }
    }
}
