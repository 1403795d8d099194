using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// The measures overview: every measure with its teacher, filtered by kind and by done/open
    /// state. Its rows (MaßnahmenübersichtViewModel) reach it through Instance().
    /// </summary>
    public class MaßnahmenübersichtListViewModel : ViewModel
    {
        /// <summary>
        /// The most recently constructed instance; Instance() builds one when there is none yet.
        /// </summary>
        private static MaßnahmenübersichtListViewModel instance;

        #region private Variablen für Bindung
        private int _maxIndex;
        private int _selectedIndex;
        private int _filterMaßnahmenart = -1;
        private int _filterErledigt = -1;
        private List<Maßnahmenart> _maßnahmenartList;
        private List<KomboWerte> _erledigtList;
        private ObservableCollection<MaßnahmenübersichtViewModel> _maßnahmenübersichtList;
        #endregion

        #region Propertys für Bindung
        /// <summary>
        /// Dialogs-Property
        /// </summary>
        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        /// <summary>
        /// Menge der Maßnahmen, die in der Übersicht angezeigt werden
        /// </summary>
        public ObservableCollection<MaßnahmenübersichtViewModel> MaßnahmenübersichtList
        {
            get { return _maßnahmenübersichtList; }
            set
            {
                _maßnahmenübersichtList = value;
                OnPropertyChanged("MaßnahmenübersichtList");
                OnPropertyChanged("MaxIndex");
            }
        }

        /// <summary>
        /// Maßnahmenarten für den Filter, mit dem Eintrag -1 "Alle"
        /// </summary>
        public List<Maßnahmenart> MaßnahmenartList
        {
            get { return _maßnahmenartList; }
            set { _maßnahmenartList = value; }
        }

        /// <summary>
        /// Auswahl erledigt/nicht erledigt für den Filter: -1 Alle, 1 Erledigt, 2 Nicht Erledigt
        /// </summary>
        public List<KomboWerte> ErledigtList
        {
            get { return _erledigtList; }
            set { _erledigtList = value; }
        }

        public int FilterMaßnahmenart
        {
            get { return _filterMaßnahmenart; }
            set
            {
                _filterMaßnahmenart = value;
                MaßnahmenübersichtList = GetMaßnahmenübersicht();
                OnPropertyChanged("FilterMaßnahmenart");
            }
        }

        public int FilterErledigt
        {
            get { return _filterErledigt; }
            set
            {
                _filterErledigt = value;
                MaßnahmenübersichtList = GetMaßnahmenübersicht();
                OnPropertyChanged("FilterErledigt");
            }
        }

        /// <summary>
        /// Public getter/setter für den selektierten Index
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Getter für die Anzahl der Datensätze im aktuellen Container; the value passed to the
        /// setter only raises the change notification.
        /// </summary>
        public int MaxIndex
        {
            get { return MaßnahmenübersichtList == null ? 0 : MaßnahmenübersichtList.Count; }
            set
            {
                _maxIndex = value;
                OnPropertyChanged("MaxIndex");
            }
        }
        #endregion

        /// <summary>
        /// Konstruktor; Dummy is the parameter the service locator passes.
        /// </summary>
        public MaßnahmenübersichtListViewModel(int Dummy)
        {
            instance = this;
            MaßnahmenartList = Stammdatenkataloge.GetMaßnahmenartList();
            ErledigtList = Stammdatenkataloge.GetErledigtList();
            MaßnahmenübersichtList = GetMaßnahmenübersicht();
        }

        /// <summary>
        /// Öffentliche Methode, um auf das MaßnahmenübersichtListViewModel Objekt zugreifen zu können
        /// </summary>
        public static MaßnahmenübersichtListViewModel Instance()
        {
            if (instance == null)
            {
                instance = new MaßnahmenübersichtListViewModel(0);
            }
            return instance;
        }

        #region Data Methods
        /// <summary>
        /// Loads the measures with their teacher data and keeps those of the chosen kind (-1 all)
        /// and state (1 done, 2 open, -1 all).
        /// </summary>
        public ObservableCollection<MaßnahmenübersichtViewModel> GetMaßnahmenübersicht()
        {
            var liste = new ObservableCollection<MaßnahmenübersichtViewModel>();
            MaßnahmenübersichtManager manager = new MaßnahmenübersichtManager();
            foreach (MaßnahmenübersichtMitLehrerdaten m in manager.MaßnahmenübersichtMitLehrerdatenList
                .Where(m => _filterMaßnahmenart < 0 || m.MaßnahmenArt == _filterMaßnahmenart)
                .Where(m => _filterErledigt < 0 || m.Erledigt == (_filterErledigt == 1)))
            {
                liste.Add(new MaßnahmenübersichtViewModel(m));
            }
            SelectedIndex = 0;
            return liste;
        }

        /// <summary>
        /// Asks before a delete when the setting Löschabfrage is on; without it the delete goes
        /// ahead. The window's dialog host shows the question before Show returns.
        /// </summary>
        public bool Löschabfrage(string frage)
        {
            if (!GlobaleEinstellungen.Löschabfrage)
            {
                return true;
            }
            MessageBoxViewModel m = new MessageBoxViewModel(frage, "Löschabfrage");
            m.Buttons = MessageBoxButton.YesNo;
            m.Image = MessageBoxImage.Question;
            return m.Show(this.Dialogs) == MessageBoxResult.Yes;
        }
        #endregion
    }
}
