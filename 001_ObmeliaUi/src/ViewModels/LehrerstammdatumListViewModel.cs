using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Obmelia.Business;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.Validations;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Liste der Lehrkräfte für die Eingabe. Es gibt nur eine Instanz: der öffentliche Konstruktor,
    /// den auch der Locator aufruft, trägt sich als Instanz ein, und Instance() legt sie nur an,
    /// wenn noch keine besteht.
    /// </summary>
    public class LehrerstammdatumListViewModel : ViewModel
    {
        #region Singleton

        private static LehrerstammdatumListViewModel _instance;

        public static LehrerstammdatumListViewModel Instance()
        {
            if (_instance == null)
            {
                _instance = new LehrerstammdatumListViewModel(0);
            }
            return _instance;
        }

        #endregion

        #region Felder

        private ObservableCollection<LehrerstammdatumViewModel> _lehrerstammdatumList;
        private LehrerstammdatumViewModel _selectedLehrerstammdatum;
        private int _selectedIndex = -1;
        private int _maxIndex;
        private string _suchString = "";
        private ObservableCollection<IDialogViewModel> _Dialogs = new ObservableCollection<IDialogViewModel>();

        #endregion

        #region Konstruktor

        public LehrerstammdatumListViewModel(int Dummy)
        {
            _instance = this;
            LehrerstammdatumList = GetLehrerstammdaten();
            MaxIndex = LehrerstammdatumList.Count();
            SelectedIndex = MaxIndex > 0 ? 0 : -1;
        }

        #endregion

        #region Properties

        public ObservableCollection<IDialogViewModel> Dialogs
        {
            get { return _Dialogs; }
        }

        public ObservableCollection<LehrerstammdatumViewModel> LehrerstammdatumList
        {
            get { return _lehrerstammdatumList; }
            set
            {
                _lehrerstammdatumList = value;
                OnPropertyChanged("LehrerstammdatumList");
            }
        }

        /// <summary>
        /// Die ausgewählte Lehrkraft; sie ist der DataContext der Stammdaten, Krankheitstage und
        /// Wochenarbeitstage.
        /// </summary>
        public LehrerstammdatumViewModel SelectedLehrerstammdatum
        {
            get { return _selectedLehrerstammdatum; }
            set
            {
                _selectedLehrerstammdatum = value;
                OnPropertyChanged("SelectedLehrerstammdatum");
            }
        }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
                if (_lehrerstammdatumList != null && _selectedIndex >= 0 && _selectedIndex < _lehrerstammdatumList.Count)
                {
                    SelectedLehrerstammdatum = _lehrerstammdatumList[_selectedIndex];
                }
                else
                {
                    SelectedLehrerstammdatum = null;
                }
            }
        }

        public int MaxIndex
        {
            get { return _maxIndex; }
            set
            {
                _maxIndex = value;
                OnPropertyChanged("MaxIndex");
            }
        }

        /// <summary>
        /// Suchtext für Name oder Kürzel; die Liste wird gleich neu gefiltert.
        /// </summary>
        public string SuchString
        {
            get { return _suchString; }
            set
            {
                _suchString = value ?? "";
                OnPropertyChanged("SuchString");
                LehrerstammdatumList = GetLehrerstammdaten();
                MaxIndex = LehrerstammdatumList.Count();
                SelectedIndex = MaxIndex > 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// Die Ids der in der Liste markierten Lehrkräfte, für die Vordrucke.
        /// </summary>
        public List<int> LeerDruck { get; set; }

        #endregion

        #region Laden und Suchen

        /// <summary>
        /// Lädt alle Lehrkräfte mit Status, nach Namen sortiert und nach SuchString gefiltert.
        /// </summary>
        public ObservableCollection<LehrerstammdatumViewModel> GetLehrerstammdaten()
        {
            ObservableCollection<LehrerstammdatumViewModel> list = new ObservableCollection<LehrerstammdatumViewModel>();

            foreach (LehrerstammdatumMitStatus l in new LehrerstammdatumManager().LehrerstammdatumMitStatusList.OrderBy(l => l.Lehrername))
            {
                if (String.IsNullOrEmpty(_suchString) || TextSearch.IstEnthalten(l.Lehrername + " " + l.Kuerzel, _suchString))
                {
                    list.Add(new LehrerstammdatumViewModel(l));
                }
            }
            return list;
        }

        /// <summary>
        /// Wählt die Lehrkraft mit der Id aus; ist sie nicht in der Liste, bleibt die Auswahl.
        /// </summary>
        public void Search(int lehrerId)
        {
            LehrerstammdatumViewModel lehrer = _lehrerstammdatumList.FirstOrDefault(l => l.Id == lehrerId);
            if (lehrer != null)
            {
                SelectedIndex = _lehrerstammdatumList.IndexOf(lehrer);
            }
        }

        /// <summary>
        /// Lädt die Liste neu und wählt wieder die zuvor ausgewählte Lehrkraft.
        /// </summary>
        public void ReloadData()
        {
            int lehrerId = _selectedLehrerstammdatum == null ? 0 : _selectedLehrerstammdatum.Id;
            LehrerstammdatumList = GetLehrerstammdaten();
            MaxIndex = LehrerstammdatumList.Count();
            SelectedIndex = MaxIndex > 0 ? 0 : -1;
            Search(lehrerId);
        }

        /// <summary>
        /// Prüft alle Lehrkräfte; die Fehler stehen danach in ImportPL.PlListe für die
        /// Fehlerliste, die Liste zeigt die neuen Status.
        /// </summary>
        public void AlleDatensätzePrüfen()
        {
            ImportPL.Prüfen(Validierungsart.Gesamt, 0);
            ReloadData();
        }

        #endregion

        #region Abfragen

        /// <summary>
        /// Fragt vor dem Löschen nach, wenn die Löschabfrage eingeschaltet ist.
        /// </summary>
        public bool Löschabfrage(string frage)
        {
            if (!GlobaleEinstellungen.Löschabfrage)
            {
                return true;
            }
            MessageBoxViewModel box = new MessageBoxViewModel(frage, "Löschen")
            {
                Buttons = MessageBoxButton.YesNo,
                Image = MessageBoxImage.Question
            };
            return box.Show(Dialogs) == MessageBoxResult.Yes;
        }

        /// <summary>
        /// Hinweis zur Erfassung der Krankmeldungen.
        /// </summary>
        public void Hinweis()
        {
            MessageBoxViewModel box = new MessageBoxViewModel(
                "Eine Krankmeldung über den Jahreswechsel wird beim Speichern am 31.12. geteilt." + Environment.NewLine +
                "Krankmeldungen, zwischen denen kein Arbeitstag der Lehrkraft liegt, gelten als Folgemeldung und werden unter einer laufenden Nummer zusammengefasst." + Environment.NewLine +
                "Gezählt werden nur Tage, die in den erfassten Wochenarbeitstagen liegen und keine Ferien- oder Feiertage sind.",
                "Hinweis")
            {
                Buttons = MessageBoxButton.OK,
                Image = MessageBoxImage.Information
            };
            box.Show(Dialogs);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Öffnet das Fenster für eine neue Lehrkraft.
        /// </summary>
        public ActionCommand ShowAddCommand
        {
            get
            {
                return new ActionCommand(p => ShowAddDialog());
            }
        }

        /// <summary>
        /// Druckt die leeren BEM- und Lohnfortzahlungsvordrucke der markierten Lehrkräfte.
        /// </summary>
        public ActionCommand BEMundLFZLeerDruckCommand
        {
            get
            {
                return new ActionCommand(p => BEMundLFZLeerDrucken(), v => GetDruckIds().Count > 0);
            }
        }

        /// <summary>
        /// Druckt die Datenübersicht der markierten Lehrkräfte.
        /// </summary>
        public ActionCommand DatenübersichtCommand
        {
            get
            {
                return new ActionCommand(p => DatenübersichtDrucken(), v => GetDruckIds().Count > 0);
            }
        }

        private void ShowAddDialog()
        {
            LehrerstammdatumViewModel lehrer = new LehrerstammdatumViewModel();
            lehrer.Modus = Modus.Create;
            lehrer.Schulnummer = GlobaleEinstellungen.SchulNummer;

            var svc = ServiceProvider.Instance.Get<IModalDialog>();
            svc.BindViewModel(lehrer);
            svc.ShowDialog();
        }

        #endregion

        #region Drucken

        /// <summary>
        /// Die markierten Lehrkräfte, sonst die ausgewählte.
        /// </summary>
        private List<int> GetDruckIds()
        {
            if (LeerDruck != null && LeerDruck.Count > 0)
            {
                return LeerDruck.ToList();
            }
            List<int> ids = new List<int>();
            if (_selectedLehrerstammdatum != null)
            {
                ids.Add(_selectedLehrerstammdatum.Id);
            }
            return ids;
        }

        private string GetDateiname(int lehrerId, string art)
        {
            string kuerzel = Business.Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId);
            return Path.Combine(GlobaleEinstellungen.DokumentPfad, kuerzel + art + "_" + DateTime.Now.ToString("dd.MM.yyyy") + ".pdf");
        }

        private void BEMundLFZLeerDrucken()
        {
            try
            {
                foreach (int lehrerId in GetDruckIds())
                {
                    DruckUndPDF.BEMundLFZLeerDrucken(lehrerId, GetDateiname(lehrerId, "_Lohnfortzahlung_BEM_Vordruck"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Es ist ein Fehler bei der Erstellung der Pdf-Datei aufgetreten:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Gesundmeldung ab dem angegebenen Tag für die markierten Lehrkräfte.
        /// </summary>
        public void PrintGesundmeldungAb(DateTime ab)
        {
            try
            {
                foreach (int lehrerId in GetDruckIds())
                {
                    DruckUndPDF.GesundmeldungDrucken(lehrerId, GetDateiname(lehrerId, "_Gesundmeldung"), ab);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Es ist ein Fehler bei der Erstellung der Pdf-Datei aufgetreten:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Die Datenübersicht umfasst den ganzen Zeitraum der Wochenarbeitstage der Lehrkraft, ohne
        /// Wochenarbeitstage nur den heutigen Tag. Bei mehreren Lehrkräften wird still gedruckt.
        /// </summary>
        private void DatenübersichtDrucken()
        {
            try
            {
                List<int> ids = GetDruckIds();
                foreach (int lehrerId in ids)
                {
                    DateTime beginn;
                    DateTime ende;
                    Business.Kalender.Krankheitstage.Gesamtzeitraum(lehrerId, out beginn, out ende);
                    if (beginn.Year == 1900)
                    {
                        beginn = DateTime.Today;
                        ende = DateTime.Today;
                    }
                    DruckUndPDF.DatenübersichtDrucken(lehrerId, GetDateiname(lehrerId, "_Datenuebersicht"), beginn, ende, ids.Count > 1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Es ist ein Fehler bei der Erstellung der Pdf-Datei aufgetreten:\r\n" + ex.Message);
            }
        }

        #endregion
    }
}
