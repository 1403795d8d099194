/*
 * Holds the application's settings as static members that the whole UI reads, and prepares the
 * files they point to. The constructor resolves each folder from its arguments, the stored user
 * settings or the program folder, in that order. It then creates missing folders, copies template
 * databases, help and document templates into place, checks write access and refreshes older
 * copies. Next it points both settings stores at the databases, runs the schema check, loads the
 * stored Einstellung record and sets the Stichtag. The other static methods move the data folder,
 * compute and persist survey dates, and scale window sizes, all using the static paths the
 * constructor filled in.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;

using Obmelia.Business;
using Obmelia.Data;
using QueryHistorie = Obmelia.Data.QueryHistorie;
using Obmelia.Ui.Properties;

namespace Obmelia.Ui.Common
{
    public class GlobaleEinstellungen
    {
        /// <summary>
        /// Backing field for Br; only its setter assigns it, so HatPersonalnummer stays in step
        /// with it.
        /// </summary>
        private static int _br;

        /// <summary>
        /// Filled from the stored Einstellung record by LoadEigenschaften.
        /// </summary>
        public static double DbVersion { get; set; }
        public static bool Schulauflösung { get; set; }
        public static bool Probeerhebung { get; set; }

        private static bool _statistikNichtAktualisieren;
        /// <summary>
        /// Unlike the plain properties, assigning this writes the value straight through to the
        /// stored Einstellung record.
        /// </summary>
        public static bool StatistikNichtAktualisieren
        {
            get { return _statistikNichtAktualisieren; }
            set
            {
                _statistikNichtAktualisieren = value;
                EinstellungManager.Instance()
                    .UpdateStatistikNichtAktualisieren(_statistikNichtAktualisieren);
            }
        }
        public static string Benutzer { get; set; }
        public static string Kennwort { get; set; }
        public static DateTime ErhebungszeitraumBegin { get; set; }
        public static DateTime ErhebungszeitraumEnde { get; set; }
        public static DateTime ErhebungsStichtag { get; set; }
        public static bool Debug { get; set; }
        public static int SchulNummer { get; set; }
        /// <summary>
        /// Multiplier applied by GetWindowWidth and GetWindowHeigth to standard window sizes; read
        /// from and saved back to the user settings.
        /// </summary>
        public static double ScaleFactor { get; set; }
        public static bool AutomatischeSicherung { get; set; }
        public static int AnzahlAnmeldungen { get; set; }
        public static bool UseSubfolder { get; set; }
        public static string DatenbankPfad { get; set; }
        public static string ObmeliaTabsPfad { get; set; }
        public static string DokumentPfad { get; set; }
        public static string HelpPfad { get; set; }
        public static string SicherungsPfad { get; set; }
        public static string DokumentvorlagenPfad { get; set; }
        public static string Systempfad { get; set; }
        /// <summary>
        /// Assigned only when a non-empty key is passed, so an empty argument keeps the value
        /// already held.
        /// </summary>
        public static string Key { get; set; }
        public static string ProgrammPfad { get; set; }
        public static string Provider { get; set; }
        public static int PrintModus { get; set; }
        /// <summary>
        /// Always set to the current calendar year when LoadEigenschaften runs, not read from
        /// storage.
        /// </summary>
        public static int Erfassungsjahr { get; set; }
        public static bool StdMontag { get; set; }
        public static bool StdDienstag { get; set; }
        public static bool StdMittwoch { get; set; }
        public static bool StdDonnerstag { get; set; }
        public static bool StdFreitag { get; set; }
        public static bool StdSamstag { get; set; }
        public static int BEMabTage { get; set; }
        /// <summary>
        /// Taken from SystemParameters.WorkArea, the desktop area without the taskbar, and used as
        /// the upper bound for scaled window sizes.
        /// </summary>
        public static int ScreenWidth { get; set; }
        public static int ScreenHeight { get; set; }
        public static string Connectionstring { get; set; }
        public static bool Löschabfrage { get; set; }
        public static bool Kontinuitätsprüfung { get; set; }

        /// <summary>
        /// When true, Datenimport adds the TS flag to the GPCIO.exe arguments.
        /// </summary>
        public static bool TS = false;
        public static bool Vdnk = false;
        public static bool Eingabedialog = false;
        /// <summary>
        /// Chooses the online help over the local OBMELIA.chm in Hilfe.Anzeigen.
        /// </summary>
        public static bool Webhilfe = false;

        /// <summary>
        /// Assigning Br recomputes HatPersonalnummer: values 1 and 5 set it to true, every other
        /// value sets it to false.
        /// </summary>
        public static int Br
        {
            get { return _br; }
            set
            {
                _br = value;
                if ((_br == 1) || (_br == 5))
                {
                    HatPersonalnummer = true;
                }
                else
                {
                    HatPersonalnummer = false;
                }
            }
        }

        public static bool HatPersonalnummer { get; set; }

        /// <summary>
        /// An empty string for datenbankpfad, systempfad or obmeliaTabs means the stored setting or the
        /// program folder is used instead.
        /// </summary>
        public GlobaleEinstellungen(string datenbankpfad, string systempfad, string obmeliaTabs, bool eingabedialog,
            int schulnummer, bool ts, bool vdnk, string key, bool webhilfe)
        {
            // Upgrade carries user settings forward from the store of an earlier application
            // build. Clearing the flag and saving keeps this to the first start after an update.
            if (Settings.Default.UpgradeRequired)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }

            TS = ts;
            Vdnk = vdnk;

            ScreenWidth = (int)SystemParameters.WorkArea.Width;
            ScreenHeight = (int)SystemParameters.WorkArea.Height;

            SchulNummer = schulnummer;
            Benutzer = Settings.Default.Benutzerkennung;
            Löschabfrage = Settings.Default.Löschabfrage;

            Eingabedialog = eingabedialog;
            Webhilfe = webhilfe;

            // ProgrammPfad is resolved first because the fallbacks for the other folders and every
            // template copy below build on it.
            ProgrammPfad = Settings.Default.ProgrammPfad;
            if (String.IsNullOrWhiteSpace(ProgrammPfad))
            {
                ProgrammPfad = GetApplicationsPath();
            }
            DatenbankPfad = datenbankpfad != ""
                ? datenbankpfad
                : Settings.Default.DatenbankPfad;
            ObmeliaTabsPfad = (obmeliaTabs != "")
                ? obmeliaTabs
                : ProgrammPfad;
            // A given system folder takes the help and document templates with it. Without one,
            // help stays in the program folder and the template folder comes from the stored
            // setting.
            if (systempfad != "")
            {
                DokumentvorlagenPfad = Path.Combine(systempfad, "Dokumentvorlagen");
                HelpPfad = Path.Combine(systempfad, "Help");
                Systempfad = systempfad;
            }
            else
            {
                DokumentvorlagenPfad = Settings.Default.DokumentvorlagenPfad;
                HelpPfad = Path.Combine(ProgrammPfad, "Help");
                Systempfad = ProgrammPfad;
            }

            if (!string.IsNullOrEmpty(key))
            {
                Key = key;
            }
            PrintModus = Settings.Default.PrintModus;
            UseSubfolder = Settings.Default.UseSubfolder;
            ScaleFactor = Settings.Default.ScaleFactor;
            Kontinuitätsprüfung = Settings.Default.Kontinuitätsprüfung;

            // A database folder that is still blank after the argument and the stored setting
            // falls back to the program folder.
            if (string.IsNullOrWhiteSpace(DatenbankPfad))
            {
                DatenbankPfad = GetApplicationsPath();
            }

            if (!Directory.Exists(DatenbankPfad))
            {
                try
                {
                    Directory.CreateDirectory(DatenbankPfad);
                }
                catch
                {
                    // Application.Current.Shutdown does not return early, so the constructor returns
                    // here itself; after the failures below it keeps running.
                    MessageBox.Show(
                        "Das OBMELIA-Datenbankverzeichnis (/DV) existiert nicht und konnte auch nicht angelegt werden!");
                    Application.Current.Shutdown();
                    return;
                }
            }

            // A new database is created from the shipped template file; an existing OBMELIA.mdb is
            // never overwritten here.
            if (!File.Exists(Path.Combine(DatenbankPfad, "OBMELIA.mdb")))
            {
                try
                {
                    File.Copy(Path.Combine(ProgrammPfad, "OBMELIA.mdb.Vorlage"),
                        Path.Combine(DatenbankPfad, "OBMELIA.mdb"));
                }
                catch (System.Exception)
                {
                    MessageBox.Show("Die OBMELIA-Datenbank konnte nicht im angegeben Verzeichnis erstellt werden.");
                    Application.Current.Shutdown();
                }
            }

            // Unlike the OBMELIA.mdb copy, GPCTABS.mdb is copied under its own name, not from a
            // template file.
            if (!Directory.Exists(ObmeliaTabsPfad))
            {
                try
                {
                    Directory.CreateDirectory(ObmeliaTabsPfad);
                }
                catch
                {
                    MessageBox.Show(
                        "Das GPCTABS-Datenbankverzeichnis (/SD) existiert nicht und konnte auch nicht angelegt werden!");
                    Application.Current.Shutdown();
                }
            }

            if (!File.Exists(Path.Combine(ObmeliaTabsPfad, "GPCTABS.mdb")))
            {
                try
                {
                    File.Copy(Path.Combine(ProgrammPfad, "GPCTABS.mdb"),
                        Path.Combine(ObmeliaTabsPfad, "GPCTABS.mdb"));
                }
                catch (System.Exception)
                {
                    MessageBox.Show("Die GPCTABS-Datenbank konnte nicht im angegeben Verzeichnis erstellt werden.");
                    Application.Current.Shutdown();
                }
            }


            // The help and template folders are created and filled only for an explicit system
            // folder. Otherwise they are the program's own folders and are used as they are.
            if (systempfad != "")
            {
                if (!Directory.Exists(HelpPfad))
                {
                    try
                    {
                        Directory.CreateDirectory(HelpPfad);
                    }
                    catch
                    {
                        MessageBox.Show(
                            "Das Helpverzeichnis existiert nicht und konnte auch nicht angelegt werden!");
                        Application.Current.Shutdown();
                    }
                }

                if (!File.Exists(Path.Combine(HelpPfad, "OBMELIA.chm")))
                {
                    try
                    {
                        File.Copy(Path.Combine(ProgrammPfad, "Help", "OBMELIA.chm"),
                            Path.Combine(HelpPfad, "OBMELIA.chm"));
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Die Helpdatei konnte nicht im angegeben Verzeichnis erstellt werden.\r\n" +
                                        ex.Message);
                        Application.Current.Shutdown();
                    }
                }

                if (!Directory.Exists(DokumentvorlagenPfad))
                {
                    try
                    {
                        Directory.CreateDirectory(DokumentvorlagenPfad);
                    }
                    catch
                    {
                        MessageBox.Show(
                            "Das Dokumentvorlagenverzeichnis existiert nicht und konnte auch nicht angelegt werden!");
                        Application.Current.Shutdown();
                    }
                }

                // BEM-Vorlage-mP.pdf serves as the marker for the template set. If it is missing,
                // every file in the program's Dokumentvorlagen folder is copied over, overwriting
                // same-named files.
                if (!File.Exists(Path.Combine(DokumentvorlagenPfad, "BEM-Vorlage-mP.pdf")))
                {
                    try
                    {
                        var sourcePath = Path.Combine(ProgrammPfad, "Dokumentvorlagen");
                        foreach (var newPath in Directory.GetFiles(sourcePath, "*.*"))
                        {
                            // Strips the source folder and its separator to leave the bare file
                            // name; for example, "C:\Prog\Dokumentvorlagen\a.pdf" becomes "a.pdf".
                            var fileName = newPath.Substring(sourcePath.Length + 1);
                            File.Copy(Path.Combine(sourcePath, fileName),
                                Path.Combine(DokumentvorlagenPfad, fileName), true);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Die Dokumentvorlagen konnten nicht im angegeben Verzeichnis erstellt werden.\r\n" +
                                        ex.Message);
                        Application.Current.Shutdown();
                    }
                }
            }

            // Both branches put documents in DatenbankPfad\Dokumente. Only this one creates the
            // folder, and if that fails it uses DatenbankPfad itself.
            if (string.IsNullOrWhiteSpace(DokumentPfad) || DokumentPfad == ProgrammPfad)
            {
                DokumentPfad = Path.Combine(DatenbankPfad, "Dokumente");
                try
                {
                    if (!Directory.Exists(DokumentPfad))
                    {
                        Directory.CreateDirectory(DokumentPfad);
                    }
                }
                catch (System.Exception)
                {
                    DokumentPfad = DatenbankPfad;
                }
            }
            else
            {
                DokumentPfad = Path.Combine(DatenbankPfad, "Dokumente");
            }


            // Built from DokumentPfad, so backups follow the fallback to DatenbankPfad when the
            // Dokumente folder could not be created.
            SicherungsPfad = Path.Combine(DokumentPfad, "Sicherung");

            // This fallback runs before DateienAktualität, so template refreshing always has a
            // target folder.
            if (string.IsNullOrWhiteSpace(DokumentvorlagenPfad))
            {
                DokumentvorlagenPfad = Path.Combine(GetApplicationsPath(), "Dokumentvorlagen");
            }

            // These checks run after the copies above, so they test the folders the databases
            // actually ended up in. HelpPfad is tested even when no system folder was given.
            if (!HasWriteAccessToFolder(ObmeliaTabsPfad))
            {
                MessageBox.Show(
                    "Die Datei GPCTABS.mdb darf sich nicht in einem schreibeschützten Ordner befinden. Die Anwendung muss daher beendet werden.");
                
                Application.Current.Shutdown();
            }

            if (!HasWriteAccessToFolder(DatenbankPfad))
            {
                MessageBox.Show(
                    "Die Datenbank OBMELIA.mdb darf sich nicht in einem schreibeschützten Ordner befinden. Die Anwendung muss daher beendet werden.");
                
                Application.Current.Shutdown();
            }

            if (!HasWriteAccessToFolder(HelpPfad))
            {
                MessageBox.Show(
                    "Die Hilfedatei OBMELIA.chm darf sich nicht in einem schreibeschützten Ordner befinden. Die Anwendung muss daher beendet werden.");
                
                Application.Current.Shutdown();
            }

            // Updates copies outside the program folder only where the program's file is newer, so
            // existing installations pick up shipped updates.
            DateienAktualität();

            // The connection strings are set here, before the database check, the settings load
            // and the school lookup that follow.
            ModifyConnectionStrings(DatenbankPfad);
            ModifyGpctabsConnectionStrings(ObmeliaTabsPfad);

            // CheckDb returns an empty string when there is nothing to report; any other text is
            // shown to the user.
            var messageUpDateDb = Obmelia.Data.DBManager.UpdateDb.CheckDb();
            if (messageUpDateDb != "")
            {
                MessageBox.Show(messageUpDateDb);
            }

            LoadEigenschaften();

            // The Bezirksregierung of the school decides whether letters carry the Personalnummer.
            var schule = new SchuleManager().GetSchule(SchulNummer);
            if (schule != null)
            {
                Br = schule.SCK062;
            }

            // Runs after LoadEigenschaften because SetStichtag reads the day of the
            // ErhebungsStichtag loaded there. It then replaces that value with the date for the
            // current statistics year.
            SetStichtagStatistikjahr(false, false);
        }

        /// <summary>
        /// Proves write access by creating and deleting a test file. Only an access-denied error
        /// yields false; other IO exceptions reach the caller.
        /// </summary>
        private bool HasWriteAccessToFolder(string folderPath)
        {
            try
            {
                using (File.Create(Path.Combine(folderPath, "testwrite.tmp"))) {}
                File.Delete(Path.Combine(folderPath, "testwrite.tmp"));

                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes a subset of the static values back to the user settings and saves them; the paths
        /// read from arguments are stored as they were resolved.
        /// </summary>
        public static void Save()
        {
            Settings.Default.Benutzerkennung = Benutzer;
            Settings.Default.DatenbankPfad = DatenbankPfad;
            Settings.Default.DokumentPfad = DokumentPfad;
            Settings.Default.Löschabfrage = Löschabfrage;
            Settings.Default.ScaleFactor = ScaleFactor;
            Settings.Default.ProgrammPfad = ProgrammPfad;
            Settings.Default.PrintModus = PrintModus;
            Settings.Default.ProgrammPfad = ProgrammPfad;
            Settings.Default.Kontinuitätsprüfung = Kontinuitätsprüfung;
            Settings.Default.Save();
        }

        /// <summary>
        /// Persists only the user name, leaving the other settings untouched.
        /// </summary>
        public static void SaveBenutzer()
        {
            Settings.Default.Benutzerkennung = Benutzer;
            Settings.Default.Save();
        }

        /// <summary>
        /// Also swaps in a pending GPCIO update and recreates OBMELIA.mdb from the template if it is
        /// missing, so this must run with ProgrammPfad already set.
        /// </summary>
        public static void ModifyConnectionStrings(string datenbankPfad)
        {
            // KopiereDatenbank is needed only when the file is missing; it skips the copy again if
            // the file exists by then.
            var databasePath = Path.Combine(datenbankPfad,"OBMELIA.mdb");
            
            if (!File.Exists(databasePath))
            {
                KopiereDatenbank(datenbankPfad);
            }
            // Runs on every connection change, so a pending GPCIO update is installed before any
            // import can start it.
            KopiereGpcio();
            var connectionstr = string.Format(Obmelia.Data.DBManager.AccessDB.AccessOleDbConnectionStringFormat,
                databasePath);
            // The same string goes to QueryHistorie, to both the UI and Data settings stores and
            // to the static Connectionstring, so every layer opens the same file.
            QueryHistorie.Connection = connectionstr;
            Settings.Default["OBMELIAConnectionString"] = connectionstr;
            ((ApplicationSettingsBase)Obmelia.Data.Properties.Settings.Default)["OBMELIAConnectionString"] = connectionstr;
            Connectionstring = connectionstr;
        }
        /// <summary>
        /// Called with the GPCTABS folder. It formats the path with the Read connection format
        /// rather than the one used for OBMELIA.mdb.
        /// </summary>
        public static void ModifyGpctabsConnectionStrings(string programmPfad)
        {
            string databasePath = Path.Combine(programmPfad,"GPCTABS.mdb");
            var connectionstrTabs = string.Format(Obmelia.Data.DBManager.AccessDB.AccessOleDbConnectionStringReadFormat,
                databasePath);
            
            Settings.Default["GPCTABSConnectionString"] = connectionstrTabs;
            ((ApplicationSettingsBase)Obmelia.Data.Properties.Settings.Default)["GPCTABSConnectionString"] =
                    connectionstrTabs;
        }

        /// <summary>
        /// If GPCIOneu.exe exists, it replaces GPCIO.exe and is then deleted, so the swap happens
        /// once per delivered update.
        /// </summary>
        private static void KopiereGpcio()
        {
            var ziel = Path.Combine(ProgrammPfad, "GPCIO.exe");
            
            var quelle = Path.Combine(ProgrammPfad, "GPCIOneu.exe");
            if (!File.Exists(quelle))
            {
                return;
            }
            
            File.Delete(ziel);
            File.Copy(quelle, ziel);
            File.Delete(quelle);
        }

        private static void KopiereDatenbank(string datenbankPfad)
        {
            var source = Path.Combine(ProgrammPfad, "OBMELIA.mdb.Vorlage");
            var destination = Path.Combine(datenbankPfad, "OBMELIA.mdb");
            if (!File.Exists(destination))
            {
                // The false overwrite flag makes the copy throw rather than replace a database
                // that appeared in the meantime.
                File.Copy(source, destination, false);
            }
        }

        private static string GetApplicationsPath()
        {
            // Returns the folder of the executing assembly's first module, which is used as the
            // program folder.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
        }

        /// <summary>
        /// Copies the stored Einstellung record into the static properties.
        /// </summary>
        internal static void LoadEigenschaften()
        {
            var einstellung = EinstellungManager.Instance().GetEinstellung();
            Kennwort = einstellung.Kennwort;
            Erfassungsjahr = System.DateTime.Now.Year;
            ErhebungszeitraumBegin = einstellung.ErhebungszeitraumBegin;
            ErhebungszeitraumEnde = einstellung.ErhebungszeitraumEnde;
            ErhebungsStichtag = einstellung.ErhebungsStichtag;
            Debug = einstellung.Debug;
            // A school number already stored wins over the one passed at start. Only when none is
            // stored is the start value written into the database.
            if (einstellung.SchulNummer > 0)
            {
                SchulNummer = einstellung.SchulNummer;
            }
            else if (SchulNummer > 0)
            {
                Obmelia.Data.DBManager.UpdateDb.SetSchulnummer(SchulNummer);
            }

            AnzahlAnmeldungen = einstellung.AnzahlAnmeldungen;
            AutomatischeSicherung = einstellung.AutomatischeSicherung;
            StdMontag = einstellung.StdMontag;
            StdDienstag = einstellung.StdDienstag;
            StdMittwoch = einstellung.StdMittwoch;
            StdDonnerstag = einstellung.StdDonnerstag;
            StdFreitag = einstellung.StdFreitag;
            StdSamstag = einstellung.StdSamstag;
            BEMabTage = einstellung.BEMabTage;
            DbVersion = einstellung.DBVersion;
            Schulauflösung = einstellung.Schulauflösung;
            Probeerhebung = einstellung.Probeerhebung;
            // Assigns the backing field so that loading does not trigger the setter's write back
            // to the database.
            _statistikNichtAktualisieren = einstellung.StatistikNichtAktualisieren;
            ProgrammPfad = ProgrammPfad;
        }

        /// <summary>
        /// Returns 0 on success or when source and target are the same, 4 when the target already
        /// holds OBMELIA.mdb, and 8 with the exception text on any failure. The OBMELIA.mdb check
        /// comes first, so a target equal to the source that holds the database returns 4.
        /// </summary>
        public static int DatenVezeichnisVerschieben(string quelle, string ziel, out string message)
        {
            message = "";
            if (File.Exists(Path.Combine(ziel, "OBMELIA.mdb")))
            {
                message = "Die Datenbank OBMELIA.mdb existiert bereits in dem Verzeichnis. Es wurden keine Dateien verschoben.";
                return 4;
            }
            try
            {
                if (ziel == quelle)
                {
                    return 0;
                }

                // From the program folder only OBMELIA.mdb and the Dokumente subfolder are taken;
                // other program files stay behind. The connection ends on the folder that got the
                // database.
                var datenbankZiel = ziel;
                // For example, moving from the program folder to D:\Daten copies OBMELIA.mdb
                // there, then moves the contents of the program's Dokumente folder into
                // D:\Daten\Dokumente.
                if (quelle == ProgrammPfad)
                {
                    File.Copy(Path.Combine(quelle, "OBMELIA.mdb"), Path.Combine(ziel, "OBMELIA.mdb"));
                    if (Directory.Exists(Path.Combine(quelle, "Dokumente")))
                    {
                        quelle = Path.Combine(quelle, "Dokumente");
                        ziel = Path.Combine(ziel, "Dokumente");
                    }
                    else
                    {
                        ModifyConnectionStrings(ziel);
                        return 0;
                    }
                }


                // An existing target receives each file and subfolder one at a time. If a name
                // already exists there, the move throws, which gives return code 8, and any items
                // already moved stay moved.
                if (Directory.Exists(ziel))
                {
                    foreach (var fileName in Directory.EnumerateFiles(quelle))
                    {
                        var destFile = Path.Combine(ziel, Path.GetFileName(fileName));
                        File.Move(fileName, destFile);
                    }
                    foreach (var dirName in Directory.EnumerateDirectories(quelle))
                    {
                        var destDir = Path.Combine(ziel, Path.GetFileName(dirName));
                        Directory.Move(dirName, destDir);
                    }
                }
                else
                {
                    if (quelle != ProgrammPfad)
                    {
                        Directory.Move(quelle, ziel);
                    }
                }
                ModifyConnectionStrings(datenbankZiel);
                return 0;
            }
            catch (System.Exception ex)
            {
                message = "Es ist ein Fehler aufgetreten: " + ex.Message;
                return 8;
            }
        }

        /// <summary>
        /// Each of the three refresh steps has its own try block, so a failure in one still lets
        /// the others run. Each step is skipped when its target is the program's own folder.
        /// </summary>
        private static void DateienAktualität()
        {
            try
            {
                if (DokumentvorlagenPfad != Path.Combine(ProgrammPfad, "Dokumentvorlagen"))
                {
                    var sourcePath = Path.Combine(ProgrammPfad, "Dokumentvorlagen");
                    foreach (var newPath in Directory.GetFiles(sourcePath, "*.*"))
                    {
                        var fileName = newPath.Substring(sourcePath.Length + 1);
                        KopiereWennNeuer(Path.Combine(ProgrammPfad, "Dokumentvorlagen"), DokumentvorlagenPfad,
                            fileName);
                    }
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("Beim Aktualisieren der Vorlagendateien (*.pdf) ist ein Fehler aufgetreten.");
            }

            try
            {
                if (ObmeliaTabsPfad != ProgrammPfad)
                {
                    KopiereWennNeuer(Path.Combine(new string[] { ProgrammPfad }), ObmeliaTabsPfad, "GPCTABS.mdb");
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("Beim Aktualisieren der Schuldatei (GPCTABS.mdb) ist ein Fehler aufgetreten.");
            }

            try
            {
                if (HelpPfad != Path.Combine(ProgrammPfad, "Help"))
                {
                    KopiereWennNeuer(Path.Combine(ProgrammPfad, "Help"), HelpPfad, "OBMELIA.chm");
                }
            }
            catch (System.Exception)
            {
                MessageBox.Show("Beim Aktualisieren der Hilfedate (OBMELIA.chm) ist ein Fehler aufgetreten.");
            }
        }

        /// <summary>
        /// Copies only when the target file already exists and the source's creation time is later;
        /// a missing target is not created here.
        /// </summary>
        private static void KopiereWennNeuer(string quellPfad, string zielPfad, string dateiname)
        {
            var quellDatei = Path.Combine(quellPfad, dateiname);
            var zielDatei = Path.Combine(zielPfad, dateiname);

            if (!File.Exists(quellDatei)) return;
                
            if (File.Exists(zielDatei) && File.GetCreationTime(quellDatei) > File.GetCreationTime(zielDatei))
            {
                File.Copy(Path.Combine(new string[] { quellDatei }), zielDatei, true);
            }
        }

        /// <summary>
        /// Sets the static ErhebungsStichtag. In the normal case, for example in 2025, year becomes
        /// 2024 and SetStichtag is called with 2025. If the previous year is 2014, it is raised to
        /// 2015, so the call uses 2016.
        /// </summary>
        public static void SetStichtagStatistikjahr(bool schulauflösung, bool probeerhebung)
        {
            if (probeerhebung || schulauflösung)
            {
                var jahr = DateTime.Now.Year;
                ErhebungsStichtag = SetStichtag(jahr, schulauflösung, probeerhebung);
                return;
            }
            var year = DateTime.Now.Year - 1;
            if (year == 2014)
            {
                year = 2015;
            }
            ErhebungsStichtag = SetStichtag((year + 1), false, false);
      
        }

        /// <summary>
        /// Only the stored Einstellung record changes; the returned date is discarded, so the
        /// static ErhebungsStichtag keeps its value.
        /// </summary>
        public static void SetStichtagAktuellesJahr(bool schulauflösung, bool probeerhebung)
        {
           
            SetStichtag((DateTime.Now.Year + 1), schulauflösung, probeerhebung);
        }

        /// <summary>
        /// Sets the static flag and persists it to the first Einstellung record; with no record,
        /// only the static value changes.
        /// </summary>
        public static void SetSchulauflösung(bool schulauflösung)
        {
            Schulauflösung = schulauflösung;
            var einstellungManager = new EinstellungManager();
            var einstellung = einstellungManager.EinstellungList.FirstOrDefault();
            if (einstellung == null)
            {
                return;
            }
            einstellung.Schulauflösung = schulauflösung;
            einstellungManager.UpdateEinstellung(einstellung);
        }

        public static void SetProbeerhebung(bool probeerhebung)
        {
            Probeerhebung = probeerhebung;
            var einstellungManager = new EinstellungManager();
            var einstellung = einstellungManager.EinstellungList.FirstOrDefault();
            if (einstellung == null)
            {
                return;
            }
            einstellung.Probeerhebung = probeerhebung;
            einstellungManager.UpdateEinstellung(einstellung);
        }

        /// <summary>
        /// In the Schulauflösung case with jahr 2024, the Stichtag is 2025-01-01, the period ends
        /// 2024-12-31 and begins on January 1 of the current year. With Probeerhebung, the Stichtag
        /// is August 29 of the current year and the period ends on the last day of February; the
        /// stored Stichtag is left unchanged.
        /// </summary>
        public static DateTime SetStichtag(int jahr, bool schulauflösung, bool probeerhebung)
        {
            DateTime stichtag;
            var einstellungMan = new EinstellungManager();
            if (schulauflösung || probeerhebung)
            {
                var einstellung = einstellungMan.EinstellungList.FirstOrDefault();
                stichtag = !probeerhebung ? new DateTime(jahr + 1, 1, 1) : new DateTime(DateTime.Now.Year, 8, 29);
                if (einstellung == null)
                {
                    return stichtag;
                }
                einstellung.ErhebungszeitraumEnde = !probeerhebung ? new DateTime(jahr, 12, 31) : new DateTime(DateTime.Now.Year, 3, 1).AddDays(-1);
                einstellung.ErhebungszeitraumBegin = new DateTime(DateTime.Now.Year, 1, 1);
                if (!probeerhebung)
                {
                    einstellung.ErhebungsStichtag = stichtag;
                }
                einstellungMan.UpdateEinstellung(einstellung);
                return stichtag;
            }
            // Without a stored record, the normal case returns 2000-01-01 and persists nothing.
            var einstellung2 = einstellungMan.EinstellungList.FirstOrDefault();
            if (einstellung2 == null)
            {
                return new DateTime(2000, 1, 1);
            }
            // The day comes from the static Stichtag and the month from the stored one. A day of
            // 29 in February becomes 28 when jahr is not divisible by 4; for example, jahr 2023
            // gives 2023-02-28.
            var tag = ErhebungsStichtag.Day;
            if (ErhebungsStichtag.Day == 29)
            {
                if (einstellung2.ErhebungsStichtag.Month == 2 && jahr % 4 != 0)
                {
                    tag = 28;
                }
            }
            stichtag = new DateTime(jahr, einstellung2.ErhebungsStichtag.Month, tag);
            einstellung2.ErhebungsStichtag = stichtag;
            // The survey period is always the whole calendar year before jahr; for example, jahr
            // 2025 gives 2024-01-01 to 2024-12-31.
            einstellung2.ErhebungszeitraumBegin = new DateTime(jahr - 1, 1, 1);
            einstellung2.ErhebungszeitraumEnde = new DateTime(jahr - 1, 12, 31);
            einstellungMan.UpdateEinstellung(einstellung2);
            return stichtag;
        }

        /// <summary>
        /// Scales and truncates, then caps at the work area; for example, 800 at a factor of 1.25
        /// gives 1000, or ScreenWidth if that is smaller.
        /// </summary>
        public static int GetWindowWidth(int stdWidth)
        {
            var width = (int)(stdWidth * ScaleFactor);
            if (width > ScreenWidth)
            {
                return ScreenWidth;
            }
            return width;
        }

        public static int GetWindowHeigth(int stdHeigth)
        {
            var height = (int)(stdHeigth * ScaleFactor);
            if (height > ScreenHeight)
            {
                return ScreenHeight;
            }
            return height;
        }
    }
}
