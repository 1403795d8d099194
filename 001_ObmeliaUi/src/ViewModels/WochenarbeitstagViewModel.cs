/*
 * Backs the editing of one weekly work-day period of a teacher for data binding, raising
 * PropertyChanged from each setter and checking the end date through IDataErrorInfo. Each command
 * except Undo builds a Business.Lehrerstammdatum, passes the change to it, then has the parent
 * LehrerstammdatumViewModel reload its Wochenarbeitstage, rerun its Fehlerprüfung and refresh its
 * work-day and sick-day lists. Wiederholen and MassenLöschen act on the parent's NeueZeiträume
 * collection, the others on this row. Lehrerstammdatum and Modus must be set before a command
 * runs, and the snapshot in originalValue lets Undo restore edited values.
 */
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Validations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using System.Linq;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Model für Wochenarbeitstag Daten
    /// </summary>
    public class WochenarbeitstagViewModel : ViewModel, IDataErrorInfo
    {
        private int _schulnummer;
        private int _lehrerId;
        private DateTime _datumBeginn;
        private DateTime _datumEnde;
        /// <summary>
        /// Work-day flags for Monday to Saturday; there is no Sunday flag, and each is copied
        /// one-to-one to and from the business and data objects.
        /// </summary>
        private bool _mo, _di, _mi, _do, _fr, _sa;
        private int _plausiStatus;
        /// <summary>
        /// Upper date bound for Wiederholen, which reads the field directly; copies starting on or
        /// after it are dropped.
        /// </summary>
        private DateTime _endOfYear;
        /// <summary>
        /// Shallow MemberwiseClone snapshot used by Undo; taken after the loading constructor and
        /// after each Edit-mode save. The parameterless constructor leaves it null.
        /// </summary>
        private WochenarbeitstagViewModel originalValue;

        /// <summary>
        /// Verweis auf das 1:1-Verhältnis des Lehrerstammdatensatzes
        /// </summary>
        public LehrerstammdatumViewModel Lehrerstammdatum { get; set; }

        /// <summary>
        /// Id des Wochenarbeitstages.
        /// </summary>
        public int WochenarbeitstagId { get; set; }

        /// <summary>
        /// Enddatum des entsprechenden Schuljahres
        /// </summary>
        public DateTime EndOfYear
        { 
            get
            { return _endOfYear;}
            // Like every setter here, it raises PropertyChanged unconditionally, even when the new
            // value equals the old one.
            set
            {
                _endOfYear = value;
                OnPropertyChanged("EndOfYear");
            }
        }
        
        /// <summary>
        /// Schulnummer des aktuellen Datensatzes
        /// </summary>
        public int Schulnummer
        {
            get { return _schulnummer; }
            set
            {
                _schulnummer = value;
                OnPropertyChanged("Schulnummer");
            }
        }

        /// <summary>
        /// Lehrerid des aktuellen Datensatzes
        /// </summary>
        public int LehrerId
        {
            get { return _lehrerId; }
            set
            {
                _lehrerId = value;
                OnPropertyChanged("LehrerId");
            }
        }

        /// <summary>
        /// DatumBeginn des aktuellen Wochenarbeitstages
        /// </summary>
        public DateTime DatumBeginn
        {
            get { return _datumBeginn; }
            set
            {
                _datumBeginn = value;
                OnPropertyChanged("DatumBeginn");
            }
        }

        /// <summary>
        /// DatumEnde des aktuellen Wochenarbeitstages
        /// </summary>
        public DateTime DatumEnde
        {
            get { return _datumEnde; }
            set
            {
                _datumEnde = value;
                OnPropertyChanged("DatumEnde");
            }
        }

        /// <summary>
        /// Montag Arbeitstag
        /// </summary>
        public bool Mo
        {
            get { return _mo; }
            set
            {
                _mo = value;
                OnPropertyChanged("Mo");
            }
        }

        /// <summary>
        /// Dienstag Arbeitstag
        /// </summary>
        public bool Di
        {
            get { return _di; }
            set
            {
                _di = value;
                OnPropertyChanged("Di");
            }
        }
        /// <summary>
        /// Mittwoch Arbeitstag
        /// </summary>
        public bool Mi
        {
            get { return _mi; }
            set
            {
                _mi = value;
                OnPropertyChanged("Mi");
            }
        }
        /// <summary>
        /// Donnerstag Arbeitstag
        /// </summary>
        public bool Do
        {
            get { return _do; }
            set
            {
                _do = value;
                OnPropertyChanged("Do");
            }
        }
        /// <summary>
        /// Freitag Arbeitstag
        /// </summary>
        public bool Fr
        {
            get { return _fr; }
            set
            {
                _fr = value;
                OnPropertyChanged("Fr");
            }
        }
        /// <summary>
        /// Samstag Arbeitstag
        /// </summary>
        public bool Sa
        {
            get { return _sa; }
            set
            {
                _sa = value;
                OnPropertyChanged("Sa");
            }
        }
        /// <summary>
        /// PlausiStatus des aktuellen Datensatzes
        /// </summary>
        public int PlausiStatus
        {
            get { return _plausiStatus; }
            set
            {
                _plausiStatus = value;
                OnPropertyChanged("PlausiStatus");
            }
        }

        private string _fehlertext = "";
        /// <summary>
        /// Fehlertext des PlausiStatus
        /// </summary>
        public string Fehlertext
        {
            get
            {
                return _fehlertext;
            }
            set
            {
                _fehlertext = value;
                OnPropertyChanged("Fehlertext");
            }
        }

        private string _detailFehlertext = "";
        /// <summary>
        /// gesuchter Detailfehlertext
        /// </summary>
        public string DetailFehlertext
        {
            get
            {
                return _detailFehlertext;
            }
            set
            {
                _detailFehlertext = value;
                // A new detail text also announces Fehlertext, PlausiFehler and
                // GesamtPlausiFehler, so bindings on those names re-read their values, including
                // names no property of this class declares.
                OnPropertyChanged("DetailFehlertext");
                OnPropertyChanged("Fehlertext");
                OnPropertyChanged("PlausiFehler");
                OnPropertyChanged("GesamtPlausiFehler");
            }
        }

        private string _fehlertitel = "";
        /// <summary>
        /// Fehlertitel des aktuellen Datensatzes
        /// </summary>
        public string Fehlertitel
        {
            get
            {
                return _fehlertitel;
            }
            set
            {
                _fehlertitel = value;
                OnPropertyChanged("Fehlertitel");
            }
        }

        /// <summary>
        /// Modus des Objektes
        /// </summary>
        public Modus Modus { get; set; }

        /// <summary>
        /// Command zum aktualisieren und ggf. anlegen von Wochenarbeitstagen
        /// </summary>
        public ActionCommand UpdateWochenarbeitstagCommand
        {
            get
            {
                // Each read creates a new ActionCommand that ignores its parameter, so a binding
                // gets a fresh instance every time it reads the property.
                return new ActionCommand(b => Update());
            }
        }

        /// <summary>
        /// Command zum löschen von Wochenarbeitstagen 
        /// </summary>
        public ActionCommand DeleteWochenarbeitstagCommand
        {
            get
            {
                return new ActionCommand(b => Delete());
            }
        }

        /// <summary>
        /// Command zum zurücksetzen von Wochenarbeitstagen
        /// </summary>
        public ActionCommand CancelWochenarbeitstagCommand
        {
            get
            {
                return new ActionCommand(b => Undo());
            }
        }

        /// <summary>
        /// Command zum wiederholen des zu erfassenden Zeitraumes
        /// </summary>
        public ActionCommand WochenarbeitstageWiederholenCommand
        {
            get
            {
                return new ActionCommand(b => Wiederholen());
            }
        }

        /// <summary>
        /// Command für die Massenlöschfunktion der Wochenarbeitstage
        /// </summary>
        public ActionCommand MassenLöschenCommand
        {
            get
            {
                return new ActionCommand(b => MassenLöschen());
            }
        }

        /// <summary>
        /// Command zum Datum aktualisieren am die DatumBeginn und DatumEnde eine Woche verschieben
        /// </summary>
        public ActionCommand UpdateWochenarbeitstagAndNextCommand
        {
            get
            {
                return new ActionCommand(b => UpdateAndNext());
            }
        }

        /// <summary>
        /// Copies all stored values from the business object; Lehrerstammdatum and Modus are not
        /// set here and must be assigned by the caller before any command runs. Fehlertitel is
        /// filled only when PlausiStatus is above 0.
        /// </summary>
        internal WochenarbeitstagViewModel(Wochenarbeitstag i)
        {
            WochenarbeitstagId = i.Id;
            LehrerId = i.LehrerId;
            Schulnummer = i.Schulnummer;
            DatumBeginn = i.DatumBeginn;
            DatumEnde = i.DatumEnde;
            Mo = i.Mo;
            Di = i.Di;
            Mi = i.Mi;
            Do = i.Do;
            Fr = i.Fr;
            Sa = i.Sa;
            PlausiStatus = i.PlausiStatus;
            Fehlertitel = i.PlausiStatus > 0 ? "Fehler/Hinweise" : ""; 
            Fehlertext = Fehlerkatalog.GetFehlermedung(i.PlausiStatus);
            // The snapshot is taken last, so it holds the loaded values; being shallow, it shares
            // references and keeps Lehrerstammdatum null.
            originalValue = (WochenarbeitstagViewModel)this.MemberwiseClone();
        }

        /// <summary>
        /// Leaves every field at its default value, including a null originalValue and the default
        /// Modus.
        /// </summary>
        internal WochenarbeitstagViewModel()
        {
        }

        /// <summary>
        /// Methode zum löschen von Wochenarbeitstagen
        /// </summary>
        private void MassenLöschen()
        {
            // The wait cursor is reset in the finally block, so an exception from the business
            // layer still restores the normal cursor.
            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                // Without a NeueZeiträume collection no deletion happens, but the check and both
                // refreshes below still run.
                if (Lehrerstammdatum.NeueZeiträume != null)
                {
                    Business.Lehrerstammdatum lehrerstammdatum = new Obmelia.Business.Lehrerstammdatum();
                    List<Obmelia.Data.Wochenarbeitstag> deleteWochenarbeitstageResult = new List<Obmelia.Data.Wochenarbeitstag>();

                    // Each new period is copied field by field into a data object with
                    // PlausiStatus 0, and the whole list is deleted in one call for the parent's
                    // Id.
                    foreach (Business.Wochenarbeitstag item in Lehrerstammdatum.NeueZeiträume)
                    {
                        Obmelia.Data.Wochenarbeitstag deleteWochenarbeitstag = new Data.Wochenarbeitstag();
                        deleteWochenarbeitstag.Id = item.Id;
                        deleteWochenarbeitstag.Schulnummer = item.Schulnummer;
                        deleteWochenarbeitstag.LehrerId = item.LehrerId;
                        deleteWochenarbeitstag.DatumBeginn = item.DatumBeginn;
                        deleteWochenarbeitstag.DatumEnde = item.DatumEnde;
                        deleteWochenarbeitstag.Mo = item.Mo;
                        deleteWochenarbeitstag.Di = item.Di;
                        deleteWochenarbeitstag.Mi = item.Mi;
                        deleteWochenarbeitstag.Do = item.Do;
                        deleteWochenarbeitstag.Fr = item.Fr;
                        deleteWochenarbeitstag.Sa = item.Sa;
                        deleteWochenarbeitstag.PlausiStatus = 0;
                        deleteWochenarbeitstageResult.Add(deleteWochenarbeitstag);
                    }

                    lehrerstammdatum.DeleteWochenarbeitstagList(deleteWochenarbeitstageResult, Lehrerstammdatum.Id);
                    // Reloads so the parent's list and MaxWochenarbeitstagIndex match what remains
                    // after the delete.
                    Lehrerstammdatum.Wochenarbeitstage = Lehrerstammdatum.GetWochenarbeitstage();
                    Lehrerstammdatum.MaxWochenarbeitstagIndex = Lehrerstammdatum.Wochenarbeitstage.Count();
                }

                // Runs the parent's check with the arguments true, true, 3 here, whereas the other
                // saving paths pass 0.
                Lehrerstammdatum.Fehlerprüfung(true, true, 3);
                Lehrerstammdatum.RefreshWochenarbeitstage();
                Lehrerstammdatum.RefreshLehrerkrankheitstage();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Methode zum Wiederholen der zu erfassenden Wochenarbeitstage für das Schuljahr
        /// </summary>
        private void Wiederholen()
        {
            // With no new periods, or no list of them, there is nothing to repeat; returning here
            // skips the wait cursor entirely.
            int anzahlArbeitstage = Lehrerstammdatum.NeueZeiträume?.Count() ?? 0;

            if (anzahlArbeitstage == 0)
            {
                return;
            }

            // datumAlt only starts at today; since at least one period exists, the first round
            // overwrites it before the loop condition is tested.
            DateTime datumAlt = DateTime.Today;
            DateTime datumObergrenze = this._endOfYear;
            int runde = 0;

            Mouse.OverrideCursor = Cursors.Wait;

            try
            {
                List<Obmelia.Data.Wochenarbeitstag> wochenarbeitsZeiten = new List<Obmelia.Data.Wochenarbeitstag>();

                // The do-while runs at least one round; since every round moves the shifted starts
                // forward by at least seven days, the loop ends once the latest one reaches
                // datumObergrenze. If EndOfYear was never set, its default value stops the loop
                // after one round and nothing is added.
                do
                {
                    runde++;
                    // Sorting by begin date makes datumAlt end each round at the latest shifted
                    // start, which the loop condition compares with the bound.
                    foreach (Obmelia.Business.Wochenarbeitstag item in Lehrerstammdatum.NeueZeiträume.OrderBy(b => b.DatumBeginn))
                    {
                        // Each round shifts the template block by its own length in weeks. With
                        // two periods starting at day D and D+7, round 1 shifts by 14 days to D+14
                        // and D+21, round 2 by 28 days to D+28 and D+35, so consecutive templates
                        // repeat without gaps or overlap.
                        DateTime wDatumBeginn = item.DatumBeginn.AddDays(7 * anzahlArbeitstage * runde);
                        // Every copy ends six days after its start, whatever the template's own
                        // end date.
                        DateTime wDatumEnde = wDatumBeginn.AddDays(6);

                        // Outside Add mode nothing is collected, yet the rounds still run until
                        // the bound and an empty list is passed on.
                        if (Modus == Modus.Add)
                        {
                            Obmelia.Data.Wochenarbeitstag uWochenarbeitstag = new Data.Wochenarbeitstag();
                            uWochenarbeitstag.Schulnummer = item.Schulnummer;
                            uWochenarbeitstag.LehrerId = item.LehrerId;
                            uWochenarbeitstag.DatumBeginn = wDatumBeginn;
                            uWochenarbeitstag.DatumEnde = wDatumEnde;
                            uWochenarbeitstag.Mo = item.Mo;
                            uWochenarbeitstag.Di = item.Di;
                            uWochenarbeitstag.Mi = item.Mi;
                            uWochenarbeitstag.Do = item.Do;
                            uWochenarbeitstag.Fr = item.Fr;
                            uWochenarbeitstag.Sa = item.Sa;
                            uWochenarbeitstag.PlausiStatus = 0;

                            // Copies of the last round that fall on or after the bound are
                            // skipped, while earlier periods in the same round are kept.
                            if (wDatumBeginn < datumObergrenze)
                            {
                                wochenarbeitsZeiten.Add(uWochenarbeitstag);
                            }
                        }
                        
                        datumAlt = wDatumBeginn;

                    }

                } while (datumAlt < datumObergrenze);

                Obmelia.Business.Lehrerstammdatum lehrerstammdatum = new Obmelia.Business.Lehrerstammdatum();
                // All copies are passed in a single call for the parent's Id, then the parent
                // reloads its list.
                lehrerstammdatum.AddWochenarbeitstagList(wochenarbeitsZeiten, Lehrerstammdatum.Id);
                Lehrerstammdatum.Wochenarbeitstage = Lehrerstammdatum.GetWochenarbeitstage();
                    
                Lehrerstammdatum.Fehlerprüfung(true, true, 0);

                // PlausiStatus is taken from Validate after the check, so this row shows the
                // result the check just produced.
                PlausiStatus = Validate.FehlerStatusWochenarbeitstage;

                Lehrerstammdatum.MaxWochenarbeitstagIndex = Lehrerstammdatum.Wochenarbeitstage.Count();

                Lehrerstammdatum.RefreshWochenarbeitstage();
                Lehrerstammdatum.RefreshLehrerkrankheitstage();
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Methode zum Anpassen des Datums der Wochenarbeitstage (DatumBeginn und DatumEnde) und Speichern der Daten
        /// </summary>
        private void UpdateAndNext()
        {
            // Update runs first, so the shown period is saved under the current Modus before the
            // dates move.
            Update();
            // Switching to Add and shifting both dates by seven days prepares the next week as a
            // new record; WochenarbeitstagId is kept but Add ignores it.
            this.Modus = Modus.Add;
            this.DatumBeginn = this.DatumBeginn.AddDays(7);
            this.DatumEnde = this.DatumEnde.AddDays(7);
        }
        
        /// <summary>
        /// Methode zum Speichern der Daten
        /// </summary>
        private void Update()
        {
            // This local shares its name with the property, so every access to the view model's
            // parent goes through this.
            Obmelia.Business.Lehrerstammdatum Lehrerstammdatum = new Obmelia.Business.Lehrerstammdatum();

            if (Modus == Modus.Add)
            {
                // The record gets the parent's Schulnummer and Id, not this row's Schulnummer and
                // LehrerId, and originalValue is not refreshed after an add.
                Lehrerstammdatum.AddWochenarbeitstag(this.Lehrerstammdatum.Schulnummer, this.Lehrerstammdatum.Id, DatumBeginn, DatumEnde, Mo, Di, Mi, Do, Fr, Sa, PlausiStatus);
                this.Lehrerstammdatum.Wochenarbeitstage = this.Lehrerstammdatum.GetWochenarbeitstage();
                this.Lehrerstammdatum.MaxWochenarbeitstagIndex = this.Lehrerstammdatum.Wochenarbeitstage.Count();

            }

            if (Modus == Modus.Edit)
            {
                // Edit writes back under WochenarbeitstagId and then retakes the snapshot, so a
                // later Undo returns to the saved values instead of the loaded ones.
                Obmelia.Business.Wochenarbeitstag wochenarbeitstag = new Business.Wochenarbeitstag(WochenarbeitstagId, this.Lehrerstammdatum.Schulnummer, this.Lehrerstammdatum.Id, DatumBeginn, DatumEnde, Mo, Di, Mi, Do, Fr, Sa, PlausiStatus);
                Lehrerstammdatum.UpdateWochenarbeitstag(wochenarbeitstag);
                this.Lehrerstammdatum.Wochenarbeitstage = this.Lehrerstammdatum.GetWochenarbeitstage();
                originalValue = (WochenarbeitstagViewModel)this.MemberwiseClone();
            }

            // Any other Modus passes nothing on, but this check, the status update and both
            // refreshes still run for the parent.
            this.Lehrerstammdatum.Fehlerprüfung(true, true, 0);

            PlausiStatus = Validate.FehlerStatusWochenarbeitstage;

            this.Lehrerstammdatum.RefreshWochenarbeitstage();
            this.Lehrerstammdatum.RefreshLehrerkrankheitstage();
        }

        /// <summary>
        /// Methode zum Löschen von Wochenarbeitstagen
        /// </summary>
        private void Delete()
        {
            // Nothing happens unless the user confirms the question shown by the list view model's
            // singleton.
            if (LehrerstammdatumListViewModel.Instance().Löschabfrage("Wollen Sie den Wochenunterrichtszeitraum wirklich löschen?"))
            {
                Obmelia.Business.Lehrerstammdatum Lehrerstammdatum = new Obmelia.Business.Lehrerstammdatum();
                Lehrerstammdatum.DeleteWochenarbeitstag(WochenarbeitstagId, this.Lehrerstammdatum.Id);

                int anzahlKrankheitstage = 0;
                int anzahlWochenarbeitstage = 0;

                // Counts of sick days and work-day periods are recomputed after the delete and
                // stored on the parent.
                Validate.BerechnungDatensätze(this.Lehrerstammdatum.Id, out anzahlKrankheitstage, out anzahlWochenarbeitstage);

                this.Lehrerstammdatum.AnzahlKrankheitstage = anzahlKrankheitstage;
                this.Lehrerstammdatum.AnzahlWochenarbeitstage = anzahlWochenarbeitstage;
                this.Lehrerstammdatum.Wochenarbeitstage = this.Lehrerstammdatum.GetWochenarbeitstage();
                this.Lehrerstammdatum.MaxWochenarbeitstagIndex = this.Lehrerstammdatum.Wochenarbeitstage.Count();

                this.Lehrerstammdatum.Fehlerprüfung(true, true, 0);

                this.Lehrerstammdatum.RefreshWochenarbeitstage();
                this.Lehrerstammdatum.RefreshLehrerkrankheitstage();
            }
        }

        /// <summary>
        /// Methode zum Zurücksetzen der einzelnen Werte
        /// </summary>
        private void Undo()
        {
            // Only Edit restores values, and only in memory; LehrerId, WochenarbeitstagId and the
            // error texts keep their current values, and nothing is passed to the business layer.
            if (Modus == Modus.Edit)
            {
                this.Schulnummer = originalValue.Schulnummer;
                this.DatumBeginn = originalValue.DatumBeginn;
                this.DatumEnde = originalValue.DatumEnde;
                this.Mo = originalValue.Mo;
                this.Di = originalValue.Di;
                this.Mi = originalValue.Mi;
                this.Do = originalValue.Do;
                this.Fr = originalValue.Fr;
                this.Sa = originalValue.Sa;
                this.PlausiStatus = originalValue.PlausiStatus;
            }
            
            // Sick days are recomputed for the teacher in every mode, so Undo also refreshes that
            // list for a new, unsaved row.
            Business.Kalender.Krankheitstage.UpdateKrankheitstage(this.Lehrerstammdatum.Id);
            Lehrerstammdatum.RefreshLehrerkrankheitstage();
        }

        /// <summary>
        /// Methode zum Ermitteln des aktuellen Fehlertextes
        /// </summary>
        /// <param name="lehrerId">LehrerId des Lehrers</param>
        /// <returns>Identifikation des aktuellen Fehlertextes</returns>
        public string GetFehlertext(int lehrerId)
        {
            // The check runs first with the arguments true, false, -1 so Validate holds current
            // results before the text is looked up for the given teacher and this row's id.
            Lehrerstammdatum.Fehlerprüfung(true, false, -1);

            string returnResult;

            returnResult = Validate.GetFehlertextWochenarbeitstage(lehrerId, WochenarbeitstagId);

            return returnResult;
        }

        #region IDataErrorInfo Members

        /// <summary>
        /// Validierung von Eingabefehlern
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get 
            {
                // Only DatumEnde is validated; an equal begin and end date passes, and null tells
                // the binding there is no error.
                if (columnName == "DatumEnde")
                {
                    if (this.DatumEnde < this.DatumBeginn)
                    {
                        return "Das Endedatum muss grßer als das Beginndatum sein";
                    }
                }

                return null;
            }
        }

        string IDataErrorInfo.Error
        {
            // The object-level error is always empty, so only the per-property message above is
            // reported.
            get { return string.Empty; }
        }

        #endregion
    }
}
