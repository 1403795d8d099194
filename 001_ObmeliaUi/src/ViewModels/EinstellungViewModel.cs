/*
 * Settings view model that loads one stored Einstellung record and several values from the static
 * GlobaleEinstellungen into bindable properties, and writes them back. Every property setter
 * stores its backing field and raises OnPropertyChanged with its own name as a string literal.
 * UpdateEinstellung clamps the scale factor, saves a new Einstellung built from the backing fields
 * through the EinstellungManager singleton, then handles a changed data folder, then copies the
 * global values and calls GlobaleEinstellungen.Save. The commands call the add and update methods
 * or open folder pickers, and every dialog is shown through the Dialogs collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using System.IO;

namespace Obmelia.Ui.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class EinstellungViewModel : ViewModel
    {
        private int _id;
        private string _kennwort;
        private int _anzahlAnmeldungen;
        private DateTime _erhebungszeitraumBegin;
        private DateTime _erhebungszeitraumEnde;
        private DateTime _erhebungsStichtag;
        private bool _debug;
        private int _schulNummer;
        private double _scaleFactor;
        private bool _löschabfrage;
        private bool _kontinuitätsprüfung;
        private bool _automatischeSicherung;
        private bool _stdMontag;
        private bool _stdDienstag;
        private bool _stdMittwoch;        
        private bool _stdDonnerstag;
        private bool _stdFreitag;
        private bool _stdSamstag;
        private int _bEMabTage;
        private bool _schulauflösung;
        private bool _probeerhebung;
        private bool _statistikNichtAktualisieren;
        private double _dBVersion;
        /// <summary>
        /// Static, so one list is shared by all instances; each read of Schulen clears and refills
        /// it, and a list returned earlier changes along with it.
        /// </summary>
        private static List<Schule> schulListe;

        /// <summary>
        /// Dialogs created by this view model, such as the error message box and the folder
        /// pickers, are shown through this collection.
        /// </summary>
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();
        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }
        /// <summary>
        /// The names passed to OnPropertyChanged here and in every other setter are literals, so
        /// renaming a property means changing its string too.
        /// </summary>
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("Id");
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

        public int AnzahlAnmeldungen
        {
            get { return _anzahlAnmeldungen; }
            set
            {
                _anzahlAnmeldungen = value;
                OnPropertyChanged("AnzahlAnmeldungen");
            }
        }

        public DateTime ErhebungszeitraumBegin
        {
            get { return _erhebungszeitraumBegin; }
            set
            {
                _erhebungszeitraumBegin = value;
                OnPropertyChanged("ErhebungszeitraumBegin");
            }
        }

        public DateTime ErhebungszeitraumEnde
        {
            get { return _erhebungszeitraumEnde; }
            set
            {
                _erhebungszeitraumEnde = value;
                OnPropertyChanged("ErhebungszeitraumEnde");
            }
        }

        public DateTime ErhebungsStichtag
        {
            get { return _erhebungsStichtag; }
            set
            {
                _erhebungsStichtag = value;
                OnPropertyChanged("ErhebungsStichtag");
            }
        }

        public bool Debug
        {
            get { return _debug; }
            set
            {
                _debug = value;
                OnPropertyChanged("Debug");
            }
        }

        public int SchulNummer
        {
            get { return _schulNummer; }
            set
            {
                _schulNummer = value;
                OnPropertyChanged("SchulNummer");
            }
        }

        /// <summary>
        /// The setter accepts any value; the range 0.5 to 2.0 is applied only in UpdateEinstellung,
        /// which writes the backing field directly and so raises no change notification for the
        /// clamped value.
        /// </summary>
        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                _scaleFactor = value;
                OnPropertyChanged("ScaleFactor");
            }
        }

        /// <summary>
        /// Löschabfrage and Kontinuitätsprüfung are not part of the Einstellung record; they are
        /// read from and written to GlobaleEinstellungen only.
        /// </summary>
        public bool Löschabfrage
        {
            get { return _löschabfrage; }
            set
            {
                _löschabfrage = value;
                OnPropertyChanged("Löschabfrage");
            }
        }

        public bool Kontinuitätsprüfung
        {
            get { return _kontinuitätsprüfung; }
            set
            {
                _kontinuitätsprüfung = value;
                OnPropertyChanged("Kontinuitätsprüfung");
            }
        }

        public bool AutomatischeSicherung
        {
            get { return _automatischeSicherung; }
            set
            {
                _automatischeSicherung = value;
                OnPropertyChanged("AutomatischeSicherung");
            }
        }

        public bool StdMontag
        {
            get { return _stdMontag; }
            set
            {
                _stdMontag = value;
                OnPropertyChanged("StdMontag");
            }
        }

        public bool StdDienstag
        {
            get { return _stdDienstag; }
            set
            {
                _stdDienstag = value;
                OnPropertyChanged("StdDienstag");
            }
        }

        public bool StdMittwoch
        {
            get { return _stdMittwoch; }
            set
            {
                _stdMittwoch = value;
                OnPropertyChanged("StdMittwoch");
            }
        }

        public bool StdDonnerstag
        {
            get { return _stdDonnerstag; }
            set
            {
                _stdDonnerstag = value;
                OnPropertyChanged("StdDonnerstag");
            }
        }

        public bool StdFreitag
        {
            get { return _stdFreitag; }
            set
            {
                _stdFreitag = value;
                OnPropertyChanged("StdFreitag");
            }
        }

        public bool StdSamstag
        {
            get { return _stdSamstag; }
            set
            {
                _stdSamstag = value;
                OnPropertyChanged("StdSamstag");
            }
        }

        public int BEMabTage
        {
            get { return _bEMabTage; }
            set
            {
                _bEMabTage = value;
                OnPropertyChanged("BEMabTage");
            }
        }

        public double DBVersion
        {
            get { return _dBVersion; }
            set
            {
                _dBVersion = value;
                OnPropertyChanged("DBVersion");
            }
        }

        public bool Schulauflösung
        {
            get { return _schulauflösung; }
            set
            {
                _schulauflösung = value;
                OnPropertyChanged("Schulauflösung");
            }
        }

        public bool Probeerhebung
        {
            get { return _probeerhebung; }
            set
            {
                _probeerhebung = value;
                OnPropertyChanged("Probeerhebung");
            }
        }

        public bool StatistikNichtAktualisieren
        {
            get { return _statistikNichtAktualisieren; }
            set
            {
                _statistikNichtAktualisieren = value;
                OnPropertyChanged("StatistikNichtAktualisieren");
            }
        }

        /// <summary>
        /// Each read creates a new SchuleManager and rebuilds the shared static list, and the same
        /// list instance is returned every time.
        /// </summary>
        public List<Schule> Schulen
        {
            get
            {
                return GetSchulen();
            }
        }

        private string _documentPath;
        /// <summary>
        /// The constructor sets this to the database folder plus "Dokumente", for example a
        /// DatenbankPfad of C:\Daten gives C:\Daten\Dokumente.
        /// </summary>
        public string DocumentPath
        {
            get { return _documentPath; }
            set
            {
                _documentPath = value;
                OnPropertyChanged("DocumentPath");
            }
        }

        private string _dataPath;
        /// <summary>
        /// UpdateEinstellung compares this with GlobaleEinstellungen.DatenbankPfad; any difference
        /// starts the move or the repointing of the database.
        /// </summary>
        public string DataPath
        {
            get { return _dataPath; }
            set
            {
                _dataPath = value;
                OnPropertyChanged("DataPath");
            }
        }

        private string _programPath;
        public string ProgramPath
        {
            get { return _programPath; }
            set
            {
                _programPath = value;
                OnPropertyChanged("ProgramPath");
            }
        }

        private int _erfassungsjahr;
        private int _printModus;

        private bool _useSubfolder;

        public int PrintModus
        {
            get { return _printModus; }
            set
            {
                _printModus = value;
                OnPropertyChanged("PrintModus");
            }
        }

        /// <summary>
        /// Jahr in dem die Erhebung durchgeführt wird.
        /// </summary>
        public int Erfassungsjahr
        {
            get { return _erfassungsjahr; }
            set
            {
                _erfassungsjahr = value;
                OnPropertyChanged("Erfassungsjahr");
            }
        }

        public bool UseSubfolder
        {
            get { return _useSubfolder; }
            set
            {
                _useSubfolder = value;
                OnPropertyChanged("UseSubfolder");
            }
        }

        /// <summary>
        /// Creates the static list on first use, then clears it and copies each school from a fresh
        /// SchuleManager's SchulenList in its order.
        /// </summary>
        private List<Schule> GetSchulen()
        {
            if (schulListe == null)
            {
                schulListe = new List<Schule>();
            }
            schulListe.Clear();
            SchuleManager schuleManager = new SchuleManager();
            foreach (Schule schule in schuleManager.SchulenList)
            {
                schulListe.Add(schule);
            }
            return schulListe;
        }

        /// <summary>
        /// Loads nothing: all fields keep their defaults (0, null, false, DateTime.MinValue) and
        /// only the Dialogs collection is created by its field initializer.
        /// </summary>
        public EinstellungViewModel(int Dummy)
        {
            
            }

        /// <summary>
        /// Reads one record through a new EinstellungManager and assigns it through the property
        /// setters, so each value raises its change notification.
        /// </summary>
        public EinstellungViewModel()
        {
            EinstellungManager manager = new EinstellungManager();
            Einstellung einstellung = manager.GetEinstellung();
            Id = einstellung.Id;
            Kennwort = einstellung.Kennwort;
            AnzahlAnmeldungen = einstellung.AnzahlAnmeldungen;
            ErhebungszeitraumBegin = einstellung.ErhebungszeitraumBegin;
            ErhebungszeitraumEnde = einstellung.ErhebungszeitraumEnde;
            ErhebungsStichtag = einstellung.ErhebungsStichtag;
            Debug = einstellung.Debug;
            SchulNummer = einstellung.SchulNummer;
            AutomatischeSicherung = einstellung.AutomatischeSicherung;
            StdMontag = einstellung.StdMontag;
            StdDienstag = einstellung.StdDienstag;
            StdMittwoch = einstellung.StdMittwoch;
            StdDonnerstag = einstellung.StdDonnerstag;
            StdFreitag = einstellung.StdFreitag;
            StdSamstag = einstellung.StdSamstag;
            BEMabTage = einstellung.BEMabTage;
            DBVersion = einstellung.DBVersion;
            Schulauflösung = einstellung.Schulauflösung;
            Probeerhebung = einstellung.Probeerhebung;
            StatistikNichtAktualisieren = einstellung.StatistikNichtAktualisieren;
            // The paths, print mode, year and subfolder flag come from GlobaleEinstellungen, not
            // from the stored record.
            DocumentPath = Path.Combine(GlobaleEinstellungen.DatenbankPfad, "Dokumente");
            ProgramPath = GlobaleEinstellungen.ProgrammPfad;
            DataPath = GlobaleEinstellungen.DatenbankPfad;
            PrintModus = GlobaleEinstellungen.PrintModus;
            Erfassungsjahr = GlobaleEinstellungen.Erfassungsjahr;
            UseSubfolder = GlobaleEinstellungen.UseSubfolder;

            // ScaleFactor is taken from the global settings here, while the
            // CurrentSelectedEinstellung setter takes it from the record.
            Löschabfrage = GlobaleEinstellungen.Löschabfrage;
            Kontinuitätsprüfung = GlobaleEinstellungen.Kontinuitätsprüfung;
            ScaleFactor = GlobaleEinstellungen.ScaleFactor;        
        }

        private Einstellung _currentSelectedEinstellung;

        /// <summary>
        /// Copies only a subset of the record into the properties; the weekday flags, BEMabTage,
        /// Schulauflösung, Probeerhebung and StatistikNichtAktualisieren keep their values. A null
        /// value is stored, but no property changes and no notification is raised.
        /// </summary>
        public Einstellung CurrentSelectedEinstellung
        {
            get { return _currentSelectedEinstellung; }
            set
            {
                _currentSelectedEinstellung = value;

                if (_currentSelectedEinstellung != null)
                {
                    Id = _currentSelectedEinstellung.Id;
                    Kennwort = _currentSelectedEinstellung.Kennwort;
                    AnzahlAnmeldungen = _currentSelectedEinstellung.AnzahlAnmeldungen;
                    ErhebungszeitraumBegin = _currentSelectedEinstellung.ErhebungszeitraumBegin;
                    ErhebungszeitraumEnde = _currentSelectedEinstellung.ErhebungszeitraumEnde;
                    ErhebungsStichtag = _currentSelectedEinstellung.ErhebungsStichtag;
                    Debug = _currentSelectedEinstellung.Debug;
                    SchulNummer = _currentSelectedEinstellung.SchulNummer;
                    ScaleFactor = _currentSelectedEinstellung.ScaleFactor;
                    DBVersion = _currentSelectedEinstellung.DBVersion;
                    AutomatischeSicherung = _currentSelectedEinstellung.AutomatischeSicherung;
                    OnPropertyChanged("CurrentSelectedEinstellung");
                }
            }
        }


        /// <summary>
        /// Always true, so the add and update commands that use it as their can-execute check are
        /// always enabled.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Every value except id is passed to the manager, and Id is set to the value the manager
        /// returns.
        /// </summary>
        public void AddEinstellung(string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin,
           DateTime erhebungszeitraumEnde, DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor, bool automatischeSicherung, 
            bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage,
            double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren, int id)
        {
            EinstellungManager manager = new EinstellungManager();
            Id = manager.AddEinstellung(kennwort, anzahlAnmeldungen, erhebungszeitraumBegin,
         erhebungszeitraumEnde, erhebungsStichtag, debug, schulNummer, scaleFactor, automatischeSicherung,
            stdMontag, stdDienstag, stdMittwoch, stdDonnerstag, stdFreitag, stdSamstag, bEMabTage, dBVersion, schulauflösung,
            probeerhebung, statistikNichtAktualisieren);
        }

        /// <summary>
        /// The order matters: the record is saved first, then the data folder is handled, and the
        /// global values are saved last, after DatenbankPfad has its final value.
        /// </summary>
        public void UpdateEinstellung()
        {
            // Clamps to the range 0.5 to 2.0: 0.3 becomes 0.5, 2.5 becomes 2.0, and 1.0 is left
            // unchanged.
            if (_scaleFactor < 0.5)
            {
                _scaleFactor = 0.5;
            }

            if (_scaleFactor > 2.0)
            {
                _scaleFactor = 2.0;
            }

            // Built from the backing fields after clamping, so the saved record holds the clamped
            // scale factor.
            Einstellung einstellung = new Einstellung(_id, _kennwort, _anzahlAnmeldungen, _erhebungszeitraumBegin,
    _erhebungszeitraumEnde, _erhebungsStichtag, _debug, _schulNummer, _scaleFactor, _automatischeSicherung,
    _stdMontag, _stdDienstag, _stdMittwoch, _stdDonnerstag, _stdFreitag, _stdSamstag, _bEMabTage, _dBVersion, _schulauflösung, _probeerhebung, _statistikNichtAktualisieren);

            // Saving goes through the singleton from Instance(), while the constructor and
            // AddEinstellung each create a new EinstellungManager.
            EinstellungManager manager = EinstellungManager.Instance();
            manager.UpdateEinstellung(einstellung);

            // This is an exact, case-sensitive string comparison, so a path that differs only in
            // letter case or a trailing separator counts as a change.
            if (GlobaleEinstellungen.DatenbankPfad != DataPath)
            {
                // If no OBMELIA.mdb exists in the target folder, the data folder is moved there; if
                // one already exists, only the connection strings are pointed at it and nothing is
                // moved.
                if (!File.Exists(Path.Combine(DataPath, "OBMELIA.mdb")))
                {
                    string error;
                    // The error text is returned through the out parameter and is used only when
                    // the result is non-zero.
                    int ok = GlobaleEinstellungen.DatenVezeichnisVerschieben(GlobaleEinstellungen.DatenbankPfad, DataPath, out error);
                    // A non-zero result from the move means failure and the error text is shown in
                    // a dialog. While the new folder has no database, the connection stays on the
                    // old folder and the old path is kept; a database moved before the failure is
                    // followed to the new folder.
                    if (ok != 0)
                    {
                        // The message box is shown through Dialogs with the error text appended to
                        // a fixed German prefix.
                        new MessageBoxViewModel("","") { Message = "Es ist eine Fehler aufgetreten: " + error }.Show(this.Dialogs);
                        if (!File.Exists(Path.Combine(DataPath, "OBMELIA.mdb")))
                        {
                            // Resetting DataPath to the old folder means the assignment after this
                            // block writes back the unchanged path.
                            DataPath = GlobaleEinstellungen.DatenbankPfad;
                        }
                        else
                        {
                            GlobaleEinstellungen.ModifyConnectionStrings(DataPath);
                        }
                    }

                }
                else
                {
                    GlobaleEinstellungen.ModifyConnectionStrings(DataPath);
                }
                // Reached in every branch: after a successful move, after a failed move (old or
                // new path as chosen above), and after only repointing the connection strings.
                GlobaleEinstellungen.DatenbankPfad = DataPath;
            }

            // These globals take their values from the backing fields, so the clamped scale factor
            // is the one persisted by Save.
            GlobaleEinstellungen.ScaleFactor = _scaleFactor;
            GlobaleEinstellungen.UseSubfolder = this._useSubfolder;
            GlobaleEinstellungen.PrintModus = this._printModus;
            GlobaleEinstellungen.Löschabfrage = _löschabfrage;
            GlobaleEinstellungen.Kontinuitätsprüfung = _kontinuitätsprüfung;            
            GlobaleEinstellungen.Save();
        }

        /// <summary>
        /// The picker starts at the current global database folder, and DataPath takes the selected
        /// path as soon as Show returns; nothing is moved until UpdateEinstellung runs.
        /// </summary>
        private void OpenDatenbankverzeichnis()
        {
            var dialog = new FolderBrowserDialogViewModel();
            dialog.Description = "Datenbankverzeichnis festlegen";
            dialog.SelectedPath = GlobaleEinstellungen.DatenbankPfad;
            dialog.Show(this.Dialogs);
            this.DataPath = dialog.SelectedPath;
        }

        private void OpenDokumentverzeichnis()
        {
            var dialog = new FolderBrowserDialogViewModel();
            dialog.Description = "Dokumentverzeichnis festlegen";
            // The picker starts at GlobaleEinstellungen.DokumentPfad, which need not match the
            // DocumentPath value the constructor derived from the database folder.
            dialog.SelectedPath = GlobaleEinstellungen.DokumentPfad;
            dialog.Show(this.Dialogs);
            this.DocumentPath = dialog.SelectedPath; 
        }

        /// <summary>
        /// Each read of this property builds a new ActionCommand, and the lambda reads the property
        /// values at execution time, not at creation.
        /// </summary>
        public ActionCommand AddEinstellungCommand
        {
            get
            {
                return new ActionCommand(b =>
                {
                    AddEinstellung(Kennwort, AnzahlAnmeldungen, ErhebungszeitraumBegin,
           ErhebungszeitraumEnde, ErhebungsStichtag, Debug, SchulNummer, ScaleFactor, AutomatischeSicherung, 
            StdMontag, StdDienstag, StdMittwoch, StdDonnerstag, StdFreitag, StdSamstag, BEMabTage, 
            DBVersion, Schulauflösung, Probeerhebung, StatistikNichtAktualisieren, Id);
                }, v => IsValid);
            }
        }

        /// <summary>
        /// Like the add command, this is rebuilt on each read and is always executable because
        /// IsValid is always true.
        /// </summary>
        public ActionCommand UpdateEinstellungCommand
        {
            get
            {
                return new ActionCommand(b =>
                {
                    UpdateEinstellung();
                }, v => IsValid);
            }
        }

        public ActionCommand OpenDatenbankverzeichnisCommand
        {
            get
            {
                // The can-execute argument is null for both folder commands.
                return new ActionCommand(b =>
                {
                    OpenDatenbankverzeichnis();
                }, null);
            }
        }

        public ActionCommand OpenDokumentverzeichnisCommand
        {
            get
            {
                return new ActionCommand(b =>
                {
                    OpenDokumentverzeichnis();
                }, null);
            }
        }
    }
}
