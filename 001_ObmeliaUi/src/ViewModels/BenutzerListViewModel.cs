using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Viewmodel für die Benutzerverwaltung: die Liste der Benutzer und der Dialog zum Hinzufügen
    /// </summary>
    public class BenutzerListViewModel : ViewModel
    {
        #region Singleton

        /// <summary>
        /// Die zuletzt erzeugte Instanz; die Benutzer-Viewmodels melden Speichern, Löschen und
        /// Abbrechen an diese Instanz.
        /// </summary>
        private static BenutzerListViewModel instance;

        #endregion

        private ObservableCollection<BenutzerViewModel> _benutzerList;
        private int _selectedIndex;
        private int _maxIndex;
        private IBenutzerDialog addDialog;
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        /// <summary>
        /// Dialogs-Property
        /// </summary>
        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }

        #region Konstruktoren

        /// <summary>
        /// Konstruktor, den der ServiceLocator mit Dummy = 0 aufruft; die neue Instanz wird die
        /// gemeinsame Instanz.
        /// </summary>
        public BenutzerListViewModel(int Dummy)
        {
            BenutzerList = GetBenutzers();
            MaxIndex = BenutzerList.Count();
            instance = this;
        }

        /// <summary>
        /// Öffentliche Methode, um auf das BenutzerListViewModel Objekt zugreifen zu können
        /// </summary>
        public static BenutzerListViewModel Instance()
        {
            if (instance == null)
            {
                instance = new BenutzerListViewModel(0);
            }
            return instance;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Menge der Benutzer, die in der Liste angezeigt werden
        /// </summary>
        public ObservableCollection<BenutzerViewModel> BenutzerList
        {
            get
            {
                return _benutzerList;
            }
            set
            {
                _benutzerList = value;
                OnPropertyChanged("BenutzerList");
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
        /// Anzahl der Benutzer in der Liste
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

        #endregion

        #region Methoden

        /// <summary>
        /// Lädt alle Benutzer aus der Datenbank, jeden als eigenes BenutzerViewModel.
        /// </summary>
        public ObservableCollection<BenutzerViewModel> GetBenutzers()
        {
            BenutzerManager manager = new BenutzerManager();
            ObservableCollection<BenutzerViewModel> benutzers = new ObservableCollection<BenutzerViewModel>();
            foreach (Benutzer benutzer in manager.BenutzerList)
            {
                benutzers.Add(new BenutzerViewModel(benutzer));
            }
            return benutzers;
        }

        /// <summary>
        /// Fragt vor dem Löschen nach, wenn die Löschabfrage eingestellt ist; ohne sie wird ohne
        /// Rückfrage gelöscht. Der Dialog-Host der Liste zeigt die Frage an, bevor Show zurückkehrt.
        /// </summary>
        /// <param name="frage">Text der Rückfrage</param>
        /// <returns>true, wenn gelöscht werden soll</returns>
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

        /// <summary>
        /// Zeigt den Dialog für einen neuen Benutzer. Der Modus wird vor dem Binden gesetzt, weil
        /// die Sichtbarkeit der Kennwortfelder davon abhängt.
        /// </summary>
        private void ShowAddDialog()
        {
            BenutzerViewModel benutzer = new BenutzerViewModel();
            benutzer.Modus = Modus.Add;
            addDialog = ServiceProvider.Instance.Get<IBenutzerDialog>();
            addDialog.BindViewModel(benutzer);
            addDialog.ShowDialog();
        }

        /// <summary>
        /// Schließt den Dialog für einen neuen Benutzer
        /// </summary>
        public void CloseAddDialog()
        {
            if (addDialog != null)
            {
                addDialog.Close();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command, welches den Dialog für einen neuen Benutzer anzeigt
        /// </summary>
        public ActionCommand ShowAddCommand
        {
            get
            {
                return new ActionCommand(p =>
                     this.ShowAddDialog());
            }
        }

        #endregion
    }
}
