/*
 * Builds the inputs for printed and PDF forms and passes them to PDFWrapper together with the
 * global print mode, template path and personnel-number flag. Methods that take a measure id load
 * that measure first and then its teacher through the measure's Lehrer field. Methods that take a
 * teacher id pass null for the measure. For these teacher-only forms, a teacher whose RV_Id is 1
 * is asked for a ZFSL value through a modal dialog, and all other teachers send 0. The error list
 * is copied out of the import's PlListe before printing.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Ui.Common
{
    using Business;
    using Export;
    using Ui.Validations;

    public class DruckUndPDF
    {
        public static void GesundmeldungDrucken(int massnahmenId, string fileName)
        {
            Maßnahmenübersicht pMaßnahme = new Maßnahmenübersicht();

            pMaßnahme = new MaßnahmenübersichtManager().GetMaßnahmenübersicht(massnahmenId);

            Lehrerstammdatum pLehrer = new Lehrerstammdatum();
            // The teacher id comes from the loaded measure, so the measure has to be fetched
            // first.
            pLehrer = new LehrerstammdatumManager().GetLehrerstammdatum(pMaßnahme.Lehrer);

            PDFWrapper.PrintGesundMeldung(fileName, pMaßnahme, pLehrer, GlobaleEinstellungen.PrintModus, GlobaleEinstellungen.DokumentvorlagenPfad, GlobaleEinstellungen.HatPersonalnummer);
        }

        public static void GesundmeldungDrucken(int lehrerId, string fileName, DateTime gesundmeldungAb)
        {
            int zfsl = 0;
            Lehrerstammdatum pLehrer = new Lehrerstammdatum();
            pLehrer = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);

            // Only RV_Id 1 opens the ZFSL dialog; any other value leaves zfsl at 0.
            if (pLehrer.RV_Id == 1) zfsl = GetZfsl(lehrerId);

            PDFWrapper.PrintGesundMeldung(fileName, null, pLehrer, GlobaleEinstellungen.PrintModus, GlobaleEinstellungen.DokumentvorlagenPfad, GlobaleEinstellungen.HatPersonalnummer, gesundmeldungAb, zfsl);
        }


        public static void BEMundLFZDrucken(int massnahmenId, string fileName)
        {
            Maßnahmenübersicht pMaßnahme = new Maßnahmenübersicht();

            pMaßnahme = new MaßnahmenübersichtManager().GetMaßnahmenübersicht(massnahmenId);

            Lehrerstammdatum pLehrer = new Lehrerstammdatum();
            pLehrer = new LehrerstammdatumManager().GetLehrerstammdatum(pMaßnahme.Lehrer);

            // Same form as BEMundLFZLeerDrucken, but with the loaded measure and the flag set to
            // true.
            PDFWrapper.PrintErkrankung(fileName, pMaßnahme, pLehrer, GlobaleEinstellungen.PrintModus, GlobaleEinstellungen.DokumentvorlagenPfad, GlobaleEinstellungen.HatPersonalnummer,true);
        }

        public static void BEMundLFZLeerDrucken(int lehrerId, string fileName)
        {
            int zfsl = 0;

            Lehrerstammdatum pLehrer = new Lehrerstammdatum();
            
            pLehrer = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);

            if (pLehrer.RV_Id == 1) zfsl = GetZfsl(lehrerId);

            PDFWrapper.PrintErkrankung(fileName, null, pLehrer, GlobaleEinstellungen.PrintModus, GlobaleEinstellungen.DokumentvorlagenPfad, GlobaleEinstellungen.HatPersonalnummer, false, zfsl);
        }

        public static void DatenübersichtDrucken(int lehrerId, string fileName, DateTime beginn, DateTime ende, bool quiet)
        {
            Lehrerstammdatum pLehrer = new Lehrerstammdatum();
            pLehrer = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);
            PDFWrapper.PrintDatenauskunftLehrkraft(fileName, pLehrer, beginn, ende, GlobaleEinstellungen.PrintModus, quiet);
        }

        public static void FehlerlisteDrucken(string fileName)
        {
            var fehler = new List<Fehler>();
            // The foreach casts each PlListe entry to Fehler while copying it into the
            // List<Fehler> the wrapper receives.
            foreach (Fehler v in ImportPL.PlListe)
            {
                fehler.Add(v);
            }

            PDFWrapper.PrintLehrkraftFehler(fileName, fehler, GlobaleEinstellungen.PrintModus);
        }

        private static int GetZfsl(int lehrerid)
        {
            var pDialog = new Views.ZfslView();
            // The view model is a shared instance: LehrerId must be set before ShowDialog, and
            // Zfsl is read only after the modal dialog has closed.
            var pViewModel = Obmelia.Ui.ViewModels.ZfslViewModel.Instance();
            pViewModel.LehrerId = lehrerid;
            pDialog.ShowDialog();
            return pViewModel.Zfsl;
        }

    }

}
