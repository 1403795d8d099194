using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Obmelia.Business;
using Obmelia.Business.Statistiken;
using Obmelia.Export;
using Obmelia.Ui.Common;
using Obmelia.Ui.Dialogs.ViewModels;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// The statistics sum table: one StatistiktabelleViewModel row per group, built from the stored
    /// statistics. The rows check themselves (Prüfen) against the shared Tabelle and report the
    /// result here through Instance().
    /// </summary>
    public class StatistiktabelleListViewModel : ViewModel
    {
        /// <summary>
        /// Groups 0 to 8 by columns 0 to 9 (see StatistiktabelleViewModel). Allocated here, before
        /// StatistiktabelleViewModel.Tabelle copies the reference.
        /// </summary>
        internal static readonly int[,] Tabelle = new int[9, 10];

        /// <summary>
        /// Off while the rows are being filled, so their setters don't check half-built data.
        /// </summary>
        public static bool PrüfenAn;

        /// <summary>
        /// The most recently constructed instance; Instance() builds one when there is none yet.
        /// </summary>
        private static StatistiktabelleListViewModel instance;

        #region private Variablen für Bindung
        private ObservableCollection<StatistiktabelleViewModel> _statistiktabelleList;
        private int _selectedIndex;
        private bool _isDirty;
        private string _fehlertext = "";
        private int _statistikFehlerCount;
        private DateTime _erhebungszeitraumBeginn;
        private DateTime _erhebungszeitraumEnde;
        private Visibility _fehlerSummeGesamt = Visibility.Hidden;
        private Visibility _fehlerSummeNettoUnterrichtstage = Visibility.Hidden;
        private Visibility _fehlerSummeTageMin1 = Visibility.Hidden;
        private Visibility _fehlerSummeLehrerMin1 = Visibility.Hidden;
        private Visibility _fehlerSummeTageBis3 = Visibility.Hidden;
        private Visibility _fehlerSummeLehrerBis3 = Visibility.Hidden;
        private Visibility _fehlerSummeTageBis30 = Visibility.Hidden;
        private Visibility _fehlerSummeLehrerBis30 = Visibility.Hidden;
        private Visibility _fehlerSummeTageÜber30 = Visibility.Hidden;
        private Visibility _fehlerSummeLehrerÜber30 = Visibility.Hidden;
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
        /// Die Zeilen der Summentabelle, eine je Gruppe
        /// </summary>
        public ObservableCollection<StatistiktabelleViewModel> StatistiktabelleList
        {
            get { return _statistiktabelleList; }
            set
            {
                _statistiktabelleList = value;
                OnPropertyChanged("StatistiktabelleList");
            }
        }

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
        /// Set by every checked edit of a row; cleared when the rows are loaded or saved.
        /// </summary>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                _isDirty = value;
                OnPropertyChanged("IsDirty");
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

        public int StatistikFehlerCount
        {
            get { return _statistikFehlerCount; }
            set
            {
                _statistikFehlerCount = value;
                OnPropertyChanged("StatistikFehlerCount");
            }
        }

        public DateTime ErhebungszeitraumBeginn
        {
            get { return _erhebungszeitraumBeginn; }
            set
            {
                _erhebungszeitraumBeginn = value;
                OnPropertyChanged("ErhebungszeitraumBeginn");
            }
        }

        public DateTime ErhebungszeitraumEnde
        {
            get { return _erhebungszeitraumEnde; }
            set
            {
                _erhebungszeitraumEnde = value;
                OnPropertyChanged("ErhebungszeitraumEnde");
            }
        }

        /// <summary>
        /// Schulauflösung: stored, the survey period set for it and the table built anew.
        /// </summary>
        public bool Schulauflösung
        {
            get { return GlobaleEinstellungen.Schulauflösung; }
            set
            {
                GlobaleEinstellungen.SetSchulauflösung(value);
                GlobaleEinstellungen.SetStichtagStatistikjahr(value, GlobaleEinstellungen.Probeerhebung);
                Erstellen(false);
                OnPropertyChanged("Schulauflösung");
            }
        }

        /// <summary>
        /// Probeerhebung: stored, the survey period set for it and the table built anew.
        /// </summary>
        public bool Probeerhebung
        {
            get { return GlobaleEinstellungen.Probeerhebung; }
            set
            {
                GlobaleEinstellungen.SetProbeerhebung(value);
                GlobaleEinstellungen.SetStichtagStatistikjahr(GlobaleEinstellungen.Schulauflösung, value);
                Erstellen(false);
                OnPropertyChanged("Probeerhebung");
            }
        }

        #region Summenfehler
        public Visibility FehlerSummeGesamt
        {
            get { return _fehlerSummeGesamt; }
            set { _fehlerSummeGesamt = value; OnPropertyChanged("FehlerSummeGesamt"); }
        }
        public Visibility FehlerSummeNettoUnterrichtstage
        {
            get { return _fehlerSummeNettoUnterrichtstage; }
            set { _fehlerSummeNettoUnterrichtstage = value; OnPropertyChanged("FehlerSummeNettoUnterrichtstage"); }
        }
        public Visibility FehlerSummeTageMin1
        {
            get { return _fehlerSummeTageMin1; }
            set { _fehlerSummeTageMin1 = value; OnPropertyChanged("FehlerSummeTageMin1"); }
        }
        public Visibility FehlerSummeLehrerMin1
        {
            get { return _fehlerSummeLehrerMin1; }
            set { _fehlerSummeLehrerMin1 = value; OnPropertyChanged("FehlerSummeLehrerMin1"); }
        }
        public Visibility FehlerSummeTageBis3
        {
            get { return _fehlerSummeTageBis3; }
            set { _fehlerSummeTageBis3 = value; OnPropertyChanged("FehlerSummeTageBis3"); }
        }
        public Visibility FehlerSummeLehrerBis3
        {
            get { return _fehlerSummeLehrerBis3; }
            set { _fehlerSummeLehrerBis3 = value; OnPropertyChanged("FehlerSummeLehrerBis3"); }
        }
        public Visibility FehlerSummeTageBis30
        {
            get { return _fehlerSummeTageBis30; }
            set { _fehlerSummeTageBis30 = value; OnPropertyChanged("FehlerSummeTageBis30"); }
        }
        public Visibility FehlerSummeLehrerBis30
        {
            get { return _fehlerSummeLehrerBis30; }
            set { _fehlerSummeLehrerBis30 = value; OnPropertyChanged("FehlerSummeLehrerBis30"); }
        }
        public Visibility FehlerSummeTageÜber30
        {
            get { return _fehlerSummeTageÜber30; }
            set { _fehlerSummeTageÜber30 = value; OnPropertyChanged("FehlerSummeTageÜber30"); }
        }
        public Visibility FehlerSummeLehrerÜber30
        {
            get { return _fehlerSummeLehrerÜber30; }
            set { _fehlerSummeLehrerÜber30 = value; OnPropertyChanged("FehlerSummeLehrerÜber30"); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Konstruktor; Dummy is the parameter the service locator passes. Unless the stored table
        /// is to be kept (StatistikNichtAktualisieren), it is built anew from the current data.
        /// </summary>
        public StatistiktabelleListViewModel(int Dummy)
        {
            instance = this;
            if (!GlobaleEinstellungen.StatistikNichtAktualisieren)
            {
                new SummentabellenErstellung().SummentabelleErstellen(false);
            }
            Laden();
        }

        /// <summary>
        /// Öffentliche Methode, um auf das StatistiktabelleListViewModel Objekt zugreifen zu können
        /// </summary>
        public static StatistiktabelleListViewModel Instance()
        {
            if (instance == null)
            {
                instance = new StatistiktabelleListViewModel(0);
            }
            return instance;
        }

        #region Data Methods
        /// <summary>
        /// Fills the rows from the stored statistics with checking off, then checks every row; the
        /// first row is checked last, so the error text belongs to the row selected at the start.
        /// </summary>
        private void Laden()
        {
            PrüfenAn = false;
            Array.Clear(Tabelle, 0, Tabelle.Length);
            StatistiktabelleList = GetStatistiktabelleList();
            PrüfenAn = true;
            foreach (StatistiktabelleViewModel zeile in StatistiktabelleList.Reverse())
            {
                zeile.Prüfen();
            }
            SelectedIndex = 0;
            IsDirty = false;
            ErhebungszeitraumBeginn = SummentabellenErstellung.GetErhebungszeitraumBeginn();
            ErhebungszeitraumEnde = SummentabellenErstellung.GetErhebungszeitraumEnde();
        }

        /// <summary>
        /// One row per stored group. Gruppe is set first and the net days before the day counts,
        /// because the setters write Tabelle[Gruppe, …] and compute the rates from the net days.
        /// </summary>
        public ObservableCollection<StatistiktabelleViewModel> GetStatistiktabelleList()
        {
            var liste = new ObservableCollection<StatistiktabelleViewModel>();
            foreach (Statistiktabelle s in StatistiktabelleManager.Instance().StatistiktabelleList)
            {
                var zeile = new StatistiktabelleViewModel
                {
                    Gruppe = s.Gruppe,
                    Gruppenbezeichnung = s.Gruppenbezeichnung,
                    Schulnummer = s.Schulnummer,
                    NettoUnterrichtsTage = s.NettoUnterrichtsTage,
                    AnzahlGesamt = s.AnzahlGesamt,
                    TageMin1 = s.TageMin1,
                    LehrerMin1 = s.LehrerMin1,
                    TageBis3 = s.TageBis3,
                    LehrerBis3 = s.LehrerBis3,
                    TageBis30 = s.TageBis30,
                    LehrerBis30 = s.LehrerBis30,
                    TageÜber30 = s.TageÜber30,
                    LehrerÜber30 = s.LehrerÜber30
                };
                zeile.StatistiktabelleList = this;
                liste.Add(zeile);
            }
            return liste;
        }

        /// <summary>
        /// Builds the table from the current data (or all zeros) and stores it. A table of zeros
        /// is kept as it is; a computed one is built anew each time the screen opens.
        /// </summary>
        private void Erstellen(bool leereTabelle)
        {
            new SummentabellenErstellung().SummentabelleErstellen(leereTabelle);
            GlobaleEinstellungen.StatistikNichtAktualisieren = leereTabelle;
            Laden();
        }

        /// <summary>
        /// Stores the rows as shown, five columns per group as SummentabelleErstellen stores them,
        /// and keeps them from being rebuilt when the screen opens again.
        /// </summary>
        private void Speichern()
        {
            new StatistikManager().DeleteStatistiken();
            foreach (StatistiktabelleViewModel z in StatistiktabelleList)
            {
                z.AddStatistik(z.Schulnummer, z.Gruppe, 0, z.AnzahlGesamt, z.TageMin1, z.NettoUnterrichtsTage, Quote(z.TageMin1, z.NettoUnterrichtsTage));
                z.AddStatistik(z.Schulnummer, z.Gruppe, 1, z.LehrerMin1, z.TageMin1, z.NettoUnterrichtsTage, Quote(z.TageMin1, z.NettoUnterrichtsTage));
                z.AddStatistik(z.Schulnummer, z.Gruppe, 2, z.LehrerBis3, z.TageBis3, z.NettoUnterrichtsTage, Quote(z.TageBis3, z.NettoUnterrichtsTage));
                z.AddStatistik(z.Schulnummer, z.Gruppe, 3, z.LehrerBis30, z.TageBis30, z.NettoUnterrichtsTage, Quote(z.TageBis30, z.NettoUnterrichtsTage));
                z.AddStatistik(z.Schulnummer, z.Gruppe, 4, z.LehrerÜber30, z.TageÜber30, z.NettoUnterrichtsTage, Quote(z.TageÜber30, z.NettoUnterrichtsTage));
            }
            GlobaleEinstellungen.StatistikNichtAktualisieren = true;
            IsDirty = false;
        }

        /// <summary>
        /// Sick days per 100 net teaching days, 0 without net days, as SummentabelleErstellen
        /// computes it.
        /// </summary>
        private static double Quote(int tage, int nettoTage)
        {
            return nettoTage > 0 ? (double)tage / nettoTage * 100 : 0.0;
        }

        /// <summary>
        /// PDF der Summentabelle, wie angezeigt, im Dokumentverzeichnis
        /// </summary>
        private void Drucken()
        {
            try
            {
                List<Statistiktabelle> zeilen = StatistiktabelleList.Select(z => new Statistiktabelle(z.Schulnummer, z.Gruppe, z.Gruppenbezeichnung,
                    z.AnzahlGesamt, z.NettoUnterrichtsTage, z.TageMin1, z.LehrerMin1, z.QuoteMin1, z.TageBis3, z.LehrerBis3, z.QuoteBis3,
                    z.TageBis30, z.LehrerBis30, z.QuoteBis30, z.TageÜber30, z.LehrerÜber30, z.QuoteÜber30)).ToList();
                StatistikPDF.PrintStatistik(Path.Combine(GlobaleEinstellungen.DokumentPfad, "Statistik_" + DateTime.Now.ToString("dd.MM.yyyy") + ".pdf"),
                    zeilen, GlobaleEinstellungen.PrintModus);
            }
            catch (Exception ex)
            {
                Meldung("Es ist ein Fehler bei der Erstellung der Pdf-Datei aufgetreten:\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the encrypted delivery file from the stored statistics, so unsaved edits are
        /// saved first.
        /// </summary>
        private void Senden()
        {
            if (IsDirty)
            {
                Speichern();
            }
            string datei = StatistikImportExport.StatistikVerschlüsselnUndSenden(GlobaleEinstellungen.DokumentPfad, GlobaleEinstellungen.ProgrammPfad,
                GlobaleEinstellungen.SchulNummer, GlobaleEinstellungen.Schulauflösung, GlobaleEinstellungen.Probeerhebung);
            if (string.IsNullOrEmpty(datei))
            {
                Meldung("Die Lieferdatei konnte nicht erstellt werden.");
            }
            else
            {
                Meldung("Die verschlüsselte Lieferdatei wurde erstellt:\r\n" + datei);
            }
        }

        private void Meldung(string text)
        {
            MessageBoxViewModel m = new MessageBoxViewModel(text, "Statistik");
            m.Buttons = MessageBoxButton.OK;
            m.Show(this.Dialogs);
        }

        /// <summary>
        /// Survey period of the current year, then the table built anew for it.
        /// </summary>
        private void AktuellesJahr()
        {
            GlobaleEinstellungen.SetStichtagAktuellesJahr(GlobaleEinstellungen.Schulauflösung, GlobaleEinstellungen.Probeerhebung);
            Erstellen(false);
        }
        #endregion

        #region ICommand Members
        public ActionCommand ErstellenCommand
        {
            get { return new ActionCommand(b => this.Erstellen(false), null); }
        }
        public ActionCommand LeereTabelleCommand
        {
            get { return new ActionCommand(b => this.Erstellen(true), null); }
        }
        public ActionCommand SpeichernCommand
        {
            get { return new ActionCommand(b => this.Speichern(), v => this.IsDirty); }
        }
        public ActionCommand DruckenCommand
        {
            get { return new ActionCommand(b => this.Drucken(), null); }
        }
        public ActionCommand SendenCommand
        {
            get { return new ActionCommand(b => this.Senden(), null); }
        }
        public ActionCommand AktuellesJahrCommand
        {
            get { return new ActionCommand(b => this.AktuellesJahr(), null); }
        }
        #endregion
    }
}
