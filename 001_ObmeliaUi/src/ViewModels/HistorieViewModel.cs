/*
 * Presents a filtered list of QueryHistorie entries loaded through a QueryManager. Setting
 * SuchString or FilterAktion reruns GetHistorie, which refills the same ObservableCollection in
 * place. It keeps entries whose NeuerWert contains the search text and whose Aktion matches the
 * filter, then selects the first entry and updates MaxIndex. The constructor loads the list, fills
 * AktionList from the catalogue, then sets FilterAktion to -1, which loads the list a second time
 * without an action filter.
 */
using Obmelia.Business;
using Obmelia.Ui.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Obmelia.Ui.ViewModels
{
    class HistorieViewModel : Common.ViewModel
    {
        private int _maxIndex;
        private int _selectedIndex;
        private int _filterAktion;
        private string _suchString;
        private System.Collections.Generic.List<KomboWerte> _aktionList;
        private ObservableCollection<QueryHistorie> historieList;

        public System.Collections.Generic.List<KomboWerte> AktionList
        {
            get
            {
                return _aktionList;
            }
            set
            {
                _aktionList = value;
            }
        }
        /// <summary>
        /// Menge der Daten, die im Container angezwigt werden
        /// </summary>
        public ObservableCollection<QueryHistorie> HistorieList
        {
            get
            {
                return historieList;
            }
            set
            {
                historieList = value;
                OnPropertyChanged("HistorieList");
            }
        }
        /// <summary>
        /// The setter raises no notification for SuchString itself; it only reloads the filtered
        /// list.
        /// </summary>
        public string SuchString
        {
            get
            {
                return _suchString;
            }
            set
            {
                _suchString = value;
                HistorieList = GetHistorie();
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
        /// Getter für die Anzahl der Datensätze im aktuellen Container
        /// </summary>
        public int MaxIndex
        {
            // The getter counts the live list, so it stays correct even when the list changes
            // without the setter being called; the setter only raises the change notification.
            get
            {
                return this.HistorieList.Count();
            }
            set
            {
                _maxIndex = value;
                OnPropertyChanged("MaxIndex");
            }
        }
        public int FilterAktion
        {
            get
            {
                return _filterAktion;
            }
            set
            {
                _filterAktion = value;
                HistorieList = GetHistorie();
                OnPropertyChanged("FilterAktion");
            }
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        public HistorieViewModel()
            : base()
        {
            HistorieList = GetHistorie();
            AktionList = Obmelia.Business.Stammdatenkataloge.GetAktionList();
            // Any value below 1 disables the action filter in GetHistorie, so -1 shows every
            // action.
            FilterAktion = -1;

        }

        /// <summary>
        /// Reuses the existing collection instance, so views bound to it see Clear and Add events
        /// rather than a new object.
        /// </summary>
        private ObservableCollection<QueryHistorie> GetHistorie()
        {
            if (historieList == null)
            {
                historieList = new ObservableCollection<QueryHistorie>();
            }

            historieList.Clear();
            QueryManager manager = new QueryManager();
            foreach (var historie in manager.QueryHistorieList)
            {
                // An empty or whitespace search matches everything, and a filter below 1 passes
                // every action. Example: SuchString empty and FilterAktion 3 keeps only entries
                // with Aktion 3.
                if ((string.IsNullOrWhiteSpace(_suchString) || TextSearch.IstEnthalten(historie.NeuerWert, _suchString))
                    && (_filterAktion < 1 || _filterAktion == historie.Aktion))
                {
                    historieList.Add(historie);
                }
            }

            // With no matching entries SelectedIndex keeps its previous value.
            if (historieList.Count > 0)
            {
                SelectedIndex = 0;
            }

            MaxIndex = historieList.Count();
            // Returns the same instance it filled, so assigning it to HistorieList stores the same
            // reference and only raises the notification.
            return historieList;
        }
    }
}
