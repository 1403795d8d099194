/*
 * Lets the user pick a study seminar for one teacher. On creation it loads every school whose
 * SCK005 equals "50", sorted by Ort, into StudienSeminareList. VorauswahlCommand reads the stored
 * number for LehrerId through Direkt.GetZfsl and moves SelectedIndex to that seminar, and
 * SelectCommand writes the selected seminar's Schulnummer back through Direkt.SetZfsl. LehrerId
 * has to be set before either command runs. The list is loaded only when Instance() first creates
 * the shared object.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Obmelia.Business;
using Obmelia.Business.Common;
using Obmelia.Ui.Common;

namespace Obmelia.Ui.ViewModels
{
    public class ZfslViewModel : ViewModel
    {
        #region Singleton

        private static ZfslViewModel _instance;

        #endregion

        public int Zfsl { get; set; }

        private ObservableCollection<Schule> _studienSeminareList { get; set; }
        public ObservableCollection<Schule> StudienSeminareList
        {
            get { return _studienSeminareList; }
            set
            {
                _studienSeminareList = value;
                OnPropertyChanged("StudienSeminareList");
            }
        }

        private int _selectedIndex;
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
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

        #region ViewModel Properties

        private Schule _selectedStudienSeminar;
        public Schule SelectedStudienSeminar
        {
            get { return _selectedStudienSeminar; }
            set
            {
                _selectedStudienSeminar = value; 
                OnPropertyChanged("SelectedStudienSeminar");
            }
        }

        #endregion

        #region Constructors

        private ZfslViewModel()
        {
            GetSeminarList();
        }

        private void GetSeminarList()
        {
            SchuleManager manager = new SchuleManager();

            // CompareTo returning 0 keeps only values equal to "50" under the current culture's
            // string comparison; the kept schools are then sorted by Ort.
            StudienSeminareList = new ObservableCollection<Schule>(manager.SchulenList.Where(s => s.SCK005.CompareTo("50") == 0).OrderBy(s => s.Ort));
        }

        public static ZfslViewModel Instance()
        {
            if (_instance == null)
            {
                _instance = new ZfslViewModel();
            }
            return _instance;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of this property builds a new ActionCommand around SelectSeminar.
        /// </summary>
        public ActionCommand SelectCommand
        {
            get
            {
                return new ActionCommand(b => SelectSeminar(), null);
            }
        }

        /// <summary>
        /// With no seminar selected, nothing is chosen or saved.
        /// </summary>
        private void SelectSeminar()
        {
            if (_selectedStudienSeminar == null)
            {
                return;
            }
            Zfsl = _selectedStudienSeminar.Schulnummer;
            Direkt.SetZfsl(LehrerId, Zfsl);
        }

        private void Search(int schulnummer)
        {
            // First throws InvalidOperationException when no seminar in the filtered list has this
            // number. Only SelectedIndex is set here.
            Schule sch = StudienSeminareList.Where(z => z.Schulnummer == schulnummer).First();
            SelectedIndex = StudienSeminareList.IndexOf(sch);
        }

        /// <summary>
        /// Like SelectCommand, a new ActionCommand is built on every read, here around Vorauswahl.
        /// </summary>
        public ActionCommand VorauswahlCommand
        {
            get
            {
                return new ActionCommand(b => Vorauswahl(), null);
            }
        }

        /// <summary>
        /// A stored value of 0 or less leaves the current selection unchanged. Zfsl takes this
        /// teacher's stored value, so a dialog closed without a choice returns it.
        /// </summary>
        private void Vorauswahl()
        {
            int schulnr = Direkt.GetZfsl(LehrerId);
            Zfsl = schulnr;
            if (schulnr > 0)
            {
                Search(schulnr);
            }
        }
        #endregion
    }
}
