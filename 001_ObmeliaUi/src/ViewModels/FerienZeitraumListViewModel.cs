using Obmelia.Ui.Common;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Viewmodel für die Liste der Ferienzeiträume
    /// </summary>
    public class FerienZeitraumListViewModel : ViewModel
    {
        #region Singleton

        /// <summary>
        /// Die zuletzt erzeugte Instanz; die FerienZeitraum-Viewmodels melden Speichern, Löschen
        /// und Abbrechen an diese Instanz.
        /// </summary>
        private static FerienZeitraumListViewModel instance;

        #endregion

        private ObservableCollection<FerienZeitraumViewModel> _ferienZeitraumList;
        private int _selectedIndex;
        private int _maxIndex;
        private bool _isDirty;
        private DateTime _minDatum;
        private DateTime _maxDatum;
        private IFerienZeitraumDialog addDialog;

        #region Konstruktoren

        /// <summary>
        /// Konstruktor, den der ServiceLocator mit Dummy = 0 aufruft; die neue Instanz wird die
        /// gemeinsame Instanz.
        /// </summary>
        public FerienZeitraumListViewModel(int Dummy)
        {
            FerienZeitraumList = GetFerienZeiträume();
            MaxIndex = FerienZeitraumList.Count;
            ÄnderungszeitraumZurücksetzen();
            instance = this;
        }

        /// <summary>
        /// Öffentliche Methode, um auf das FerienZeitraumListViewModel Objekt zugreifen zu können
        /// </summary>
        public static FerienZeitraumListViewModel Instance()
        {
            if (instance == null)
            {
                instance = new FerienZeitraumListViewModel(0);
            }
            return instance;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Menge der Ferienzeiträume, die in der Liste angezeigt werden
        /// </summary>
        public ObservableCollection<FerienZeitraumViewModel> FerienZeitraumList
        {
            get
            {
                return _ferienZeitraumList;
            }
            set
            {
                _ferienZeitraumList = value;
                OnPropertyChanged("FerienZeitraumList");
            }
        }

        /// <summary>
        /// Public getter/setter für den selektierten Index
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Anzahl der Ferienzeiträume in der Liste
        /// </summary>
        public int MaxIndex
        {
            get
            {
                return _maxIndex;
            }
            set
            {
                _maxIndex = value;
                OnPropertyChanged("MaxIndex");
            }
        }

        /// <summary>
        /// Gesetzt, sobald ein Ferienzeitraum hinzugefügt, geändert oder gelöscht wurde
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
            }
        }

        /// <summary>
        /// Frühester Beginn der geänderten Ferienzeiträume
        /// </summary>
        public DateTime MinDatum
        {
            get
            {
                return _minDatum;
            }
            set
            {
                _minDatum = value;
            }
        }

        /// <summary>
        /// Spätestes Ende der geänderten Ferienzeiträume
        /// </summary>
        public DateTime MaxDatum
        {
            get
            {
                return _maxDatum;
            }
            set
            {
                _maxDatum = value;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Lädt alle Ferienzeiträume aus der Datenbank, jeden als eigenes FerienZeitraumViewModel.
        /// </summary>
        public ObservableCollection<FerienZeitraumViewModel> GetFerienZeiträume()
        {
            Business.FerienZeitraumManager manager = new Business.FerienZeitraumManager();
            ObservableCollection<FerienZeitraumViewModel> ferienZeiträume = new ObservableCollection<FerienZeitraumViewModel>();
            foreach (Business.FerienZeitraum ferienZeitraum in manager.FerienZeitraumList.OrderBy(f => f.Beginn))
            {
                ferienZeiträume.Add(new FerienZeitraumViewModel(ferienZeitraum));
            }
            return ferienZeiträume;
        }

        /// <summary>
        /// Zeigt den Dialog für einen neuen Ferienzeitraum der eigenen Schule.
        /// </summary>
        private void ShowAddDialog()
        {
            FerienZeitraumViewModel ferienZeitraum = new FerienZeitraumViewModel();
            ferienZeitraum.Modus = Modus.New;
            ferienZeitraum.Schulnummer = GlobaleEinstellungen.SchulNummer;
            ferienZeitraum.Beginn = DateTime.Today;
            ferienZeitraum.Ende = DateTime.Today;
            addDialog = ServiceProvider.Instance.Get<IFerienZeitraumDialog>();
            addDialog.BindViewModel(ferienZeitraum);
            addDialog.ShowDialog();
        }

        /// <summary>
        /// Schließt den Dialog für einen neuen Ferienzeitraum
        /// </summary>
        public void CloseAddDialog()
        {
            if (addDialog != null)
            {
                addDialog.Close();
            }
        }

        /// <summary>
        /// Wurden Ferienzeiträume geändert, werden beim Schließen der Liste die Krankheitstage aller
        /// Krankmeldungen neu berechnet. Vorher wird der Basiskalender neu erstellt; die
        /// Lehrerkalender entstehen danach neu, damit die geänderten Ferien zählen.
        /// </summary>
        public void KrankheitstageNeuBerechnen()
        {
            if (!IsDirty)
            {
                return;
            }

            Business.Kalender.Krankheitstage.BasisKalenderErstellen();
            Business.Kalender.Krankheitstage.UpdateKrankheitstage();

            IsDirty = false;
            ÄnderungszeitraumZurücksetzen();
        }

        /// <summary>
        /// Leerer Änderungszeitraum: das erste geänderte Datum legt Beginn und Ende fest.
        /// </summary>
        private void ÄnderungszeitraumZurücksetzen()
        {
            MinDatum = DateTime.MaxValue;
            MaxDatum = DateTime.MinValue;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command, welches den Dialog für einen neuen Ferienzeitraum anzeigt
        /// </summary>
        public ActionCommand ShowAddCommand
        {
            get
            {
                return new ActionCommand((b) =>
                {
                    ShowAddDialog();
                });
            }
        }

        #endregion
    }
}
