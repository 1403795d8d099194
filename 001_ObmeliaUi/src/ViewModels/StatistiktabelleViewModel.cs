/*
 * Holds one row of a school's sickness statistics table and keeps it in step with a static
 * two-dimensional int table shared with StatistiktabelleListViewModel. Each count setter writes
 * its value into Tabelle at row Gruppe, runs Prüfen and, where a day count or the net day count
 * changes, refreshes the percentage text against NettoUnterrichtsTage. Prüfen checks the rules
 * within this row and the column sums over the whole table, then publishes error flags, summary
 * markers, message text and an error count to the list view model. Gruppe has to be set before any
 * count, since it picks the row that is written. AddStatistik hands one record to StatistikManager
 * and shows any exception in a message box.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using Obmelia.Business;
using Obmelia.Business.Common;
using Obmelia.Business.Statistiken;
using Obmelia.Ui.Common;
using Obmelia;

namespace Obmelia.Ui.ViewModels
{
    /// <summary>
    /// Apart from the lazily created shared instance from Instance(), rows are built with the copy
    /// constructor; each row keeps its own field values, but all of them write into the one static
    /// Tabelle.
    /// </summary>
    public class StatistiktabelleViewModel : ViewModel
    {
        #region Singleton

        private static StatistiktabelleViewModel _instance;

        public ObservableCollection<Statistiktabelle> Statistiken { get; set; }
        /// <summary>
        /// When this is null, Prüfen returns at once, so setters only store values and write
        /// Tabelle without validating. Prüfen writes its error count through this reference, while
        /// dirty state, markers and text go to StatistiktabelleListViewModel.Instance().
        /// </summary>
        public StatistiktabelleListViewModel StatistiktabelleList { get; set; }

        public int LfdNr { get; set; }

        #endregion

        /// <summary>
        /// One decimal place, formatted with the current culture: 6.3157... becomes "6.3", or "6,3"
        /// under a German culture.
        /// </summary>
        private const string FormatQuote = "{0:0.0}";

        #region ViewModel Properties
        private int _schulnummer;
        public int Schulnummer
        {
            get
            {
                return _schulnummer;
            }
            set
            {
                _schulnummer = value;
                OnPropertyChanged("Schulnummer");
            }
        }


        private int _gruppe;
        /// <summary>
        /// Zero-based row index into Tabelle, reported one-based as "Zeile" by Prüfen. Changing it
        /// neither moves values already written nor runs Prüfen.
        /// </summary>
        public int Gruppe
        {
            get
            {
                return _gruppe;
            }
            set
            {
                _gruppe = value;
                OnPropertyChanged("Gruppe");
            }
        }

        private int _anzahlGesamt;
        public int AnzahlGesamt
        {
            get
            {
                return _anzahlGesamt;
            }
            set
            {
                _anzahlGesamt = value;
                // Column layout of a Tabelle row: 0 AnzahlGesamt, 1 NettoUnterrichtsTage, 2
                // TageMin1, 3 LehrerMin1, 4 TageBis3, 5 LehrerBis3, 6 TageBis30, 7 LehrerBis30, 8
                // TageÜber30, 9 LehrerÜber30. The table write comes before Prüfen so that the
                // column sums see the new value.
                Tabelle[_gruppe, 0] = _anzahlGesamt;
                Prüfen();
                OnPropertyChanged("AnzahlGesamt");
            }
        }
        private int _nettoUnterrichtstage;
        public int NettoUnterrichtsTage
        {
            get
            {
                return _nettoUnterrichtstage;
            }
            set
            {
                _nettoUnterrichtstage = value;
                Tabelle[Gruppe, 1] = _nettoUnterrichtstage;
                Prüfen();
                // All four quotes use this value as divisor, so each one is rebuilt here; a value
                // of 0 or less gives "n.def." instead of a division.
                if (_nettoUnterrichtstage > 0)
                {
                    // Example: 12 days against 190 net days give 12 / 190 * 100 = 6.315..., shown
                    // as "6.3". The casts to double keep integer division from turning 12 / 190
                    // into 0.
                    QuoteMin1 = string.Format(FormatQuote, ((double)_tageMin1 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteMin1 = "n.def."; }
                // Assigning QuoteBis3 and QuoteBis30 runs Prüfen again through their setters.
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteBis3 = string.Format(FormatQuote, ((double)_tageBis3 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteBis3 = "n.def."; }
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteBis30 = string.Format(FormatQuote, ((double)_tageBis30 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteBis30 = "n.def."; }
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteÜber30 = string.Format(FormatQuote, ((double)_tageÜber30 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteÜber30 = "n.def."; }
                OnPropertyChanged("NettoUnterrichtsTage");
            }
        }
        private int _tageMin1;
        public int TageMin1
        {
            get
            {
                return _tageMin1;
            }
            set
            {
                _tageMin1 = value;
                Tabelle[Gruppe, 2] = _tageMin1;
                Prüfen();
                // Only this category's quote is refreshed; the divisor is the last
                // NettoUnterrichtsTage set, so while that is still 0 the text stays "n.def.".
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteMin1 = string.Format(FormatQuote, ((double)_tageMin1 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteMin1 = "n.def."; }
                OnPropertyChanged("TageMin1");
            }
        }
        private int _lehrerMin1;
        public int LehrerMin1
        {
            get
            {
                return _lehrerMin1;
            }
            set
            {
                // Teacher counts have no quote; they only feed Tabelle and the checks in Prüfen.
                _lehrerMin1 = value;
                Tabelle[Gruppe, 3] = _lehrerMin1;
                Prüfen();
                OnPropertyChanged("LehrerMin1");
            }
        }
        private string _quoteMin1;
        public string QuoteMin1
        {
            get
            {
                return _quoteMin1;
            }
            set
            {
                _quoteMin1 = value;
                OnPropertyChanged("QuoteMin1");
            }
        }

        private int _tageBis3;
        public int TageBis3
        {
            get
            {
                return _tageBis3;
            }
            set
            {
                _tageBis3 = value;
                Tabelle[Gruppe, 4] = _tageBis3;
                Prüfen();
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteBis3 = string.Format(FormatQuote, ((double)_tageBis3 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteBis3 = "n.def."; }
                OnPropertyChanged("TageBis3");
            }
        }
        private int _lehrerBis3;
        public int LehrerBis3
        {
            get
            {
                return _lehrerBis3;
            }
            set
            {
                _lehrerBis3 = value;
                Tabelle[Gruppe, 5] = _lehrerBis3;
                Prüfen();
                OnPropertyChanged("LehrerBis3");
            }
        }
        private string _quoteBis3;
        public string QuoteBis3
        {
            get
            {
                return _quoteBis3;
            }
            set
            {
                _quoteBis3 = value;
                // Unlike QuoteMin1 and QuoteÜber30, setting this quote also runs Prüfen, as
                // QuoteBis30 does.
                Prüfen();
                OnPropertyChanged("QuoteBis3");
            }
        }

        private int _tageBis30;
        public int TageBis30
        {
            get
            {
                return _tageBis30;
            }
            set
            {
                _tageBis30 = value;
                Tabelle[Gruppe, 6] = _tageBis30;
                Prüfen();
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteBis30 = string.Format(FormatQuote, ((double)_tageBis30 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteBis30 = "n.def."; }
                OnPropertyChanged("TageBis30");
            }
        }
        private int _lehrerBis30;
        public int LehrerBis30
        {
            get
            {
                return _lehrerBis30;
            }
            set
            {
                _lehrerBis30 = value;
                Tabelle[Gruppe, 7] = _lehrerBis30;
                Prüfen();
                OnPropertyChanged("LehrerBis30");
            }
        }
        private string _quoteBis30;
        public string QuoteBis30
        {
            get
            {
                return _quoteBis30;
            }
            set
            {
                _quoteBis30 = value;
                Prüfen();
                OnPropertyChanged("QuoteBis30");
            }
        }

        private int _tageÜber30;
        public int TageÜber30
        {
            get
            {
                return _tageÜber30;
            }
            set
            {
                _tageÜber30 = value;
                Tabelle[Gruppe, 8] = _tageÜber30;
                Prüfen();
                if (_nettoUnterrichtstage > 0)
                {
                    QuoteÜber30 = string.Format(FormatQuote, ((double)_tageÜber30 / (double)_nettoUnterrichtstage) * 100);
                }
                else { QuoteÜber30 = "n.def."; }
                OnPropertyChanged("TageÜber30");
            }
        }
        private int _lehrerÜber30;
        public int LehrerÜber30
        {
            get
            {
                return _lehrerÜber30;
            }
            set
            {
                _lehrerÜber30 = value;
                Tabelle[Gruppe, 9] = _lehrerÜber30;
                Prüfen();
                OnPropertyChanged("LehrerÜber30");
            }
        }
        private string _quoteÜber30;
        public string QuoteÜber30
        {
            get
            {
                return _quoteÜber30;
            }
            set
            {
                _quoteÜber30 = value;
                OnPropertyChanged("QuoteÜber30");
            }
        }

        /// <summary>
        /// Row label only; it is neither written into Tabelle nor checked.
        /// </summary>
        public string Gruppenbezeichnung { get; set; }

        /// <summary>
        /// The Fehler properties are flags: Prüfen resets each to 0 on every run and sets it to 1
        /// when a rule for that cell fails. They are not stored in Tabelle.
        /// </summary>
        private int _fehlerAnzahlGesamt;
        public int FehlerAnzahlGesamt
        {
            get
            {
                return _fehlerAnzahlGesamt;
            }
            set
            {
                _fehlerAnzahlGesamt = value;
                OnPropertyChanged("FehlerAnzahlGesamt");
            }
        }

        private int _fehlerNettoUnterrichtstage;
        public int FehlerNettoUnterrichtstage
        {
            get
            {
                return _fehlerNettoUnterrichtstage;
            }
            set
            {
                _fehlerNettoUnterrichtstage = value;
                OnPropertyChanged("FehlerNettoUnterrichtstage");
            }
        }

        private int _fehlerTageMin1;
        public int FehlerTageMin1
        {
            get
            {
                return _fehlerTageMin1;
            }
            set
            {
                int index = StatistiktabelleListViewModel.Instance().SelectedIndex;
                _fehlerTageMin1 = value;
                OnPropertyChanged("FehlerTageMin1");
            }
        }

        private int _fehlerLehrerMin1;
        public int FehlerLehrerMin1
        {
            get
            {
                return _fehlerLehrerMin1;
            }
            set
            {
                _fehlerLehrerMin1 = value;
                OnPropertyChanged("FehlerLehrerMin1");
            }
        }

        private int _fehlerTageBis3;
        public int FehlerTageBis3
        {
            get
            {
                return _fehlerTageBis3;
            }
            set
            {
                _fehlerTageBis3 = value;
                OnPropertyChanged("FehlerTageBis3");
            }
        }

         private int _fehlerLehrerBis3;
        public int FehlerLehrerBis3
        {
            get
            {
                return _fehlerLehrerBis3;
            }
            set
            {
                _fehlerLehrerBis3 = value;
                OnPropertyChanged("FehlerLehrerBis3");
            }
        }

        private int _fehlerTageBis30;
        public int FehlerTageBis30
        {
            get
            {
                return _fehlerTageBis30;
            }
            set
            {
                _fehlerTageBis30 = value;
                OnPropertyChanged("FehlerTageBis30");
            }
        }

        private int _fehlerLehrerBis30;
        public int FehlerLehrerBis30
        {
            get
            {
                return _fehlerLehrerBis30;
            }
            set
            {
                _fehlerLehrerBis30 = value;
                OnPropertyChanged("FehlerLehrerBis30");
            }
        }

        private int _fehlerTageÜber30;
        public int FehlerTageÜber30
        {
            get
            {
                return _fehlerTageÜber30;
            }
            set
            {
                _fehlerTageÜber30 = value;
                OnPropertyChanged("FehlerTageÜber30");
            }
        }

        private int _fehlerLehrerÜber30;
        public int FehlerLehrerÜber30
        {
            get
            {
                return _fehlerLehrerÜber30;
            }
            set
            {
                _fehlerLehrerÜber30 = value;
                OnPropertyChanged("FehlerLehrerÜber30");
            }
        }
        #endregion

        #region Prüfen

        /// <summary>
        /// Runs two kinds of checks: rules within this row, reported with the one-based row number,
        /// and column sums across all rows of Tabelle. Every failed rule adds one line to the
        /// message text and one to the count, so one bad cell can be counted several times.
        /// </summary>
        internal void Prüfen()
        {
            // The static switch PrüfenAn turns all checking off. Once past both guards, the list
            // is marked dirty even if no rule fails.
            if (!StatistiktabelleListViewModel.PrüfenAn) { return; }

            if (StatistiktabelleList == null) { return; }
            StatistiktabelleListViewModel.Instance().IsDirty = true;

            string s = "";
            StringBuilder sb = new StringBuilder(1000);
            sb.Clear();

            int z = _gruppe;
            int cntFehler = 0;

            // All flags and summary markers are cleared first, so a rule that passes now also
            // loses its old marker; afterwards only failures found in this run are shown.
            FehlerAnzahlGesamt= 0;
            FehlerNettoUnterrichtstage = 0;
            FehlerLehrerMin1 = 0;
            FehlerTageMin1 = 0;
            FehlerLehrerBis3 = 0;
            FehlerTageBis3 = 0;
            FehlerLehrerBis30 = 0;
            FehlerTageBis30 = 0;
            FehlerLehrerÜber30 = 0;
            FehlerTageÜber30 = 0;

            StatistiktabelleListViewModel.Instance().FehlerSummeGesamt = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeNettoUnterrichtstage = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerMin1 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeTageMin1 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerBis3 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeTageBis3 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerBis30 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeTageBis30 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerÜber30 = Visibility.Hidden;
            StatistiktabelleListViewModel.Instance().FehlerSummeTageÜber30 = Visibility.Hidden;


            // Example: Gruppe 0 is reported as "Zeile 1".
            int zeile = z + 1;
            // LehrerMin1 must not exceed AnzahlGesamt; 20 in total with 21 in LehrerMin1 flags
            // FehlerAnzahlGesamt.
            if (_anzahlGesamt < _lehrerMin1)
            { FehlerAnzahlGesamt = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Anzahhl der Lehrkräfte ist kleiner als in der Kategorie \"Krankheitstage zusammen\"."); cntFehler++; }
            // TageMin1 must not exceed NettoUnterrichtsTage; equal values pass.
            if (_nettoUnterrichtstage < _tageMin1)
            { FehlerNettoUnterrichtstage = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Anzahhl der Nettounterrichtstage ist kleiner als die Zahl der Tage in der Kategorie \"Krankheitstage zusammen\"."); cntFehler++; }
            // The three day categories must add up exactly to TageMin1. Example: TageMin1 = 14
            // with 5, 10 and 0 fails, and the message shows "( 5 + 10 + 0 = 15).".
            int summe = _tageBis3 + _tageBis30 + _tageÜber30;
            if (_tageMin1 != summe)
            { FehlerTageMin1 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Die Summe der Krankheitstage in den Einzelkategorien ergibt nicht \"" +
                "Krankentage zusammen\" ( " + _tageBis3.ToString() + " + " + _tageBis30.ToString() + " + " + _tageÜber30.ToString() + " = " + summe.ToString() + ")."); cntFehler++; }
            // Teachers and days of one category must both be zero or both positive. This and the
            // checks below apply that to TageMin1/LehrerMin1 and to each of the three categories.
            // The days cell is flagged when there are teachers without days, and the teachers cell
            // when there are days without teachers.
            if (_lehrerMin1 > 0 && _tageMin1 == 0)
            { FehlerTageMin1 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(1) + "\" weist Lehrkräfte ohne Krankheitstage aus."); cntFehler++; }
            // Each category's teacher count may be at most LehrerMin1; unlike the day counts,
            // their sum is not compared with it.
            if (_lehrerMin1 < _lehrerBis3 || _lehrerMin1 < _lehrerBis30 || _lehrerMin1 < _lehrerÜber30)
            {
                FehlerLehrerMin1 = 1;
                sb.AppendLine("Zeile " + zeile.ToString() + ": in einer oder mehr Einzelkategorien sind mehr Lehrkräfte als Lehrkräfte nach \"" +
                    "Krankheitstagen zusammen\"."); cntFehler++;
            }
            if (_lehrerMin1 == 0 && _tageMin1 > 0)
            { FehlerLehrerMin1 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(1) + "\" weist Krakheitstage ohne Lehrkräfte aus."); cntFehler++; }

            if (_lehrerBis3 > 0 && _tageBis3 == 0)
            { FehlerTageBis3 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(2) + "\" weist Lehrkräfte ohne Krankheitstage aus."); cntFehler++; }
            if (_lehrerBis3 == 0 && _tageBis3 > 0)
            { FehlerLehrerBis3 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(2) + "\" weist Krakheitstage ohne Lehrkräfte."); cntFehler++; }
            if (_lehrerBis30 > 0 && _tageBis30 == 0)
            { FehlerTageBis30 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(3) + "\" weist Lehrkräfte ohne Krankheitstage aus."); cntFehler++; }
            if (_lehrerBis30 == 0 && _tageBis30 > 0)
            { FehlerLehrerBis30 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(3) + "\" weist Krakheitstage ohne Lehrkräfte."); cntFehler++; }
            if (_lehrerÜber30 > 0 && _tageÜber30 == 0)
            { FehlerTageÜber30 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(4) + "\" weist Lehrkräfte ohne Krankheitstage aus."); cntFehler++; }
            if (_lehrerÜber30 == 0 && _tageÜber30 > 0)
            { FehlerLehrerÜber30 = 1; sb.AppendLine("Zeile " + zeile.ToString() + ": \"Kategorie \"" + Statistikkataloge.GetStatistikSpalte(4) + "\" weist Krakheitstage ohne Lehrkräfte aus."); cntFehler++; }

            // Column sums over the whole shared table, for each of the ten columns: row 0 must
            // equal rows 1+2, rows 3+4 and rows 5+6+7+8, so Tabelle needs at least nine rows. Each
            // failed split adds its own message, so one column can add up to three errors. The
            // messages number rows one-based, as "Zeile 2 und 3" for rows 1 and 2.
            for (int i = 0; i < 10; i++)
            {
                bool hasError = false;
                // Column label: column 0 "Lehrkräfte", column 1 "Nettoarbeitstage", then even
                // columns "Tage" and odd columns "Lehrkräfte", matching the layout the setters
                // write.
                switch (i)
                {
                    case 0: s = "Lehrkräfte"; break;
                    case 1: s = "Nettoarbeitstage"; break;
                    default: s = (i % 2 == 0) ? "Tage" : "Lehrkräfte"; break;
                }
                // i / 2 maps columns 0 and 1 to category 0, columns 2 and 3 to category 1, and so
                // on up to columns 8 and 9 to category 4. These are the same category numbers the
                // row checks pass to GetStatistikSpalte.
                if (Tabelle[0, i] != Tabelle[1, i] + Tabelle[2, i])
                {
                    sb.AppendLine("Kategorie \"" + Statistikkataloge.GetStatistikSpalte(i / 2) + "\", Spalte \"" + s + "\": Summe der Zeile 2 und 3 ergibt nicht den Wert in Zeile 1");
                    hasError = true;
                    cntFehler++;
                }
                if (Tabelle[0, i] != Tabelle[3, i] + Tabelle[4, i])
                {
                    sb.AppendLine("Kategorie \"" + Statistikkataloge.GetStatistikSpalte(i / 2) + "\", Spalte \"" + s + "\": Summe der Zeile 4 und 5 ergibt nicht den Wert in Zeile 1");
                    hasError = true;
                    cntFehler++;
                }
                if (Tabelle[0, i] != Tabelle[5, i] + Tabelle[6, i] + Tabelle[7, i] + Tabelle[8, i])
                {
                    sb.AppendLine("Kategorie \"" + Statistikkataloge.GetStatistikSpalte(i / 2) + "\", Spalte \"" + s + "\": Summe der Zeile 6, 7, 8 und 9 ergibt nicht den Wert in Zeile 1");
                    hasError = true;
                    cntFehler++;
                }
                // A failed column shows the summary marker for that column. SelectedIndex is
                // saved, set to 0 while the marker is set, and then put back, so the selected row
                // is the same afterwards.
                if (hasError)
                {
                    int zeilenIndex = StatistiktabelleListViewModel.Instance().SelectedIndex;
                    StatistiktabelleListViewModel.Instance().SelectedIndex = 0;
                    switch (i)
                    {
                        case 0:
                            StatistiktabelleListViewModel.Instance().FehlerSummeGesamt = Visibility.Visible;
                            break;
                        case 1:
                            StatistiktabelleListViewModel.Instance().FehlerSummeNettoUnterrichtstage = Visibility.Visible;
                            break;
                        case 2:
                            StatistiktabelleListViewModel.Instance().FehlerSummeTageMin1 = Visibility.Visible;
                            break;
                        case 3:
                            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerMin1 = Visibility.Visible;
                            break;
                        case 4:
                            StatistiktabelleListViewModel.Instance().FehlerSummeTageBis3 = Visibility.Visible;
                            break;
                        case 5:
                            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerBis3 = Visibility.Visible;
                            break;
                        case 6:
                            StatistiktabelleListViewModel.Instance().FehlerSummeTageBis30 = Visibility.Visible;
                            break;
                        case 7:
                            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerBis30 = Visibility.Visible;
                            break;
                        case 8:
                            StatistiktabelleListViewModel.Instance().FehlerSummeTageÜber30 = Visibility.Visible;
                            break;
                        case 9:
                            StatistiktabelleListViewModel.Instance().FehlerSummeLehrerÜber30 = Visibility.Visible;
                            break;
                    }
                    StatistiktabelleListViewModel.Instance().SelectedIndex = zeilenIndex;
                }
            }

            // Fehlertext is replaced, not appended: it holds this row's rule messages plus the
            // table-wide sum messages, and text from earlier checks of other rows is dropped. The
            // count is written through StatistiktabelleList rather than Instance().
            StatistiktabelleListViewModel.Instance().Fehlertext = sb.ToString();
            if (StatistiktabelleList != null)
            { StatistiktabelleList.StatistikFehlerCount = cntFehler; }
        }
        #endregion

        #region Read Only Properties

        #region Erhebungszeitraum
        public DateTime ErhebungszeitraumBeginn { get; set; }
        public DateTime ErhebungszeitraumEnde { get; set; }
        #endregion

        public bool IsDebug { get; set; }

        public int StatistikHinweisCount { get; set; }
        /// <summary>
        /// Separate from StatistiktabelleList.StatistikFehlerCount, which is where Prüfen writes
        /// its count.
        /// </summary>
        public int StatistikFehlerCount { get; set; }
        public int FehlerGesamt { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// StatistiktabelleList stays null here, so setters on such an instance store values and
        /// write Tabelle without validating until the list is assigned.
        /// </summary>
        internal StatistiktabelleViewModel()
        {
        }

        /// <summary>
        /// Copies a row through the public setters, so the copied values are also written into the
        /// shared Tabelle at the source's Gruppe. StatistiktabelleList stays null on the new object
        /// until the last line, so Prüfen returns at once and no check runs during the copy.
        /// </summary>
        public StatistiktabelleViewModel(StatistiktabelleViewModel statistik)
            : this()
        {
            Gruppenbezeichnung = statistik.Gruppenbezeichnung;
            Schulnummer = statistik.Schulnummer;
            // Gruppe first: the setters below write into the row of Tabelle that Gruppe names.
            Gruppe = statistik.Gruppe;
            // NettoUnterrichtsTage is set before the day counts, so its setter still sees them as
            // 0 and sets every quote from 0 days or to "n.def.". The day setters and the block
            // below then set the quotes from the copied values.
            NettoUnterrichtsTage = statistik.NettoUnterrichtsTage;
            AnzahlGesamt = statistik.AnzahlGesamt;
            TageMin1 = statistik.TageMin1;
            LehrerMin1 = statistik.LehrerMin1;
            TageBis3 = statistik.TageBis3;
            LehrerBis3 = statistik.LehrerBis3;
            TageBis30 = statistik.TageBis30;
            LehrerBis30 = statistik.LehrerBis30;
            TageÜber30 = statistik.TageÜber30;
            LehrerÜber30 = statistik.LehrerÜber30;
            // Quotes are recomputed from the source's own values by the same rule as the setters:
            // a percentage with one decimal, or "n.def." when there are no positive net days.
            if (statistik.NettoUnterrichtsTage > 0)
            {
                QuoteMin1 = string.Format(FormatQuote, ((double)statistik.TageMin1 / (double)statistik.NettoUnterrichtsTage) * 100);
            }
            else { QuoteMin1 = "n.def."; }
            if (statistik.NettoUnterrichtsTage > 0)
            {
                QuoteBis3 = string.Format(FormatQuote, ((double)statistik.TageBis3 / (double)statistik.NettoUnterrichtsTage) * 100);
            }
            else { QuoteBis3 = "n.def."; }
            if (statistik.NettoUnterrichtsTage > 0)
            {
                QuoteBis30 = string.Format(FormatQuote, ((double)statistik.TageBis30 / (double)statistik.NettoUnterrichtsTage) * 100);
            }
            else { QuoteBis30 = "n.def."; }
            if (statistik.NettoUnterrichtsTage > 0)
            {
                QuoteÜber30 = string.Format(FormatQuote, ((double)statistik.TageÜber30 / (double)statistik.NettoUnterrichtsTage) * 100);
            }
            else { QuoteÜber30 = "n.def."; }

            Gruppenbezeichnung = statistik.Gruppenbezeichnung;
            // Assigned last, which turns on Prüfen for later edits; the constructor itself never
            // gets to run a check.
            StatistiktabelleList = statistik.StatistiktabelleList;
        }

        /// <summary>
        /// Creates the shared instance on the first call and returns the same one after that. Rows
        /// made by the copy constructor are separate objects, not this instance.
        /// </summary>
        public static StatistiktabelleViewModel Instance()
        {
            if (_instance == null)
            {
                _instance = new StatistiktabelleViewModel();
            }
            return _instance;
        }

        #endregion


        /// <summary>
        /// Resolves StatistiktabelleListViewModel.Instance() on every access instead of storing it.
        /// </summary>
        public StatistiktabelleListViewModel Container { get { return StatistiktabelleListViewModel.Instance(); } }

        #region Methods

        /// <summary>
        /// Creates a new StatistikManager for each call and passes all arguments through unchanged.
        /// Any exception is shown in a message box and not rethrown, so the caller gets no sign
        /// that it failed.
        /// </summary>
        public void AddStatistik(int schulnummer, int gruppe, int spalte, int anzahlLehrer, double tagesSumme, int nettoTage, double quote)
        {
            StatistikManager statistikManager = new StatistikManager();
            try
            {
                statistikManager.AddStatistik(schulnummer, gruppe, spalte, anzahlLehrer, tagesSumme, nettoTage, quote);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #endregion

        /// <summary>
        /// Static and initialized from StatistiktabelleListViewModel.Tabelle when this type is
        /// initialized. Arrays are reference types, so writes here go into that same array object,
        /// shared by all rows. It is indexed as [Gruppe, column].
        /// </summary>
        internal static int[,] Tabelle = StatistiktabelleListViewModel.Tabelle;
    }
}
