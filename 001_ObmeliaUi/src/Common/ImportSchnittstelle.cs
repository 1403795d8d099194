/*
 * Provides small UI helpers: a registry lookup of a COM server's file, opening help online or from
 * OBMELIA.chm, starting the external GPCIO.exe import and checking for unreviewed imports. Help
 * and import read the folders, user and flags in GlobaleEinstellungen, so that class must be
 * initialised first.
 */
using System;
using System.Diagnostics;
using System.Windows;

using Obmelia.Business;
using Obmelia.Ui.Enums;

namespace Obmelia.Ui.Common
{
    internal class Helper
    {
        /// <summary>
        /// Reads the CLSID stored under EncodeClasses2.Encode, then the InProcServer32 default
        /// value for that CLSID, which holds the registered server file. It returns an empty string
        /// when either key or the CLSID is missing.
        /// </summary>
        public static string SearchRegistry()
        {
            using var encKeyObj = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"EncodeClasses2.Encode\Clsid");
            var encName = encKeyObj?.GetValue("").ToString();
            if (string.IsNullOrEmpty(encName))
            {
                return "";
            }
            using var regObjMsEnc = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(@"CLSID\" + encName + @"\InProcServer32");
            return regObjMsEnc == null ? "" : regObjMsEnc.GetValue("").ToString();
        }
    }

    internal class Hilfe
    {
        /// <summary>
        /// Opens the web help or the local OBMELIA.chm; an empty chapter shows the start page,
        /// otherwise ".htm" is appended to the chapter name.
        /// </summary>
        public static void Anzeigen(string kapitel)
        {
            try
            {
                if (GlobaleEinstellungen.Webhilfe)
                {
                    if (string.IsNullOrEmpty(kapitel))
                    {
                        kapitel = "index.html";
                    }
                    else
                    {
                        kapitel = kapitel + ".htm";
                    }
                    Process.Start(new ProcessStartInfo("https://hilfe.example/obmelia/hilfe/" + kapitel.ToLower()) { UseShellExecute = true });
                }
                else
                {
                    if (string.IsNullOrEmpty(kapitel))
                    {
                        // Help.ShowHelp with an empty keyword opens the help file at its start
                        // page.
                        kapitel = "";
                    }
                    else
                    {
                        kapitel = kapitel + ".htm";
                    }
                    var hilfe = System.IO.Path.Combine(GlobaleEinstellungen.HelpPfad, "OBMELIA.chm");
                    System.Windows.Forms.Help.ShowHelp(null, hilfe, kapitel);
                }
            }
            catch (Exception)
            {
                /* Da passiert nix. Dann gibt es halt keine Hilfe */
            }
        }

    }

    public class ImportSchnittstelle
    {
        /// <summary>
        /// Builds the arguments for GPCIO.exe, starts it and blocks until it exits, returning its
        /// exit code. For Stamm with TS set, the arguments read: IO=Stamm;
        /// DV="…";BK=user;SY="…";SD="…";TS; and an enum value without a case sends no IO part.
        /// </summary>
        public static int Datenimport(ImportartEnums importart, out string command)
        {
            var ios = "";
            switch (importart)
            {
                case ImportartEnums.Stamm:
                    ios = "IO=Stamm; ";
                    break;
                case ImportartEnums.Krankheit:
                    ios = "IO=Krankheit; ";
                    break;
                case ImportartEnums.Unterricht:
                    ios = "IO=Unterricht; ";
                    break;
                case ImportartEnums.Abteilung:
                    ios = "IO=Abteilung; ";
                    break;
                case ImportartEnums.Ferien:
                    ios = "IO=Ferien; ";
                    break;
                case ImportartEnums.Gruppenprozesse:
                    ios = "IO=GRUPPEN; ";
                    break;
            }
            string ts = "";
            if (GlobaleEinstellungen.TS)
            {
                ts = "TS;";
            }
            var args = ios + "DV=\"" + GlobaleEinstellungen.DatenbankPfad + "\";BK="
                            + GlobaleEinstellungen.Benutzer + ";SY=\""
                            + GlobaleEinstellungen.Systempfad + "\";SD=\"" + GlobaleEinstellungen.ObmeliaTabsPfad + "\";" + ts + " ";
            var psi = new ProcessStartInfo();
            psi.Arguments = args;
            psi.FileName = GlobaleEinstellungen.ProgrammPfad + @"\GPCIO.exe";
            // The full command line is handed back through the out parameter so the caller can
            // show or record it.
            command = GlobaleEinstellungen.ProgrammPfad + @"\GPCIO.exe " + args;
            psi.WindowStyle = ProcessWindowStyle.Normal;
            psi.CreateNoWindow = false;
            int exitcode = 0;
            using (var process = Process.Start(psi))
            {
                process.WaitForExit();
                exitcode = process.ExitCode;
            }

            return exitcode;
        }

        /// <summary>
        /// Returns true if at least one entry in the import list has not yet been marked as
        /// Geprüft; the loop checks every entry.
        /// </summary>
        public static bool SindNeueDatenImportiert()
        {
            var neueDatenImportiert = false;
            var imps = new ImportManager();
            foreach (var import in imps.ImportList)
            {
                if (import.Geprüft == false)
                {
                    neueDatenImportiert = true;
                }
            }
            return neueDatenImportiert;
        }
    
    }
}
