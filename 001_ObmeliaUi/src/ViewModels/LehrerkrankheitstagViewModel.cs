/*
 * Holds one sick-leave period of a teacher for editing in the UI and writes it back through the
 * business layer. The internal constructor copies a Lehrerkrankheitstag into change-notifying
 * properties, derives the error title and text from PlausiStatus, and takes a shallow snapshot for
 * Undo. The commands route to Update, Delete, Undo and Hinweis. Update and Delete save through a
 * fresh business Lehrerstammdatum, reload the list on the parent LehrerstammdatumViewModel, rerun
 * its error check and push recalculated totals from Validate into the parent's header. Modus
 * decides whether Update inserts or edits, and the parent reference must be set before Update,
 * Delete or GetFehlertext run, since they read and write it.
 */
using Obmelia.Business;
using Obmelia.Data;
using Krankheitsgrund = Obmelia.Business.Krankheitsgrund;
using Lehrerkrankheitstag = Obmelia.Business.Lehrerkrankheitstag;
using Lehrerstammdatum = Obmelia.Business.Lehrerstammdatum;
using Obmelia.Export;
using Obmelia.Ui.Common;
using Obmelia.Ui.Validations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Obmelia.Ui.ViewModels
{
    public class LehrerkrankheitstagViewModel : ViewModel, IDataErrorInfo
    {

        #region Properties

        //nur Parent-Objekt
        public LehrerstammdatumViewModel Lehrerstammdatum { get; set; }

        // Eigenschaften

        public int LehrerkrankheitstagId { get; set; }

        /// <summary>
        /// Each setter below stores the value and raises PropertyChanged with the property name so
        /// bound controls refresh; none of them checks whether the value actually changed.
        /// </summary>
        private int _schulnummer;
        public int Schulnummer
        {
            get { return _schulnummer; }
            set
            {
                _schulnummer = value;
                OnPropertyChanged("Schulnummer");
            }
        }

        private int _lehrerId;
        public int LehrerId
        {
            get { return _lehrerId; }
            set
            {
                _lehrerId = value;
                OnPropertyChanged("LehrerId");
            }
        }

        private int _abwTage;
        public int AbwTage
        {
            get { return _abwTage; }
            set
            {
                _abwTage = value;
                OnPropertyChanged("AbwTage");
            }
        }

        private DateTime _datumBeginn;
        public DateTime DatumBeginn
        {
            get { return _datumBeginn; }
            set
            {
                _datumBeginn = value;
                OnPropertyChanged("DatumBeginn");
            }
        }

        private DateTime _datumEnde;
        public DateTime DatumEnde
        {
            get { return _datumEnde; }
            set
            {
                _datumEnde = value;
                OnPropertyChanged("DatumEnde");
            }
        }

        private int _abwArt;
        public int AbwArt
        {
            get { return _abwArt; }
            set
            {
                _abwArt = value;
                OnPropertyChanged("AbwArt");
                // Abwesenheitsart is computed from _abwArt, so changing the code must also notify
                // that display name; without this second call the shown text would stay stale.
                OnPropertyChanged("Abwesenheitsart");
            }
        }

        private int _plausiRelevanteKrankheitstage;
        public int PlausiRelevanteKrankheitstage
        {
            get { return _plausiRelevanteKrankheitstage; }
            set
            {
                _plausiRelevanteKrankheitstage = value;
                OnPropertyChanged("PlausiRelevanteKrankheitstage");
            }
        }

        private int _massnahmenRelevanteKrankheitstage;
        public int MassnahmenRelevanteKrankheitstage
        {
            get { return _massnahmenRelevanteKrankheitstage; }
            set
            {
                _massnahmenRelevanteKrankheitstage = value;
                OnPropertyChanged("MassnahmenRelevanteKrankheitstage");
            }
        }

        private int _massnahmenStatus;
        public int MassnahmenStatus
        {
            get { return _massnahmenStatus; }
            set
            {
                _massnahmenStatus = value;
                OnPropertyChanged("MassnahmenStatus");
            }
        }

        private int _plausiStatus;
        public int PlausiStatus
        {
            get { return _plausiStatus; }
            set
            {
                _plausiStatus = value;
                OnPropertyChanged("PlausiStatus");
            }
        }

        private int _lfdNr;
        public int LfdNr
        {
            get { return _lfdNr; }
            set
            {
                _lfdNr = value;
                // This keeps the parity value in step with the number, giving a value that
                // alternates between neighbouring numbers, e.g. LfdNr 3 gives 1 and LfdNr 4 gives
                // 0.
                LfdNrFarbwechsel = _lfdNr % 2;
                OnPropertyChanged("LfdNr");
            }
        }

        private int _lfdNrFarbwechsel;
        public int LfdNrFarbwechsel
        {
            get { return _lfdNrFarbwechsel; }
            set
            {
                _lfdNrFarbwechsel = value;
                OnPropertyChanged("LfdNrFarbwechsel");
            }
        }

        public string Abwesenheitsart
        {
            // This text is looked up from the catalog on each access; it has no field of its own
            // and relies on the AbwArt setter for change notification.
            get { return Stammdatenkataloge.GetAbwesenheitsart(_abwArt); }
        }

        private string _fehlertext;
        public string Fehlertext
        {
            get { return _fehlertext; }
            set
            {
                _fehlertext = value;
                OnPropertyChanged("Fehlertext");
            }
        }

        /// <summary>
        /// Title and detail text start as empty strings, while _fehlertext starts as null until the
        /// constructor sets it.
        /// </summary>
        private string _detailFehlertext = "";
        public string DetailFehlertext
        {
            get { return _detailFehlertext; }
            set
            {
                _detailFehlertext = value;
                OnPropertyChanged("DetailFehlertext");
            }
        }

        private string _fehlertitel = "";
        public string Fehlertitel
        {
            get { return _fehlertitel; }
            set
            {
                _fehlertitel = value;
                OnPropertyChanged("Fehlertitel");
            }
        }

        /// <summary>
        /// Holds the selectable absence kinds. The backing field name differs from the property
        /// name, and because the constructor fills the field directly, no notification is raised
        /// then.
        /// </summary>
        private List<Krankheitsgrund> _krankheitsgründe;
        public List<Krankheitsgrund> Abwesenheitsarten
        {
            get { return _krankheitsgründe; }
            set
            {
                _krankheitsgründe = value;
                OnPropertyChanged("Abwesenheitsarten");
            }
        }

        /// <summary>
        /// New makes Update insert one or more records, Edit makes it update the existing record,
        /// and Undo acts only in Edit. With any other value Update skips saving but still runs the
        /// refresh steps.
        /// </summary>
        public Modus Modus { get; set; }

        /// <summary>
        /// This is a shallow copy from MemberwiseClone: value fields are copied, but the clone
        /// shares the parent reference and the list with this instance.
        /// </summary>
        private LehrerkrankheitstagViewModel _originalValue;

        #endregion Properties



        #region Konstruktoren

        internal LehrerkrankheitstagViewModel(Lehrerkrankheitstag i)
        {
            LehrerkrankheitstagId = i.Id;
            Schulnummer = i.Schulnummer;
            LehrerId = i.LehrerId;
            AbwTage = i.AbwTage;
            DatumBeginn = i.DatumBeginn;
            DatumEnde = i.DatumEnde;
            AbwArt = i.AbwArt;
            PlausiRelevanteKrankheitstage = i.PlausiRelevanteKrankheitstage;
            MassnahmenRelevanteKrankheitstage = i.MassnahmenRelevanteKrankheitstage;
            MassnahmenStatus = i.MassnahmenStatus;
            PlausiStatus = i.PlausiStatus;
            LfdNr = i.LfdNr;
            LfdNrFarbwechsel = i.LfdNr % 2;
            // diese Eigenschaften sind nicht in der Tabelle Lehrerkrankheitstag gespeichert
            Fehlertitel = i.PlausiStatus > 0 ? "Fehler/Hinweise" : "";
            // Fehlertitel above is non-empty only for a positive PlausiStatus; the message text is
            // looked up for the same status code, including 0.
            Fehlertext = Fehlerkatalog.GetFehlermedung(i.PlausiStatus);

            #region Kopie der Originalwerten für Undo anlegen
            // The snapshot is taken after all properties are set, so Undo returns to the loaded
            // values; taking it earlier would capture defaults.
            _originalValue = (LehrerkrankheitstagViewModel)this.MemberwiseClone();
            #endregion

            // aktuelle Abwesenheitsgründe einlesen
            _krankheitsgründe = Stammdatenkataloge.GetAbwesenheitsartList();
        }

        /// <summary>
        /// This constructor leaves every field at its default, including a null snapshot and a null
        /// list of absence kinds.
        /// </summary>
        internal LehrerkrankheitstagViewModel() { }

        #endregion Konstruktoren



        #region Commands

        public ActionCommand UpdateLehrerkrankheitstagCommand
        {
            get
            {
                // Each read of a command property builds a new ActionCommand wrapping the private
                // method; no instance is cached.
                return new ActionCommand(a => Update(), null);
            }
        }

        public ActionCommand DeleteLehrerkrankheitstagCommand
        {
            get
            {
                return new ActionCommand(b => Delete(), null);
            }
        }

        public ActionCommand CancelLehrerkrankheitstagCommand
        {
            get
            {
                return new ActionCommand(b => Undo(), null);
            }
        }

        public ActionCommand HinweisCommand
        {
            get
            {
                return new ActionCommand(b => Hinweis(), null);
            }
        }
        #endregion Commands



        #region ändernde Aktionen
        
        private void Update()
        {
            // This new business object is used only for persistence, unlike the Lehrerstammdatum
            // property, which is the parent view model.
            Lehrerstammdatum lehrerstammdatum = new Lehrerstammdatum();

            if (Modus == Modus.New)
            {
                #region ermittelte Abwesenheiten aufteilen, wenn über Jahreswechsel
                DateTime lBeginn = DatumBeginn;
                DateTime lEnde = DatumEnde;

                // Splits a range that crosses New Year into one record per calendar year. For 20
                // December to 10 January of the next year, the first pass cuts the end to 31
                // December and saves. Then lEnde is reset to DatumEnde and lBeginn moves to 1
                // January. The second pass saves 1 to 10 January, after which lBeginn falls in the
                // following year and the loop ends. A range within one year is saved once.
                do {
                    if (lBeginn.Year != lEnde.Year)
                        lEnde = new DateTime(lBeginn.Year, 12, 31);

                    // AbwTage and the other counters are passed unchanged to every part, and
                    // LehrerkrankheitstagId ends up holding the id returned for the last part
                    // saved.
                    LehrerkrankheitstagId = lehrerstammdatum.AddLehrterkrankheitstag(Lehrerstammdatum.Schulnummer, Lehrerstammdatum.Id, 
                        AbwTage, lBeginn, lEnde, AbwArt, PlausiRelevanteKrankheitstage, 
                        MassnahmenRelevanteKrankheitstage, MassnahmenStatus, PlausiStatus, 
                        LfdNr);

                    lEnde = DatumEnde;
                    lBeginn = new DateTime(lBeginn.Year +1, 1, 1, 0, 0, 0);
                    } while (lBeginn.Year <= lEnde.Year );
                #endregion ermittelte Abwesenheiten aufteilen, wenn über Jahreswechsel

                Lehrerstammdatum.Lehrerkrankheitstage = Lehrerstammdatum.GetLehrerkrankheitstage();
                // After reloading, the maximum index is reset to the new number of entries.
                Lehrerstammdatum.MaxLehrerkrankheitstagIndex = Lehrerstammdatum.Lehrerkrankheitstage.Count;
            }
            
            else if (Modus == Modus.Edit)
            {
                // Each "name = value" argument assigns the property and passes the assigned value
                // positionally. So Schulnummer here is overwritten with the parent's Schulnummer
                // before it is passed, and the teacher id comes from the parent rather than from
                // LehrerId.
                Lehrerkrankheitstag lehrerkrankheitstag = new Lehrerkrankheitstag(LehrerkrankheitstagId = LehrerkrankheitstagId,
                        Schulnummer = Lehrerstammdatum.Schulnummer, Lehrerstammdatum.Id,
                        AbwTage = AbwTage, DatumBeginn = DatumBeginn, DatumEnde = DatumEnde,
                        AbwArt = AbwArt, PlausiRelevanteKrankheitstage = PlausiRelevanteKrankheitstage,
                        MassnahmenRelevanteKrankheitstage = MassnahmenRelevanteKrankheitstage,
                        MassnahmenStatus = MassnahmenStatus, PlausiStatus = PlausiStatus,
                        LfdNr);
                lehrerstammdatum.UpdateLehrerkrankheitstag(lehrerkrankheitstag);

                #region Kopie der Originalwerten für Undo anlegen
                // The snapshot is renewed only after an edit save, so a later Undo returns to the
                // saved values rather than the ones first loaded.
                _originalValue = (LehrerkrankheitstagViewModel)this.MemberwiseClone();
                #endregion

                Lehrerstammdatum.Lehrerkrankheitstage = Lehrerstammdatum.GetLehrerkrankheitstage();
            }

            #region Werte in Listbox "Krankmeldungen" aktualisieren
            // The values below are read from Validate right after the parent's error check and
            // overwrite this entry's status and day counts.
            Lehrerstammdatum.Fehlerprüfung(true, true, 2);
            PlausiStatus = Validate.FehlerStatusKrankheitstage;
            Lehrerstammdatum.DetailFehlertext = Validate.GetGesamtfehlertext(Lehrerstammdatum.Id);
            AbwTage = Validate.GesamtKrankheitstage;
            PlausiRelevanteKrankheitstage = Validate.StatistikrelevanteKrankheitstage;
            MassnahmenRelevanteKrankheitstage = Validate.MaßnahmenrelevanteKrankheitstage;
            #endregion Werte in Listbox "Krankmeldungen" aktualisieren

            #region Werte im Kopfteil aktualisieren
            // The six out values replace the header totals on the parent. MeldeStatus is then
            // derived from the BEM, EFZ and GM day counts and the configured BEMabTage.
            Validate.BerechnungMeldungstageUndDatensätze(Lehrerstammdatum.Id, out int bemTage, out int efzTage, out int gmTage, out int gmBisHeute, out int anzKrank, out int anzWoche);
            Lehrerstammdatum.BEMrelevanteTage = bemTage;
            Lehrerstammdatum.EFZrelevanteTage = efzTage;
            Lehrerstammdatum.GMrelevanteTage = gmTage;
            Lehrerstammdatum.GMrelevanteTageBisHeute = gmBisHeute;
            Lehrerstammdatum.AnzahlKrankheitstage = anzKrank;
            Lehrerstammdatum.AnzahlWochenarbeitstage = anzWoche;

            // IstGesund becomes true only if gmBisHeute reaches 42 and today lies outside this
            // entry's range. For example, 50 days with an entry that ended yesterday gives true,
            // while the same count with today inside the range gives false.
            if (gmBisHeute >= 42 && !(DatumBeginn <= DateTime.Today && DatumEnde >= DateTime.Today))
                Lehrerstammdatum.IstGesund = true;
            else
                Lehrerstammdatum.IstGesund = false;

            Lehrerstammdatum.MeldeStatus = Validate.GetMeldungStatus(bemTage, efzTage, gmTage, GlobaleEinstellungen.BEMabTage);
            #endregion Werte im Kopfteil aktualisieren
        }

        private void Delete()
        {
            #region Löschabfrage
            // If the user declines the confirmation, nothing is deleted and no list or total is
            // refreshed.
            if (!LehrerstammdatumListViewModel.Instance().Löschabfrage("Wollen Sie den Zeitraum für die Krankmeldung wirklich löschen?"))
                return;
            #endregion Löschabfrage

            Lehrerstammdatum lehrerstammdatum = new Lehrerstammdatum();
            lehrerstammdatum.DeleteLehrerkrankheitstag(LehrerkrankheitstagId, Lehrerstammdatum.Id);

            Lehrerstammdatum.Lehrerkrankheitstage = Lehrerstammdatum.GetLehrerkrankheitstage();
            Lehrerstammdatum.MaxLehrerkrankheitstagIndex = Lehrerstammdatum.Lehrerkrankheitstage.Count;
            // The check is called with false as its second argument here, where Update passes
            // true.
            Lehrerstammdatum.Fehlerprüfung(true, false, 2);

            Validate.BerechnungMeldungstageUndDatensätze(Lehrerstammdatum.Id, out int bemTage, out int efzTage, out int gmTage, out int gmBisHeute, out int anzKrank, out int anzWoche);
            Lehrerstammdatum.BEMrelevanteTage = bemTage;
            Lehrerstammdatum.EFZrelevanteTage = efzTage;
            Lehrerstammdatum.GMrelevanteTage = gmTage;
            Lehrerstammdatum.GMrelevanteTageBisHeute = gmBisHeute;
            // Like Update, Delete also refreshes the number of sick days and working-week days.
            Lehrerstammdatum.AnzahlKrankheitstage = anzKrank;
            Lehrerstammdatum.AnzahlWochenarbeitstage = anzWoche;
            Lehrerstammdatum.MeldeStatus = Validate.GetMeldungStatus(bemTage, efzTage, gmTage, GlobaleEinstellungen.BEMabTage);
        }

        private void Undo()
        {
            // Only Edit has a saved snapshot to return to; in any other mode the call does
            // nothing.
            if (Modus != Modus.Edit)
                return;

            // Values are restored through the setters so each raises PropertyChanged and the view
            // updates; LehrerkrankheitstagId, LehrerId and LfdNr are not part of the restore.
            Schulnummer = _originalValue.Schulnummer;
            AbwTage = _originalValue.AbwTage;
            DatumBeginn = _originalValue.DatumBeginn;
            DatumEnde = _originalValue.DatumEnde;
            AbwArt = _originalValue.AbwArt;
            PlausiRelevanteKrankheitstage = _originalValue.PlausiRelevanteKrankheitstage;
            MassnahmenRelevanteKrankheitstage = _originalValue.MassnahmenRelevanteKrankheitstage;
            MassnahmenStatus = _originalValue.MassnahmenStatus;
            PlausiStatus = _originalValue.PlausiStatus;
        }
        #endregion ändernde Aktionen



        /// <summary>
        /// Runs the parent's error check with -1 as its third argument before asking Validate for
        /// the message for the given teacher and entry id, so the parent reference must be set.
        /// </summary>
        public string GetFehlertext(int lehrerId, int id)
        {
            Lehrerstammdatum.Fehlerprüfung(true, false, -1);
            return Validate.GetFehlertextKrankheitstage(lehrerId, id);
        }

        private void Hinweis()
        {
            // This delegates to the singleton list view model and passes nothing from this entry.
            LehrerstammdatumListViewModel.Instance().Hinweis();
        }

        // Implementiert den Indexer von IDataErrorInfo
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                string validationResult = null;
                // Only "AbwArt" is validated: 0 counts as not chosen and yields the message, and
                // every other column name returns null, meaning no error for that column.
                switch (columnName)
                {
                    case "AbwArt":
                        if (AbwArt == 0)
                            validationResult = "Die Abwesenheitsart muss angegeben werden";
                        break;
                    default:
                        break;
                }
                return validationResult;
            }
        }
        // Implementiert die Error-Eigenschaft von IDataErrorInfo
        string IDataErrorInfo.Error
        {
            // The object-level error is always empty, so only per-property errors are reported.
            get { return string.Empty; }
        }
    }
}
