/*
 * Backs the detail and edit view of one teacher master record. It copies a
 * LehrerstammdatumMitStatus into bindable properties and derives, from the relevance day counts,
 * which of the BEM, continued-pay and recovery reports may be issued. It also exposes commands
 * that report, create, update, delete and undo. The sick-day and weekly-working-day lists are
 * reloaded from the business layer each time their properties are read, and MeldeStatus and
 * Fehlerprüfung raise change notifications for those lists. MeldeStatus drives the three IsValid
 * flags, which drive the Visible properties and the commands' can-execute checks, while IstGesund
 * gates the recovery flag. Update persists the record and then runs Fehlerprüfung, and a shallow
 * snapshot in originalValue is what Undo restores.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Obmelia.Ui.Common;
using System.Windows.Input;
using Obmelia.Business;
using Obmelia.Ui.Validations;
using BusVal = Obmelia.Ui.Validations.Validate;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.Service;
using Obmelia.Ui.ViewModels.Meldungen;
using System.Windows;
using Obmelia.Business.Catalogs;
using Obmelia.Ui.Dialogs.ViewModels;

namespace Obmelia.Ui.ViewModels
{
	/// <summary>
	/// Details ViewModel for Lehrerstammdatum
	/// </summary>
	public class LehrerstammdatumViewModel : Common.ViewModel, IDataErrorInfo
	{
		/// <summary>
		/// Backing fields for the bound properties; most setters only store the value and raise a
		/// notification under the property's own name.
		/// </summary>
		private int _schulnummer;
        private string _fehlertext = "";
        private string _detailFehlertext = "";
        private string _fehlertitel = "";
        private string _lehrername;
        private string _kuerzel;
        private string _kuerzelAnzeige;
        private DateTime _geburtsdatum;
        private int _geschlecht_Id;
        private int _rV_Id;
        private string _paktnr;
        private int _gesamtPlausiFehler;
        private int _plausiFehler;
        private bool _hatGesundMeldung;
        private bool _hatBEM;
        private bool _hatFortzahlung;
        private int _nettoUnterichtstage;
        private byte _stichtagsalter;
        private string _personalnummer;
        private int _pLStatusKrankheitstage;
        private int _pLStatusWochenarbeitstage;
        /// <summary>
        /// Starts false; the AnzahlKrankheitstage and AnzahlWochenarbeitstage setters both
        /// recompute it from both counts.
        /// </summary>
        private bool _löschbar = false;
        private int _bEMrelevanteTage;
        private int _eFZrelevanteTage;
        private int _gMrelevanteTage;
        private int _gMrelevanteTageBisHeute;
        private int _krank;
        private int _anzahlOM;
		private int _meldeStatus;
        /// <summary>
        /// The three report flags start false and their Visible counterparts start Hidden, so no
        /// report button shows until MeldeStatus or the constructor's thresholds set them.
        /// </summary>
        private bool _isValidBEM = false;
        private bool _isValidEFZ = false;
        private bool _isValidGM = false;
        private Visibility _visibleBEM = Visibility.Hidden;
        private Visibility _visibleEFZ = Visibility.Hidden;
        private Visibility _visibleGM = Visibility.Hidden;
        private int _anzahlKrankheitstage = 0;
        private int _anzahlWochenarbeitstage = 0;
        /// <summary>
        /// Starts true. GetLehrerkrankheitstage sets it back to true and may clear it while
        /// loading, and IsValidGM and VisibleGM read it at the moment they are set.
        /// </summary>
        private bool _istGesund = true;
        private List<Wochenarbeitstag> _neueZeiträume;
        private int _maxLehrerkrankheitstagIndex;
        private int _maxWochenarbeitstagIndex;
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }

		#region declarations
		/// <summary>
		/// Backing stores for the two child lists. Each read of Lehrerkrankheitstage or
		/// Wochenarbeitstage replaces them with a fresh load, and Fehlerprüfung and the Max index
		/// getters work on whatever was loaded last.
		/// </summary>
		ObservableCollection<LehrerkrankheitstagViewModel> lehrerkrankheitstage;
		ObservableCollection<WochenarbeitstagViewModel> wochenarbeitstage;
		/// <summary>
		/// Catalog lists for the selection controls, filled once by the parameterless constructor.
		/// </summary>
		ObservableCollection<Geschlecht> geschlechter;
		ObservableCollection<RechtsVerhaeltnis> rechtsverhältnisse;

		#endregion // End of Declarations

		#region Selected Lehrerstammdatum
		/// <summary>
		/// Gets/Sets the selected Lehrerstammdatum
		/// </summary>
		public int Id { get; set; }

        /// <summary>
        /// Holds a list of business-layer Wochenarbeitstag periods and notifies when the list is
        /// replaced.
        /// </summary>
        public List<Obmelia.Business.Wochenarbeitstag> NeueZeiträume
        {
            get { return _neueZeiträume; }
            set
            {
                _neueZeiträume = value;
                OnPropertyChanged("NeueZeiträume");
            }
        }

		public int Schulnummer
		{
			get { return _schulnummer; }
			set
			{
				_schulnummer = value;
				OnPropertyChanged ("Schulnummer");
			}
		}

		public string Lehrername
	    {
	        get { return _lehrername; }
	        set
	        {
	            _lehrername = value;
	            OnPropertyChanged("Lehrername");
	        }
	    }

		/// <summary>
		/// Also rebuilds KuerzelAnzeige as the code in parentheses, e.g. "AB" gives "(AB)" and null
		/// gives "()", so the display text follows every change, including the one Undo makes.
		/// </summary>
		public string Kuerzel
	    {
	        get { return _kuerzel; }
	        set
	        {
                _kuerzel = value;
                KuerzelAnzeige = "(" + _kuerzel + ")";
                OnPropertyChanged("Kuerzel");
	        }
	    }

        public string KuerzelAnzeige
        {
            get { return _kuerzelAnzeige; }
            set
            {
                _kuerzelAnzeige = value;
                OnPropertyChanged("KuerzelAnzeige");
            }
        }

		public DateTime Geburtsdatum
	    {
	        get { return _geburtsdatum; }
	        set
	        {
	            _geburtsdatum = value;
	            OnPropertyChanged("Geburtsdatum");
	        }
	    }

		/// <summary>
		/// Also notifies Geschlecht, whose getter looks up the display text for this id, so the
		/// text refreshes when the id changes.
		/// </summary>
		public int Geschlecht_Id
	    {
	        get { return _geschlecht_Id; }
	        set
	        {
	            _geschlecht_Id = value;
	            OnPropertyChanged("Geschlecht_Id");
                OnPropertyChanged("Geschlecht");
	        }
	    }

		/// <summary>
		/// Also notifies Rechtsverhältnis, whose text is looked up from this id.
		/// </summary>
		public int RV_Id
	    {
	        get { return _rV_Id; }
	        set
	        {
	            _rV_Id = value;
	            OnPropertyChanged("RV_Id");
                OnPropertyChanged("Rechtsverhältnis");
	        }
	    }

		public string Paktnr
	    {
	        get { return _paktnr; }
	        set
	        {
	            _paktnr = value;
	            OnPropertyChanged("Paktnr");
	        }
	    }

		/// <summary>
		/// Holds the summed statuses from the constructor, or the overall status read back after
		/// Fehlerprüfung; GesamtPlausiFehler is the 0/1 flag derived from it.
		/// </summary>
		public int PlausiFehler
	    {
	        get { return _plausiFehler; }
	        set
	        {
                _plausiFehler = value;
	            OnPropertyChanged("PlausiFehler");
	        }
	    }

        /// <summary>
        /// Holds 0 or 1: the constructor and Fehlerprüfung set it to 1 whenever PlausiFehler is
        /// above zero; this setter does not derive it itself.
        /// </summary>
        public int GesamtPlausiFehler
        {
            get { return _gesamtPlausiFehler; }
            set
            {
                _gesamtPlausiFehler = value;
                OnPropertyChanged("GesamtPlausiFehler");
            }
        }

		public bool HatGesundMeldung
	    {
	        get { return _hatGesundMeldung; }
	        set
	        {
	            _hatGesundMeldung = value;
	            OnPropertyChanged("HatGesundMeldung");
	        }
	    }

		public bool HatBEM
	    {
	        get { return _hatBEM; }
	        set
	        {
	            _hatBEM = value;
	            OnPropertyChanged("HatBEM");
	        }
	    }

		public bool HatFortzahlung
	    {
	        get { return _hatFortzahlung; }
	        set
	        {
	            _hatFortzahlung = value;
	            OnPropertyChanged("HatFortzahlung");
	        }
	    }

		public int NettoUnterichtstage
	    {
	        get { return _nettoUnterichtstage; }
	        set
	        {
	            _nettoUnterichtstage = value;
	            OnPropertyChanged("NettoUnterichtstage");
	        }
	    }

		public byte Stichtagsalter
	    {
	        get { return _stichtagsalter; }
	        set
	        {
	            _stichtagsalter = value;
	            OnPropertyChanged("Stichtagsalter");
	        }
	    }

        public string Personalnummer
        {
            get { return _personalnummer; }
            set
            {
                _personalnummer = value;
                OnPropertyChanged("Personalnummer");
            }
        }

        public int PLStatusKrankheitstage
        {
            get { return _pLStatusKrankheitstage; }
            set
            {
                _pLStatusKrankheitstage = value;
                OnPropertyChanged("PLStatusKrankheitstage");
            }
        }

        public int PLStatusWochenarbeitstage
        {
            get { return _pLStatusWochenarbeitstage; }
            set
            {
                _pLStatusWochenarbeitstage = value;
                OnPropertyChanged("PLStatusWochenarbeitstage");
            }
        }

        /// <summary>
        /// These day counts feed Validate.GetMeldungStatus; each report action sets its own count
        /// back to zero before the status is recomputed.
        /// </summary>
        public int BEMrelevanteTage
        {
            get { return _bEMrelevanteTage; }
            set
            {
                _bEMrelevanteTage = value;
                OnPropertyChanged("BEMrelevanteTage");
            }
        }

        public int EFZrelevanteTage
        {
            get { return _eFZrelevanteTage; }
            set
            {
                _eFZrelevanteTage = value;
                OnPropertyChanged("EFZrelevanteTage");
            }
        }

        public int GMrelevanteTage
        {
            get { return _gMrelevanteTage; }
            set
            {
                _gMrelevanteTage = value;
                OnPropertyChanged("GMrelevanteTage");
            }
        }

        /// <summary>
        /// Compared with 42 both in the constructor (strictly greater) and in
        /// GetLehrerkrankheitstage (42 or more).
        /// </summary>
        public int GMrelevanteTageBisHeute
        {
            get { return _gMrelevanteTageBisHeute; }
            set
            {
                _gMrelevanteTageBisHeute = value;
                OnPropertyChanged("GMrelevanteTageBisHeute");
            }
        }

        /// <summary>
        /// The constructor keeps the recovery report disabled when this equals 1.
        /// </summary>
        public int Krank
        {
            get { return _krank; }
            set
            {
                _krank = value;
                OnPropertyChanged("Krank");
            }
        }

        public int AnzahlOM
        {
            get { return _anzahlOM; }
            set
            {
                _anzahlOM = value;
                OnPropertyChanged("AnzahlOM");
            }
        }

        public int MeldeStatus
		{
			get {return _meldeStatus;}
			set
			{
				_meldeStatus = value;

                // BEM is enabled for codes 2, 3, 4, 5 and 6; every other code, including 0, clears
                // it. The flags are set through their setters, so visibility follows.
                switch (_meldeStatus)
                {
                    case 4:
                        IsValidBEM = true;
                        break;
                    case 6:
                        IsValidBEM = true;
                        break;
                    case 5:
                        IsValidBEM = true;
                        break;
                    case 3:
                        IsValidBEM = true;
                        break;
                    case 2:
                        IsValidBEM = true;
                        break;
                    default:
                        IsValidBEM = false;
                        break;
                }

				// EFZ is enabled for codes 1, 3, 5 and 8. Example: code 5 enables all three flags,
				// while code 4 enables only BEM.
				switch (_meldeStatus)

				{
					case 5:
						IsValidEFZ = true;
						break;
					case 8:
						IsValidEFZ = true;
						break;
					case 3:
						IsValidEFZ = true;
						break;
					case 1:
						IsValidEFZ = true;
						break;
					default:
						IsValidEFZ = false;
						break;
				}

				// GM is enabled for codes 5, 6, 7 and 8, but IsValidGM's setter still forces false
				// while IstGesund is false.
				switch (_meldeStatus)
				{
					case 5:
						IsValidGM = true;
						break;
					case 6:
						IsValidGM = true;
						break;
					case 7:
						IsValidGM = true;
						break;
					case 8:
						IsValidGM = true;
						break;
					default:
						IsValidGM = false;
						break;
				}

                OnPropertyChanged("MeldeStatus");
                // Raising this makes a bound view read Lehrerkrankheitstage again; its getter
                // reloads the list and recomputes IstGesund.
                OnPropertyChanged("Lehrerkrankheitstage");
            }
		}

        public string Fehlertext
        {
            get { return _fehlertext; }
            set
            {
                _fehlertext = value;
                OnPropertyChanged("Fehlertext");
            }
        }

        public string DetailFehlertext
        {
            get { return _detailFehlertext; }
            set
            {
                _detailFehlertext = value;
                OnPropertyChanged("DetailFehlertext");
            }
        }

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
        /// Derived display text: the getter looks up the current Geschlecht_Id in the catalog, and
        /// the setter ignores the assigned value and only raises the notification.
        /// </summary>
        public string Geschlecht
        {
            get { return Stammdatenkataloge.GetGeschlecht(_geschlecht_Id); }
            set
            {
                OnPropertyChanged("Geschlecht");
            }
        }

        /// <summary>
        /// Same pattern as Geschlecht, keyed by RV_Id.
        /// </summary>
        public string Rechtsverhältnis
        {
            get { return Stammdatenkataloge.GetRechtsverhältnis(_rV_Id); }
            set
            {
                OnPropertyChanged("Rechtsverhältnis");
            }
        }

        public bool Löschbar
        {
            get { return _löschbar; }
            set
            {
                _löschbar = value;
                OnPropertyChanged("Löschbar");
            }
        }

        /// <summary>
        /// Setting the flag also sets VisibleBEM to Visible or Hidden and raises both names, so the
        /// button's visibility and the command's can-execute check stay in step.
        /// </summary>
        public bool IsValidBEM 
        {
            get { return _isValidBEM; }
            set 
            {
                _isValidBEM = value;
                if (_isValidBEM)
                {
                    VisibleBEM = Visibility.Visible;
                }
                else
                {
                    VisibleBEM = Visibility.Hidden;
                }
                OnPropertyChanged("IsValidBEM");
                OnPropertyChanged("VisibleBEM");
            }
        }

        public bool IsValidEFZ
        {
            get { return _isValidEFZ; }
            set 
            {
                _isValidEFZ = value;
                if (_isValidEFZ)
                {
                    VisibleEFZ = Visibility.Visible;
                }
                else
                {
                    VisibleEFZ = Visibility.Hidden;
                }
                OnPropertyChanged("IsValidEFZ");
                OnPropertyChanged("VisibleEFZ");
            }
        }

        /// <summary>
        /// The requested value is stored only while _istGesund is true; otherwise the flag is
        /// forced to false. Changing IstGesund later does not recompute this flag; the change only
        /// takes effect the next time the flag is set.
        /// </summary>
        public bool IsValidGM
        {
            get { return _isValidGM; }
            set 
            {
                if (_istGesund) _isValidGM = value;
                else _isValidGM = false;

                if (_isValidGM)
                {
                    VisibleGM = Visibility.Visible;
                }
                else
                {
                    VisibleGM = Visibility.Hidden;
                }
                OnPropertyChanged("IsValidGM");
                OnPropertyChanged("VisibleGM");
            }
        }

        /// <summary>
        /// Raises the IsValidBEM notification rather than its own name; IsValidBEM's setter raises
        /// VisibleBEM after calling this.
        /// </summary>
        public Visibility VisibleBEM
        {
            get { return _visibleBEM; }
            set
            {
                _visibleBEM = value;
                OnPropertyChanged("IsValidBEM");
            }
        }

        public Visibility VisibleEFZ
        {
            get { return _visibleEFZ; }
            set
            {
                _visibleEFZ = value;
                OnPropertyChanged("IsValidEFZ");
            }
        }

        /// <summary>
        /// Applies the same IstGesund gate as IsValidGM: while that is false the value stays
        /// Hidden, whatever is assigned.
        /// </summary>
        public Visibility VisibleGM
        {
            get { return _visibleGM; }
            set
            {
                if (_istGesund) _visibleGM = value;
                else _visibleGM = Visibility.Hidden;

                OnPropertyChanged("IsValidGM");
            }
        }

        public bool IstGesund
        {
            get { return _istGesund; }
            set
            {
                _istGesund = value;
                OnPropertyChanged("IstGesund");
            }
        }

        /// <summary>
        /// Each count setter recomputes Löschbar from both counts, so the record is deletable only
        /// with no sick-day and no working-day entries. For example, 0 sick days and 3 working-day
        /// entries give false.
        /// </summary>
        public int AnzahlKrankheitstage
        {
            get { return _anzahlKrankheitstage; }
            set 
            {
                _anzahlKrankheitstage = value;
                if (_anzahlWochenarbeitstage == 0 && _anzahlKrankheitstage == 0)
                {
                    Löschbar = true;
                }
                else
                {
                    Löschbar = false;
                }
                OnPropertyChanged("AnzahlKrankheitstage");
            }
        }

        /// <summary>
        /// Mirror of AnzahlKrankheitstage: deletability is re-evaluated from both counts, whichever
        /// one changes.
        /// </summary>
        public int AnzahlWochenarbeitstage
        {
            get { return _anzahlWochenarbeitstage; }
            set
            {
                _anzahlWochenarbeitstage = value;
                if (_anzahlWochenarbeitstage == 0 && _anzahlKrankheitstage == 0)
                {
                    Löschbar = true;
                }
                else
                {
                    Löschbar = false;
                }
                OnPropertyChanged("AnzahlWochenarbeitstage");
            }
        }

        /// <summary>
        /// The getter counts the loaded lehrerkrankheitstage collection rather than returning the
        /// stored field, so the collection must have been loaded before this is read.
        /// </summary>
        public int MaxLehrerkrankheitstagIndex
        {
            get { return lehrerkrankheitstage.Count();}
            set
            {
                _maxLehrerkrankheitstagIndex = value;
                OnPropertyChanged("MaxLehrerkrankheitstagIndex");
            }
        }

        /// <summary>
        /// Like the sick-day counterpart, this counts the last loaded working-day collection.
        /// </summary>
        public int MaxWochenarbeitstagIndex
        {
            get { return wochenarbeitstage.Count();}
            set
            {
                _maxWochenarbeitstagIndex = value;
                OnPropertyChanged("MaxWochenarbeitstagIndex");
            }
        }

        public ObservableCollection<Geschlecht> Geschlechter
        {
            get { return geschlechter; }
            set { geschlechter = value; }
        }

        public ObservableCollection<RechtsVerhaeltnis> Rechtsverhältnisse
        {
            get { return rechtsverhältnisse; }
            set { rechtsverhältnisse = value; }
        }

        #endregion

        #region Modus

        /// <summary>
        /// Create or Edit: Update branches on it, Undo acts only in Edit, and ShowEditDialog sets
        /// Edit.
        /// </summary>
        public Modus Modus { get; set; }

        #endregion

        #region Container

        /// <summary>
        /// Gets the Container for the current ViewModel instance.
        /// </summary>
        public LehrerstammdatumListViewModel Container { get { return LehrerstammdatumListViewModel.Instance(); } }

        #endregion

        #region Lehrerkrankheitstage
        /// <summary>
        /// LehrerkrankheitstageListe
        /// </summary>
        public ObservableCollection<LehrerkrankheitstagViewModel> Lehrerkrankheitstage
        {
            // Every read rebuilds the list from the business layer, so each access performs a load
            // and returns a new collection instance.
            get { return GetLehrerkrankheitstage(); }
            set 
            { 
                // The setter stores the given collection, then recomputes the BEM and EFZ day
                // counts for this Id from the singleton managers. GMrelevanteTage is used as it
                // stands.
                lehrerkrankheitstage = value;
                OnPropertyChanged("Lehrerkrankheitstage");
                BEMRelevantManager bEMRelevantManager = BEMRelevantManager.Instance();
                BEMrelevanteTage = bEMRelevantManager.GetBEMTage(Id);
                EFZRelevantManager eFZRelevantManager = EFZRelevantManager.Instance();
                EFZrelevanteTage = eFZRelevantManager.GetEFZTage(Id);

                // The MeldeStatus setter raises Lehrerkrankheitstage again. A bound view that
                // re-reads it gets a fresh load through the getter, which replaces the collection
                // just stored.
                MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);
            }
        }

        /// <summary>
        /// The notification alone refreshes the list, because a re-read goes through the reloading
        /// getter.
        /// </summary>
        internal void RefreshLehrerkrankheitstage()
        {
            OnPropertyChanged("Lehrerkrankheitstage");
        }

        internal void RefreshWochenarbeitstage()
        {
            OnPropertyChanged("Wochenarbeitstage");
        }

        /// <summary>
        /// Rebuilds the sick-day list for this Id, ordered by start date, and wraps each business
        /// record in a view model linked back to this record. It recomputes IstGesund while doing
        /// so.
        /// </summary>
        internal ObservableCollection<LehrerkrankheitstagViewModel> GetLehrerkrankheitstage()
        {
            Lehrerstammdatum lehrerstamm = new Lehrerstammdatum();
            lehrerkrankheitstage = new ObservableCollection<LehrerkrankheitstagViewModel>();
            // Reset before the loop, so an empty list leaves the record counted as healthy.
            IstGesund = true;

            foreach (Lehrerkrankheitstag item in lehrerstamm.GetLehrerkrankheitstageByLehrerstammdatum(Id).OrderBy(k => k.DatumBeginn))
            {
                LehrerkrankheitstagViewModel dkv = new LehrerkrankheitstagViewModel(item);
                dkv.LehrerkrankheitstagId = item.Id;
                dkv.Lehrerstammdatum = this;
                dkv.Schulnummer = item.Schulnummer;
                dkv.AbwArt = item.AbwArt;
                dkv.AbwTage = item.AbwTage;
                dkv.DatumBeginn = item.DatumBeginn;
                dkv.DatumEnde = item.DatumEnde;
                dkv.MassnahmenRelevanteKrankheitstage = item.MassnahmenRelevanteKrankheitstage;
                dkv.MassnahmenStatus = item.MassnahmenStatus;
                dkv.PlausiRelevanteKrankheitstage = item.PlausiRelevanteKrankheitstage;
                dkv.PlausiStatus = item.PlausiStatus;
                lehrerkrankheitstage.Add(dkv);

                // Once 42 or more health-relevant days have been counted up to today, the record
                // counts as not healthy only if a loaded period covers today. Below 42, any loaded
                // period at all clears IstGesund. It is set back to true before the loop, so each
                // reload decides it anew.
                if (GMrelevanteTageBisHeute >= 42)
                {
                    // Example: with 50 days counted up to today, a period from the 1st to the 10th
                    // clears IstGesund when today is the 5th, while a period that ended last month
                    // leaves it true.
                    if (item.DatumBeginn <= DateTime.Today && DateTime.Today <= item.DatumEnde)
                    {
                        IstGesund = false;
                    }
                }
                else
                {
                    IstGesund = false;
                }
            }
            return lehrerkrankheitstage;
        }

        #endregion //End of Lehrerkrankheitstag

        #region Wochenarbeitstag
        /// <summary>
        /// WochenarbeitstageListe
        /// </summary>
        public ObservableCollection<WochenarbeitstagViewModel> Wochenarbeitstage
        {
            // Like Lehrerkrankheitstage, each read reloads; the setter only stores and notifies,
            // without recomputing any status.
            get { return GetWochenarbeitstage(); }
            set { wochenarbeitstage = value; OnPropertyChanged("Wochenarbeitstage"); }
        }

        /// <summary>
        /// Rebuilds the weekly working-day list for this Id, ordered by start date. It copies the
        /// day flags Mo to Sa into view models linked to this record and derives no status.
        /// </summary>
        internal ObservableCollection<WochenarbeitstagViewModel> GetWochenarbeitstage()
        {
            Lehrerstammdatum lehrerstamm = new Lehrerstammdatum();
            wochenarbeitstage = new ObservableCollection<WochenarbeitstagViewModel>();

            foreach (Wochenarbeitstag item in lehrerstamm.GetWochenarbeitstageByLehrerstammdatum(Id).OrderBy(w => w.DatumBeginn))
            {
                WochenarbeitstagViewModel wav = new WochenarbeitstagViewModel(item);
                wav.WochenarbeitstagId = item.Id;
                wav.Lehrerstammdatum = this;
                wav.Schulnummer = item.Schulnummer;
                wav.DatumBeginn = item.DatumBeginn;
                wav.DatumEnde = item.DatumEnde;
                wav.Mo = item.Mo;
                wav.Di = item.Di;
                wav.Mi = item.Mi;
                wav.Do = item.Do;
                wav.Fr = item.Fr;
                wav.Sa = item.Sa;
                wav.PlausiStatus = item.PlausiStatus;
                wochenarbeitstage.Add(wav);
            }
            return wochenarbeitstage;
        }

        #endregion // Wochenarbeitstag

        #region BEMMeldungCommand
        /// <summary>
        /// BEMMeldungCommand
        /// </summary>
        public ActionCommand BEMMeldungCommand
        {
            get
            {
                // A new command instance is created on each read; can-execute reads IsValidBEM, so
                // the button is enabled only while the BEM flag is set.
                return new ActionCommand(b => BEMMeldung(),
                                         v => IsValidBEM);
            }
        }

        #endregion

        #region LFZMeldungCommand
        /// <summary>
        /// LFZMeldungCommand
        /// </summary>
        public ActionCommand LFZMeldungCommand
        {
            get
            {
                // Issues the LFZ report and is enabled by the EFZ flag.
                return new ActionCommand(b => LFZMeldung(),
                                         v => IsValidEFZ);
            }
        }

        #endregion

        #region GMMeldungCommand
        /// <summary>
        /// GMMeldungCommand
        /// </summary>
        public ActionCommand GMMeldungCommand
        {
            get
            {
                // Checks the backing field directly; GMMeldung clears that field without raising a
                // notification.
                return new ActionCommand(b => GMMeldung(),
                                         v => _isValidGM);
            }
        }

        #endregion

        #region EditDialogListCommand
        /// <summary>
        /// EditDialogListCommand
        /// </summary>
        public ActionCommand ShowEditCommand
        {
            get
            {
                return new ActionCommand(b => ShowEditDialog());
            }
        }

        #endregion

        #region UpdateCommand
        /// <summary>
        /// UpdateCommand
        /// </summary>
        public ActionCommand UpdateCommand
        {
            get
            {
                return new ActionCommand(b => Update());
            }
        }

        #endregion

        #region DeleteCommand
        /// <summary>
        /// DeleteCommand
        /// </summary>
        public ActionCommand DeleteCommand
        {
            get
            {
                // Executable only while Löschbar is true, i.e. while both entry counts are zero.
                return new ActionCommand(b => Delete(), v => Löschbar);
            }
        }

        #endregion

        #region CancelCommand
        /// <summary>
        /// UndoCommand
        /// </summary>
        public ActionCommand CancelCommand
        {
            get
            {
                return new ActionCommand(b => Undo());
            }
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LehrerstammdatumViewModel"/> class.
        /// </summary>
        public LehrerstammdatumViewModel(LehrerstammdatumMitStatus l):this()
		{
			// Copies the status row into the properties. Order matters, because the later
			// derivation steps read values set here.
			Id = l.Id;
			Schulnummer = l.Schulnummer;
			Lehrername = l.Lehrername;
			Kuerzel = l.Kuerzel;
            KuerzelAnzeige = "(" + l.Kuerzel + ")";
			Geburtsdatum = l.Geburtsdatum;
			Geschlecht_Id = l.Geschlecht_Id;
			RV_Id = l.RV_Id;
			Paktnr = l.Paktnr;
            // Sums the sick-day status, working-day status and record status. For example, 0 + 2 +
            // 0 = 2 gives GesamtPlausiFehler 1 and the title "Fehler/Hinweise".
            PlausiFehler = l.PLStatusLehrerkrankheitstag + l.PLStatusWochenarbeitstag + l.PlausiFehler;
			HatGesundMeldung = l.HatGesundMeldung;
			HatBEM = l.HatBEM;
			HatFortzahlung = l.HatFortzahlung;
			NettoUnterichtstage = l.NettoUnterichtstage;
			Stichtagsalter = l.Stichtagsalter;
			Personalnummer = l.Personalnummer;
            PLStatusKrankheitstage = l.PLStatusLehrerkrankheitstag;
            PLStatusWochenarbeitstage = l.PLStatusWochenarbeitstag;

            if (_plausiFehler > 0)
            {
                GesamtPlausiFehler = 1;
            }
            else
            {
                GesamtPlausiFehler = 0;
            }

            // Fehlerkatalog receives the summed value, not the individual statuses.
            Fehlertext = Fehlerkatalog.GetFehlermedung(_plausiFehler);
            Fehlertitel = (_plausiFehler > 0) ? "Fehler/Hinweise" : "";

            // Both counts are set here, so Löschbar ends up reflecting both regardless of which
            // setter runs last.
            AnzahlWochenarbeitstage = l.AnzahlWochenarbeitstage;
            AnzahlKrankheitstage = l.AnzahlKrankheitstage;
            BEMrelevanteTage = l.BEMrelevanteTage;
            EFZrelevanteTage = l.EFZrelevanteTage;
            GMrelevanteTage = l.GMrelevanteTage;
            GMrelevanteTageBisHeute = l.GMrelevanteTageBisHeute;
            Krank = l.Krank;
            AnzahlOM = l.AnzahlOM;
            // MeldeStatus first sets the three flags from the status code; the threshold checks
            // that follow overwrite all three.
            MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);

            // Example: 42 BEM days leave the flag false and 43 set it; the same strict threshold
            // applies to the EFZ days.
            if (BEMrelevanteTage > 42)
            {
                IsValidBEM = true;
            }
            else
            {
                IsValidBEM = false;
            }

            if (EFZrelevanteTage > 42)
            {
                IsValidEFZ = true;
            }
            else
            {
                IsValidEFZ = false;
            }

            // The recovery report needs more than 42 days up to today and Krank other than 1. Even
            // then, IsValidGM stays false if IstGesund is false at this point.
            if (GMrelevanteTageBisHeute > 42 && Krank != 1)
            {
                IsValidGM = true;
            }
            else
            {
                IsValidGM = false;
            }

            // Shallow copy taken after all fields are set. Undo restores the scalar properties
            // from it, while the collection references are shared with this instance.
            originalValue = (LehrerstammdatumViewModel)this.MemberwiseClone();

		}

        /// <summary>
        /// Fills the gender and legal-relationship catalog lists. The public constructor chains
        /// here first, so the lists exist before any property is copied.
        /// </summary>
        internal LehrerstammdatumViewModel()
        {
            geschlechter = new ObservableCollection<Geschlecht>(Stammdatenkataloge.GetGeschlechtList());
            rechtsverhältnisse = new ObservableCollection<RechtsVerhaeltnis>(Stammdatenkataloge.GetRechtsverhältnisList());
        }

        /// <summary>
        /// Snapshot for Undo; it stays null for instances made only with the parameterless
        /// constructor until an edit-mode Update runs.
        /// </summary>
        LehrerstammdatumViewModel originalValue;

        /// <summary>
        /// Switches to Edit mode, loads the overall error text for this Id and shows this view
        /// model in the modal dialog service.
        /// </summary>
        private void ShowEditDialog()
        {
            Modus = Modus.Edit;
            Lehrerstammdatum lehrerstammdatum = new LehrerstammdatumManager().GetLehrerstammdatum(Id);

            DetailFehlertext = Validate.GetGesamtfehler(Id);

            // The dialog binds to this same instance, so edits change this object directly and
            // CancelCommand relies on originalValue to revert them.
            var svc = ServiceProvider.Instance.Get<IModalDialog>();
            svc.BindViewModel(this);
            svc.ShowDialog();
        }

        /// <summary>
        /// Creates a BEM report, refreshes the start view's current list, zeroes the BEM day count
        /// and recomputes MeldeStatus. The flag is cleared last, because the recomputed code can
        /// still enable BEM.
        /// </summary>
        private void BEMMeldung()
        {
            BEMundEFZmelden.MeldungErstellen(Id, Schulnummer, Meldungstyp.BEM);
            StartViewModel.Instance().AktuellesCommand.Execute(null);
            BEMrelevanteTage = 0;
            MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);
            IsValidBEM = false;
        }

        /// <summary>
        /// Runs the same sequence for the continued-pay report, using Meldungstyp.LFZ and the EFZ
        /// count and flag.
        /// </summary>
        private void LFZMeldung()
        {
            BEMundEFZmelden.MeldungErstellen(Id, Schulnummer, Meldungstyp.LFZ);
            StartViewModel.Instance().AktuellesCommand.Execute(null);
            EFZrelevanteTage = 0;
            MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);
            IsValidEFZ = false;
        }

        /// <summary>
        /// Runs the same sequence for the recovery report. The last step writes _isValidGM
        /// directly, so no notification is raised and VisibleGM keeps what the recomputed status
        /// gave it.
        /// </summary>
        private void GMMeldung()
        {
            BEMundEFZmelden.MeldungErstellen(Id, Schulnummer, Meldungstyp.Gesundmeldung);
            StartViewModel.Instance().AktuellesCommand.Execute(null);
            GMrelevanteTage = 0;
            MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);
            _isValidGM = false;
        }

        /// <summary>
        /// Persists the record according to Modus; in any other mode nothing happens.
        /// </summary>
        private void Update()
        {
            int id = 0;
            LehrerstammdatumManager manager = new LehrerstammdatumManager();

            if (Modus == Modus.Create)
            {
                // A null staff number is replaced by an empty string before insertion.
                if (Personalnummer == null) Personalnummer = "";

                // The new record takes the global school number, and the returned id becomes this
                // record's Id before the plausibility check runs.
                id = manager.AddLehrerstammdatum(GlobaleEinstellungen.SchulNummer, Lehrername, Kuerzel, Geburtsdatum,
                                                            Geschlecht_Id, RV_Id, Paktnr, PlausiFehler, HatGesundMeldung, HatBEM,
                                                            HatFortzahlung, NettoUnterichtstage, Stichtagsalter, Personalnummer);
                Schulnummer = GlobaleEinstellungen.SchulNummer;
                Id = id;
                // No child entries exist yet, so the check runs without details.
                Fehlerprüfung(false, true, 0);

                // Reloads the list view model, resets its item count and selects the new record.
                Container.LehrerstammdatumList = Container.GetLehrerstammdaten();
                Container.MaxIndex = Container.LehrerstammdatumList.Count();
                LehrerstammdatumListViewModel.Instance().Search(id);
            }
            else if (Modus == Modus.Edit)
            {
                    // Each argument is an assignment expression: it writes the property to its own
                    // current value, raising its notification, and passes that value positionally.
                    // The order must therefore match the Lehrerstammdatum constructor's
                    // parameters.
                    Lehrerstammdatum lehrerstammdatum = new Lehrerstammdatum(
                        Id = Id,
                        Schulnummer = Schulnummer,
                        Lehrername = Lehrername,
                        Kuerzel = Kuerzel,
                        Geburtsdatum = Geburtsdatum,
                        Geschlecht_Id = Geschlecht_Id,
                        RV_Id = RV_Id,
                        Paktnr = Paktnr,
                        PlausiFehler = PlausiFehler,
                        HatGesundMeldung = HatGesundMeldung,
                        HatBEM = HatBEM,
                        HatFortzahlung = HatFortzahlung,
                        NettoUnterichtstage = NettoUnterichtstage,
                        Stichtagsalter = Stichtagsalter,
                        Personalnummer = Personalnummer
                    );
                    manager.UpdateLehrerstammdatum(lehrerstammdatum);
                    id = Id;
                    // Runs the detailed check on the loaded child lists, then re-reads only the
                    // EFZ day count from storage before recomputing MeldeStatus.
                    Fehlerprüfung(true, true, 0);
                    LehrerstammdatumMitStatus lehrerstamm = new LehrerstammdatumMitStatus();
                    lehrerstamm = manager.GetLehrerstammdatumMitStatusById(id);
                    EFZrelevanteTage = lehrerstamm.EFZrelevanteTage;
                    MeldeStatus = Validate.GetMeldungStatus(BEMrelevanteTage, EFZrelevanteTage, GMrelevanteTage, GlobaleEinstellungen.BEMabTage);
                    // A new snapshot makes the saved state the point Undo returns to.
                    originalValue = (LehrerstammdatumViewModel)this.MemberwiseClone();
            }
        }

        /// <summary>
        /// Asks for confirmation through the list view model; on yes, deletes this Id and reloads
        /// the list and its count. The command offers this only while Löschbar is true.
        /// </summary>
        private void Delete()
        {
            if (LehrerstammdatumListViewModel.Instance().Löschabfrage("Wollen Sie den Lehrerstammdatensatz wirklich löschen?"))
            {
                LehrerstammdatumManager manager = new LehrerstammdatumManager();
                manager.DeleteLehrerstammdatum(Id);
                Container.LehrerstammdatumList = Container.GetLehrerstammdaten();
                Container.MaxIndex = Container.LehrerstammdatumList.Count();
            }
        }

        /// <summary>
        /// Acts only in Edit mode, restoring the editable fields and plausibility values from the
        /// snapshot; day counts, MeldeStatus and report flags are left as they are. Restoring
        /// Kuerzel and the two ids also refreshes KuerzelAnzeige, Geschlecht and Rechtsverhältnis
        /// through their setters.
        /// </summary>
        private void Undo()
        {
            if (Modus == Modus.Edit)
            {
                Schulnummer = originalValue.Schulnummer;
                Lehrername = originalValue.Lehrername;
                Kuerzel = originalValue.Kuerzel;
                Geburtsdatum = originalValue.Geburtsdatum;
                Geschlecht_Id = originalValue.Geschlecht_Id;
                RV_Id = originalValue.RV_Id;
                Paktnr = originalValue.Paktnr;
                PlausiFehler = originalValue.PlausiFehler;
                GesamtPlausiFehler = originalValue.GesamtPlausiFehler;
                HatGesundMeldung = originalValue.HatGesundMeldung;
                HatBEM = originalValue.HatBEM;
                HatFortzahlung = originalValue.HatFortzahlung;
                NettoUnterichtstage = originalValue.NettoUnterichtstage;
                Stichtagsalter = originalValue.Stichtagsalter;
                Personalnummer = originalValue.Personalnummer;
                PLStatusKrankheitstage = originalValue.PLStatusKrankheitstage;
                PLStatusWochenarbeitstage = originalValue.PLStatusWochenarbeitstage;
            }

        }

        /// <summary>
        /// Per-property validation for binding: returns the message for the named property, or null
        /// when the value is valid or the property is not checked.
        /// </summary>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                if (columnName == "Lehrername")
                {
                    if (String.IsNullOrWhiteSpace(Lehrername))
                    {
                        return "Der Name muss angegeben werden.";
                    }
                }
                else if (columnName == "Kuerzel")
                {
                    // An empty or whitespace code fails first. Otherwise the catalog lookup with
                    // this Id must return "-" for the code to count as free; any other result is
                    // shown as the name in the message.
                    if (String.IsNullOrWhiteSpace(Kuerzel))
                    {
                        return "Das Lehrerkürzel muss angegeben werden.";
                    }
                    else if (Bewegungsdatenkataloge.GetNameVonKuerzel(Kuerzel, Id) != "-")
                    {
                        return "Das Kürzel wird bereits bei Namen " + Bewegungsdatenkataloge.GetNameVonKuerzel(Kuerzel, Id) + " verwendet.";
                    }
                }
                else if (columnName == "Geschlecht_Id")
                {
                    // 0 means no selection, here and for RV_Id.
                    if(Geschlecht_Id == 0)
                    {
                        return "Das Geschlecht muss angegeben werden.";
                    }
                }
                else if (columnName == "RV_Id")
                {
                    if (RV_Id == 0)
                    {
                        return "Das Rechtsverhältnis muss angegeben werden.";
                    }
                }
                else if (columnName == "Geburtsdatum")
                {
                    // Years before 1900 are rejected, which includes an unset DateTime, whose year
                    // is 1.
                    if (Geburtsdatum.Year < 1900) return "Ungültiges Geburtsdatum";
                    DateTime mindate = DateTime.Today;

                    // Example: the cutoff is today minus 80 years; a date one day before it fails,
                    // while the cutoff itself passes.
                    if (Geburtsdatum < mindate.AddYears(-80))
                        return "Das Alter der Lehrkraft ist über 80 Jahre";
                }
                return null;
            }
        }

        /// <summary>
        /// Runs the plausibility check and copies its results back. With details, the loaded child
        /// view models are converted to business objects and passed with bezugBerechnungen. The
        /// results are then read from Validate's static members, and the wait cursor is reset in
        /// finally even if the check throws.
        /// </summary>
        internal void Fehlerprüfung(bool details, bool berechnungen, int bezugBerechnungen)
        { 

                Mouse.OverrideCursor = Cursors.Wait;
                try
                {
                    Lehrerstammdatum lehrerstamm = new Lehrerstammdatum(
                        Id = Id,
                        Schulnummer = Schulnummer,
                        Lehrername = Lehrername,
                        Kuerzel = Kuerzel,
                        Geburtsdatum = Geburtsdatum,
                        Geschlecht_Id = Geschlecht_Id,
                        RV_Id = RV_Id,
                        Paktnr = Paktnr,
                        PlausiFehler = PlausiFehler,
                        HatGesundMeldung = HatGesundMeldung,
                        HatBEM = HatBEM,
                        HatFortzahlung = HatFortzahlung,
                        NettoUnterichtstage = NettoUnterichtstage,
                        Stichtagsalter = Stichtagsalter,
                        Personalnummer = Personalnummer
                    );

                    if (details)
                    {
                        List<Lehrerkrankheitstag> leistList = new List<Lehrerkrankheitstag>();
                        // Iterates the collections from the last load; both must have been loaded
                        // before a detailed check, because foreach over a null collection throws.
                        foreach (LehrerkrankheitstagViewModel l in lehrerkrankheitstage)
                        {
                            Lehrerkrankheitstag leist = new Lehrerkrankheitstag(
                                l.LehrerkrankheitstagId,
                                l.Schulnummer,
                                l.LehrerId,
                                l.AbwTage,
                                l.DatumBeginn,
                                l.DatumEnde,
                                l.AbwArt,
                                l.PlausiRelevanteKrankheitstage,
                                l.MassnahmenRelevanteKrankheitstage,
                                l.MassnahmenStatus,
                                l.PlausiStatus,
                                l.LfdNr
                            );

                            leistList.Add(leist);
                        }

                        List<Wochenarbeitstag> warbList = new List<Wochenarbeitstag>();
                        foreach (WochenarbeitstagViewModel w in wochenarbeitstage)
                        {
                            Wochenarbeitstag warb = new Wochenarbeitstag(
                                w.WochenarbeitstagId,
                                w.Schulnummer,
                                w.LehrerId,
                                w.DatumBeginn,
                                w.DatumEnde,
                                w.Mo,
                                w.Di,
                                w.Mi,
                                w.Do,
                                w.Fr,
                                w.Sa,
                                w.PlausiStatus
                            );
                            
                            warbList.Add(warb);
                        }

                        BusVal.Lehrerprüfung(lehrerstamm, leistList, warbList, bezugBerechnungen);
                    }
                    else
                    {
                        // Without details, null lists and a fixed 1 are passed, whatever
                        // bezugBerechnungen holds.
                        BusVal.Lehrerprüfung(lehrerstamm, null, null, 1);
                    }

                    DetailFehlertext = Validate.GetGesamtfehlertext(Id);
                    // PlausiFehler takes the overall status left on Validate by the check just
                    // run, replacing the summed value from the constructor.
                    PlausiFehler = Validate.FehlerStatusGesamt;

                    if (PlausiFehler > 0)
                    {
                        GesamtPlausiFehler = 1;
                    }
                    else
                    {
                        GesamtPlausiFehler = 0;
                    }

                    Fehlertext = Fehlerkatalog.GetFehlermedung(Validate.FehlerStatusGesamt);
                    // Raising both notifications lets bound views reload the lists, which also
                    // recomputes IstGesund.
                    RefreshLehrerkrankheitstage();
                    RefreshWochenarbeitstage();
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
            }

        /// <summary>
        /// No object-level error is reported; validation happens per property only.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
