/*
 * Runs plausibility checks on teacher master data, sick days and weekly working days, and gathers
 * every reported error in the static PlListe. Prüfen first builds copied lists of all records, or
 * in Einzelsatz mode only those of one teacher id, and then hands each teacher with their own sick
 * days and working days to Validate.Lehrerprüfung while a progress window shows how far it has
 * got. In Gesamt and Einzelsatz mode every loaded teacher is checked in a single pass. In any
 * other mode step 1 checks only teachers whose PlausiFehler is -1, and steps 2 and 3 then check
 * teachers who still have sick days or working days with PlausiStatus -1 and are not yet in
 * bearbeitet. Both static collections are cleared when a call starts, so they hold only the
 * results of the latest call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Obmelia.Business;
using Obmelia.Data;
using Lehrerstammdatum = Obmelia.Business.Lehrerstammdatum;
using Lehrerkrankheitstag = Obmelia.Business.Lehrerkrankheitstag;
using Wochenarbeitstag = Obmelia.Business.Wochenarbeitstag;
using Obmelia.Ui.Views;


namespace Obmelia.Ui.Validations
{
    public class ImportPL
    {
        /// <summary>
        /// Progress window of the running check; it is created after the data is loaded and is
        /// closed and set to null before each of the two returns.
        /// </summary>
        private static FortschrittsanzeigeView fortschritt;

        /// <summary>
        /// Returns true as soon as any teacher's validation leaves Validate.FehlerStatusGesamt
        /// non-zero, and false otherwise, including when no teacher was checked; lehrerId is used
        /// only in Einzelsatz mode.
        /// </summary>
        public static bool Prüfen(Validierungsart validierungsart, int lehrerId)
        {
            bool istFehler = false;
            bearbeitet.Clear();
            PlListe.Clear();

            List<Lehrerstammdatum> lehrerList;
            List<Lehrerkrankheitstag> kttgList;
            List<Wochenarbeitstag> watList;
            int counter;
            // Lehrerstammdaten, Krankheitstage und Wochenarbeitstage holen
            if(validierungsart != Validierungsart.Einzelsatz)
            {
                // Each teacher record from the manager is rebuilt field by field into a new
                // Lehrerstammdatum, and the loops below do the same for sick days and working
                // days.
                LehrerstammdatumManager lsmm = new LehrerstammdatumManager();
                lehrerList = new List<Lehrerstammdatum>();
                foreach(Lehrerstammdatum lsm in lsmm.LehrerstammdatumList)
                {
                    Lehrerstammdatum ls = new Lehrerstammdatum(lsm.Id, lsm.Schulnummer, lsm.Lehrername, lsm.Kuerzel, lsm.Geburtsdatum, lsm.Geschlecht_Id, lsm.RV_Id, lsm.Paktnr, lsm.PlausiFehler, lsm.HatGesundMeldung,
                                            lsm.HatBEM, lsm.HatFortzahlung, lsm.NettoUnterichtstage, lsm.Stichtagsalter, lsm.Personalnummer);
                    lehrerList.Add(ls);
                }

                // Sick days and working days are read from the list properties of a newly created
                // Lehrerstammdatum rather than from the manager.
                Lehrerstammdatum lsMgmt = new Lehrerstammdatum();
                kttgList = new List<Lehrerkrankheitstag>();
                foreach(Lehrerkrankheitstag tgm in lsMgmt.LehrerkrankheitstagList)
                {
                    Lehrerkrankheitstag tg = new Lehrerkrankheitstag(tgm.Id, tgm.Schulnummer, tgm.LehrerId, tgm.AbwTage, tgm.DatumBeginn, tgm.DatumEnde, tgm.AbwArt, tgm.PlausiRelevanteKrankheitstage,
                                            tgm.MassnahmenRelevanteKrankheitstage, tgm.MassnahmenStatus, tgm.PlausiStatus, tgm.LfdNr);
                    kttgList.Add(tg);
                }

                watList = new List<Wochenarbeitstag>();
                foreach(Wochenarbeitstag watm in lsMgmt.WochenarbeitstagList)
                {
                    Wochenarbeitstag wat = new Wochenarbeitstag(watm.Id, watm.Schulnummer, watm.LehrerId, watm.DatumBeginn, watm.DatumEnde, watm.Mo, watm.Di, watm.Mi, watm.Do, watm.Fr, watm.Sa,
                                        watm.PlausiStatus);
                    watList.Add(wat);
                }
            }
            else
            {
                LehrerstammdatumManager lsmm = new LehrerstammdatumManager();
                lehrerList = new List<Lehrerstammdatum>();
                // Only records with the given id are kept; if none match, lehrerList stays empty,
                // no teacher is validated and the method returns false.
                foreach(Lehrerstammdatum lsm in lsmm.LehrerstammdatumList.Where( l => l.Id == lehrerId))
                {
                    Lehrerstammdatum ls = new Lehrerstammdatum(lsm.Id, lsm.Schulnummer, lsm.Lehrername, lsm.Kuerzel, lsm.Geburtsdatum, lsm.Geschlecht_Id, lsm.RV_Id, lsm.Paktnr, lsm.PlausiFehler, lsm.HatGesundMeldung,
                                            lsm.HatBEM, lsm.HatFortzahlung, lsm.NettoUnterichtstage, lsm.Stichtagsalter, lsm.Personalnummer);
                    lehrerList.Add(ls);
                }

                // Die Prüfung von Lehrern im Einzelsatz-Modus erfolgt ohne weitere Schritte/ohne weitere Aufrufe
                Lehrerstammdatum lsMgmt = new Lehrerstammdatum();
                kttgList = new List<Lehrerkrankheitstag>();
                
                // The sick days and working days are filtered to the same teacher id, so this mode
                // never reaches the steps that scan all remaining records.
                foreach(Lehrerkrankheitstag tgm in lsMgmt.LehrerkrankheitstagList.Where( k => k.LehrerId == lehrerId))
                {
                    Lehrerkrankheitstag tg = new Lehrerkrankheitstag(tgm.Id, tgm.Schulnummer, tgm.LehrerId, tgm.AbwTage, tgm.DatumBeginn, tgm.DatumEnde, tgm.AbwArt, tgm.PlausiRelevanteKrankheitstage,
                                            tgm.MassnahmenRelevanteKrankheitstage, tgm.MassnahmenStatus, tgm.PlausiStatus, tgm.LfdNr);
                    kttgList.Add(tg);
                }

                watList = new List<Wochenarbeitstag>();
                foreach(Wochenarbeitstag watm in lsMgmt.WochenarbeitstagList.Where( w => w.LehrerId == lehrerId))
                {
                    Wochenarbeitstag wat = new Wochenarbeitstag(watm.Id, watm.Schulnummer, watm.LehrerId, watm.DatumBeginn, watm.DatumEnde, watm.Mo, watm.Di, watm.Mi, watm.Do, watm.Fr, watm.Sa,
                                        watm.PlausiStatus);
                    watList.Add(wat);
                }
            }

            counter = 0;

            // progressbar initialisieren
            fortschritt = new FortschrittsanzeigeView();
            fortschritt.Show();

            if(validierungsart == Validierungsart.Gesamt || validierungsart == Validierungsart.Einzelsatz)
            {
                // Gesamt and Einzelsatz run a single pass, so their text carries no step number.
                fortschritt.SetText("Prüfung der Lehrerstammdaten/Krankheitstage/Wochenarbeitstage");
            }
            else
            {
                fortschritt.SetText("Schritt 1: Prüfung der Lehrerstammdaten/Krankheitstage/Wochenarbeitstage");
            }
            fortschritt.Fortschrittsbalken.Minimum = 1.0;
            // The bar runs from 1 to the number of loaded teachers, but counter rises only for
            // teachers that pass the filter below, so in step-1-only mode the bar can stop short
            // of its maximum.
            fortschritt.Fortschrittsbalken.Maximum = lehrerList.Count();

                foreach (Lehrerstammdatum lehrer in lehrerList)
                {
                    // In Gesamt and Einzelsatz mode every teacher is validated; otherwise only
                    // teachers whose PlausiFehler is -1 are validated here, and the rest can still
                    // be reached through their records in steps 2 and 3.
                    if (lehrer.PlausiFehler == -1 || validierungsart == Validierungsart.Gesamt || validierungsart == Validierungsart.Einzelsatz)
                    {
                        counter++;
                        fortschritt.SetPgbValue(counter);

                        List<Lehrerkrankheitstag> ktTage = new List<Lehrerkrankheitstag>();
                        ktTage.Clear();
                        // The teacher's sick days are copied again into a new list, so each
                        // validation gets its own objects; the working days below are handled the
                        // same way.
                        foreach(Lehrerkrankheitstag tgm in kttgList.Where( k => k.LehrerId == lehrer.Id))
                        {
                            Lehrerkrankheitstag lkt = new Lehrerkrankheitstag(tgm.Id, tgm.Schulnummer, tgm.LehrerId, tgm.AbwTage, tgm.DatumBeginn, tgm.DatumEnde, tgm.AbwArt, tgm.PlausiRelevanteKrankheitstage,
                                            tgm.MassnahmenRelevanteKrankheitstage, tgm.MassnahmenStatus, tgm.PlausiStatus, tgm.LfdNr);
                            ktTage.Add(lkt);
                        }

                        List<Wochenarbeitstag> wats = new List<Wochenarbeitstag>();
                        wats.Clear();
                        foreach(Wochenarbeitstag watm in watList.Where( w => w.LehrerId == lehrer.Id))
                        {
                            Wochenarbeitstag wat = new Wochenarbeitstag(watm.Id, watm.Schulnummer, watm.LehrerId, watm.DatumBeginn, watm.DatumEnde, watm.Mo, watm.Di, watm.Mi, watm.Do, watm.Fr, watm.Sa,
                                                watm.PlausiStatus);
                            wats.Add(wat);
                        }

                        int fehlerStatus = Validate.Lehrerprüfung(lehrer, ktTage, wats, 0);
                        try
                        {                            
                            // Dictionary.Add throws on a key that is already present, and the
                            // empty catch drops that error, so if the same teacher id is validated
                            // twice the first status is kept and processing goes on.
                            bearbeitet.Add(lehrer.Id, fehlerStatus);
                        }
                        catch(Exception)
                        {
                        }
                        
                        // FehlerStatusGesamt and Fehlerliste are static members of Validate read
                        // right after the call, so they must describe this teacher; their errors
                        // are appended to PlListe.
                        if (Validate.FehlerStatusGesamt != 0)
                        {
                            istFehler = true;
                            foreach(Fehler fehl in Validate.Fehlerliste)
                            {
                                PlListe.Add(fehl);
                            }
                        }
                    }
                }

            // Die abschließende Prüfung gemäß der Validierungsart
            // die Prüfungen in Schritt 2 und 3 werden nur durchgeführt, wenn Schritt 1 durchgelaufen ist
            if (validierungsart == Validierungsart.Gesamt || validierungsart == Validierungsart.Einzelsatz)
            {
                // Both single-pass modes end here, so steps 2 and 3 run only in the remaining
                // mode.
                fortschritt.Close();
                fortschritt = null;
                return istFehler;
            }

            // Andereneils wurde nur Step 1 durchgeführt und
            // es wird in Folge Schritt 2 und 3 entsprechend den noch nicht geprüften
            // Krankheitstagen und Wochenarbeittagen überprüft
            counter = 0;
            // The same window is reused: the value is reset and the range set to the number of
            // sick days before step 2 starts.
            fortschritt.SetPgbValue(0);
            fortschritt.SetText("Schritt 2: Prüfung von Krankheitstagen, die im vorherigen Schritt noch nicht geprüft wurden");
            fortschritt.Fortschrittsbalken.Minimum = 1.0;
            fortschritt.Fortschrittsbalken.Maximum = kttgList.Count();
            foreach (Lehrerkrankheitstag lkt in kttgList)
            {
                counter++;
                fortschritt.SetPgbValue(counter);

                // A sick day triggers a check only if it is still unchecked (PlausiStatus -1) and
                // its teacher is not yet in bearbeitet; for example, a teacher with three
                // unchecked sick days is validated once, at the first of them, and then recorded
                // so the other two are skipped.
                if (lkt.PlausiStatus == -1 && !bearbeitet.ContainsKey(lkt.LehrerId))
                {
                    Lehrerstammdatum lehrer = lehrerList.Where( l => l.Id == lkt.LehrerId).FirstOrDefault();

                    List<Lehrerkrankheitstag> ktTage = new List<Lehrerkrankheitstag>();
                    ktTage.Clear();
                    // The validation is given all sick days and working days of that teacher, not
                    // just the unchecked record that triggered it.
                    foreach (Lehrerkrankheitstag tgm in kttgList.Where(k => k.LehrerId == lehrer.Id))
                    {
                        Lehrerkrankheitstag lkt2 = new Lehrerkrankheitstag(tgm.Id, tgm.Schulnummer, tgm.LehrerId, tgm.AbwTage, tgm.DatumBeginn, tgm.DatumEnde, tgm.AbwArt, tgm.PlausiRelevanteKrankheitstage,
                                            tgm.MassnahmenRelevanteKrankheitstage, tgm.MassnahmenStatus, tgm.PlausiStatus, tgm.LfdNr);
                        ktTage.Add(lkt2);
                    }

                    List<Wochenarbeitstag> wats = new List<Wochenarbeitstag>();
                    wats.Clear();
                    foreach (Wochenarbeitstag watm in watList.Where(w => w.LehrerId == lehrer.Id))
                    {
                        Wochenarbeitstag wat = new Wochenarbeitstag(watm.Id, watm.Schulnummer, watm.LehrerId, watm.DatumBeginn, watm.DatumEnde, watm.Mo, watm.Di, watm.Mi, watm.Do, watm.Fr, watm.Sa,
                                            watm.PlausiStatus);
                        wats.Add(wat);
                    }

                    int fehlerStatus = Validate.Lehrerprüfung(lehrer, ktTage, wats, 0);
                    try
                    {
                        // Recording the teacher here is what stops steps 2 and 3 from checking
                        // them again.
                        bearbeitet.Add(lehrer.Id, fehlerStatus);
                    }
                    catch (Exception)
                    {
                    }

                    // Errors are collected the same way as in step 1.
                    if (Validate.FehlerStatusGesamt != 0)
                    {
                        istFehler = true;
                        foreach (Fehler fehl in Validate.Fehlerliste)
                        {
                            PlListe.Add(fehl);
                        }
                    }
                }
            }

            // Hier werden noch die (verbliebenen) Wochenarbeitstage überprüft
            counter = 0;
            // Step 3 goes through every working day and keeps the bar in step with its count.
            fortschritt.SetText("Schritt 3: Prüfung von Wochenarbeitstagen, die in den vorherigen Schritten noch nicht geprüft wurden");
            fortschritt.SetPgbValue(0);
            fortschritt.Fortschrittsbalken.Minimum = 1.0;
            fortschritt.Fortschrittsbalken.Maximum = watList.Count();
            foreach (Wochenarbeitstag wat in watList)
            {
                counter++;
                fortschritt.SetPgbValue(counter);
                // Teachers already validated in step 1 or step 2 are skipped, so only teachers
                // whose sole unchecked records are working days are validated here.
                if (wat.PlausiStatus == -1 && !bearbeitet.ContainsKey(wat.LehrerId))
                {
                    Lehrerstammdatum lehrer = lehrerList.Where(l => l.Id == wat.LehrerId).FirstOrDefault();

                    List<Lehrerkrankheitstag> ktTage = new List<Lehrerkrankheitstag>();
                    ktTage.Clear();
                    foreach (Lehrerkrankheitstag tgm in kttgList.Where(k => k.LehrerId == lehrer.Id))
                    {
                        Lehrerkrankheitstag lkt2 = new Lehrerkrankheitstag(tgm.Id, tgm.Schulnummer, tgm.LehrerId, tgm.AbwTage, tgm.DatumBeginn, tgm.DatumEnde, tgm.AbwArt, tgm.PlausiRelevanteKrankheitstage,
                                            tgm.MassnahmenRelevanteKrankheitstage, tgm.MassnahmenStatus, tgm.PlausiStatus, tgm.LfdNr);
                        ktTage.Add(lkt2);
                    }

                    List<Wochenarbeitstag> wats = new List<Wochenarbeitstag>();
                    wats.Clear();
                    foreach (Wochenarbeitstag watm in watList.Where(w => w.LehrerId == lehrer.Id))
                    {
                        Wochenarbeitstag wat2 = new Wochenarbeitstag(watm.Id, watm.Schulnummer, watm.LehrerId, watm.DatumBeginn, watm.DatumEnde, watm.Mo, watm.Di, watm.Mi, watm.Do, watm.Fr, watm.Sa,
                                            watm.PlausiStatus);
                        wats.Add(wat2);
                    }

                    // The last argument is 0 in all three steps.
                    int fehlerStatus = Validate.Lehrerprüfung(lehrer, ktTage, wats, 0);
                    try
                    {
                        bearbeitet.Add(lehrer.Id, fehlerStatus);
                    }
                    catch (Exception)
                    {
                    }

                    if (Validate.FehlerStatusGesamt != 0)
                    {
                        istFehler = true;
                        foreach (Fehler fehl in Validate.Fehlerliste)
                        {
                            PlListe.Add(fehl);
                        }
                    }
                }
            }
            // The window is closed only after all three steps have run; callers read the collected
            // errors from PlListe after this return.
            fortschritt.Close();
            fortschritt = null;
            return istFehler;
        }
        /// <summary>
        /// Error list shared by all validations of one Prüfen call; it is cleared when a call
        /// starts and then filled from Validate.Fehlerliste whenever a validation reports a
        /// non-zero total status.
        /// </summary>
        public static List<Fehler> PlListe = new List<Fehler>();
        /// <summary>
        /// Maps a teacher id to the status returned by Lehrerprüfung; this code only checks whether
        /// a key is present, to skip teachers already validated in the same call.
        /// </summary>
        static Dictionary<int, int> bearbeitet = new Dictionary<int, int>();
    }
}
