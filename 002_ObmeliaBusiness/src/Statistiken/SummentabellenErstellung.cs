namespace Obmelia.Business.Statistiken
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Table layout is [group, column, value]. Value 0 is the teacher count, 1 the sick-day sum and
    /// 2 the net working days. Column 0 holds each group's totals.
    /// </summary>
    public class SummentabellenErstellung
    {
        private readonly int[,,] _tabelle;
        private readonly int[,] _lehrerId;
        private static int _anzahlGrKl;
        private static int _anzahlGruppen;
        private static int _schulnummer;
        /// <summary>
        /// These fields are static, so they are shared by all instances and overwritten by each
        /// constructor.
        /// </summary>
        private static DateTime _stichtag = DateTime.Today;
        private static DateTime _startTermin = DateTime.Today;
        private static DateTime _endTermin = DateTime.Today;

        public SummentabellenErstellung()
        {
            _stichtag = GetStichtag();
            // Adding 1 makes room for column index 0 next to columns 1 to maxGrkl.
            _anzahlGrKl = Statistikkataloge.GetAnzahlGrKl() + 1;
            _anzahlGruppen = Statistikkataloge.GetAnzahlGruppen();
            _startTermin = GetErhebungszeitraumBeginn();
            _endTermin = GetErhebungszeitraumEnde();

            // DatenAufbereiten writes group indices up to 8: 0 is everyone, 1–2 gender, 3–4 RV,
            // and 5–8 age class. The group catalog must therefore hold at least 9 entries.
            _tabelle = new int[_anzahlGruppen, _anzahlGrKl + 1, 3];

            // Stelle, in die zuletzt die LehrerId geschrieben wird für jede Tabelle
            // plus, für GruKl 0, Hilfsstelle um Netto einmalig zu erhöhen
            _lehrerId = new int[_anzahlGruppen, _anzahlGrKl + 1];
        }

        /// <summary>
        /// Erstellt die Statistiktabelle und löscht die vorherige Summentabelle.
        /// Einzig für die Statistikübersicht. Sie setzt Daten voraus.
        /// </summary>
        /// <param name="leereTabelle">Wenn wahr, dann werden aus der Statistik
        /// Nullen geschrieben.</param>
        public void SummentabelleErstellen(bool leereTabelle)
        {
            // With leereTabelle true the table stays all zero, and only zeros are stored.
            if (!leereTabelle)
            {
                DatenAufbereiten();
            }

            var statistikManager = new StatistikManager();
            // Old rows are deleted first so that rows from earlier runs do not remain.
            statistikManager.DeleteStatistiken();

            // Statistiktabelle erstellen
            for (var g = 0; g < _anzahlGruppen; g++)
            {
                for (var s = 0; s < _anzahlGrKl; s++)
                {
                    // Anzahl Lehrer
                    var anzahl = _tabelle[g, s, 0];

                    // Summe der Krankheitstage
                    double tagesSumme = Convert.ToDouble(_tabelle[g, s, 1]);

                    // Summe der NettoTage
                    var nettoTage = _tabelle[g, 0, 2];

                    // Net days always come from column 0, so every column's quote uses the group's
                    // total. For example, 30 sick days over 1500 net days gives a quote of 2.0.
                    var quote = 0.0;
                    if (nettoTage > 0)
                    {
                        quote = tagesSumme / nettoTage * 100;
                    }

                    // _schulnummer is taken from the first base row and stays 0 if there is no
                    // data.
                    statistikManager.AddStatistik(_schulnummer, g, s, anzahl, tagesSumme, nettoTage, quote);
                }
            }
        }

        /// <summary>
        /// Erstellt die Statistiktabelle für den Zwischenstatistiktest.
        /// </summary>
        public List<Statistik> TempSummentabelleErstellen()
        {
            DatenAufbereiten();
            var statistiken = new List<Statistik>();

            // Statistiktabelle erstellen
            for (var g = 0; g < _anzahlGruppen; g++)
            {
                for (var s = 0; s < _anzahlGrKl; s++)
                {
                    var statistik = new Statistik
                        {
                            Schulnummer = _schulnummer,
                            Gruppe = g,
                            Spalte = s,

                            // Anzahl Lehrer
                            AnzahlLehrer = _tabelle[g, s, 0],

                            // Summe der Krankheitstage
                            TagesSumme = Convert.ToDouble(_tabelle[g, s, 1]),

                            // Summe der NettoTage
                            NettoTage = _tabelle[g, 0, 2],

                            Quote = 0.0
                        };

                    if (statistik.NettoTage > 0)
                    {
                        statistik.Quote = statistik.TagesSumme / statistik.NettoTage * 100;
                    }

                    statistiken.Add(statistik);
                }
            }

            return statistiken;
        }

        /// <summary>
        /// Rechnet die Summenbasis in die Summentabelle um.
        /// </summary>
        private void DatenAufbereiten()
        {
            var summenbasisManager = new SummenbasisManager();
            // Sorting keeps each teacher's rows together. Net days and the teacher count are only
            // added on the first row, so a teacher split across positions would be counted twice.
            var summenbasis = from s in summenbasisManager.SummenbasisList
                              orderby s.Schulnummer, s.LehrerId
                              select s;

            int tmpLehrerId = 0;
            var grKl = 0;
            foreach (var summe in summenbasis)
            {

                // The value is static, so after the first run it keeps that school number.
                if (_schulnummer == 0)
                {
                    _schulnummer = summe.Schulnummer;
                }

                int netto;
                int addLehrer;

                if (summe.LehrerId != tmpLehrerId)
                {
                    tmpLehrerId = summe.LehrerId;
                    netto = Kalender.Krankheitstage.GetNettoArbeitstage(tmpLehrerId, _startTermin, _endTermin);
                    addLehrer = 1;

                    // The age class is set once per teacher, from the first row.
                    grKl = GetAGr(summe.Geburtsdatum);
                }
                else
                {
                    addLehrer = 0;
                    netto = 0;
                }

                AddValue(0, summe, netto, addLehrer, summe.LehrerId);

                // Only Geschlecht_Id 4 and 3 have groups. Other values fall into neither.
                if (summe.Geschlecht_Id == 4)
                {
                    AddValue(1, summe, netto, addLehrer, summe.LehrerId);
                }
                else if (summe.Geschlecht_Id == 3)
                {
                    AddValue(2, summe, netto, addLehrer, summe.LehrerId);
                }

                if (summe.RV_Id < 5)
                {
                    AddValue(3, summe, netto, addLehrer, summe.LehrerId);
                }
                else
                {
                    AddValue(4, summe, netto, addLehrer, summe.LehrerId);
                }

                // grKl is always between 5 and 8 here.
                AddValue(grKl, summe, netto, addLehrer, summe.LehrerId);
            }
        }

        /// <summary>
        /// Fügt Werte in die Statistiktabelle ein.
        /// </summary>
        /// <param name="gruppe">Die einzufügende Gruppe.</param>
        /// <param name="summe">Die einzufügende Summe, kann auch 0 sein.</param>
        /// <param name="nettotage">Die anzufügenden Nettotage.<c>0</c> falls der Lehrer
        /// bereits gezählt wurde.</param>
        /// <param name="countLehrer"><c>1</c> wenn der Lehrer erstmals gezählt wird,
        /// sonst <c>0</c>.</param>
        /// <param name="id">Die Lehrer-Id des Summenbasiswertes.</param>
        private void AddValue(int gruppe, Summenbasis summe, int nettotage, int countLehrer, int id)
        {
            // Addiere gesamte Netto Tage
            _tabelle[gruppe, 0, 2] += nettotage;

            // Addiere gesamte Anzahl Lehrer und Tagessumme in Gruppe 0
            _tabelle[gruppe, 0, 0] += countLehrer;
            // netto and countLehrer are nonzero only on a teacher's first row, so totals are not
            // counted twice.
            _tabelle[gruppe, 0, 1] += summe.KTage;

            // Lege vorsorglich Netto Tage am Feld [Gr ,1 ,2] ab,
            _tabelle[gruppe, 1, 2] += nettotage;

            // This maps the sick-day count to its duration column. Rows with 0 days reach only the
            // totals above.
            int kl = Statistikkataloge.GetGrKl(summe.KTage);

            // In Gruppe 1 AnzahlLehrer und Tagessumme (Gesamt) abhängig zu GrKl speichern
            if (summe.KTage > 0)
            {
                _tabelle[gruppe, 1, 2] = nettotage;

                // Remembering the last teacher per cell counts a teacher with several rows only
                // once in that column. This works because the rows are sorted by teacher.
                if (_lehrerId[gruppe, 1] != id)
                {
                    _tabelle[gruppe, 1, 0]++;
                    _lehrerId[gruppe, 1] = id;
                }

                _tabelle[gruppe, 1, 1] += summe.KTage;

                // Werte in die passende GrKl schreiben
                _tabelle[gruppe, kl, 2] = nettotage;

                if (_lehrerId[gruppe, kl] != id)
                {
                    _tabelle[gruppe, kl, 0]++;
                    _lehrerId[gruppe, kl] = id;
                }
                _tabelle[gruppe, kl, 1] += summe.KTage;
            }
        }

        /// <summary>
        /// Liefert das Datum des Stichtags.
        /// </summary>
        /// <returns><c>DateTime.Today</c>, falls keine Einstellung oder Stichtag oder
        /// Stichtag selbst.</returns>
        internal static DateTime GetStichtag()
        {
            var einstellungManager = new EinstellungManager();
            var einstellung = einstellungManager.EinstellungList.FirstOrDefault();

            // Only the first settings row is used. Without one, or with no date set, today is
            // used.
            return einstellung?.ErhebungsStichtag ?? DateTime.Today;
        }

        /// <summary>
        /// Liefert anhand des übergebenen Geburtsdatums eine AfGr-Verschlüsselung.
        /// </summary>
        /// <param name="geburtsdatum">Das Geburtsdatum des betroffenen Lehrers.</param>
        /// <returns>Die gewünschte AfGr.</returns>
        private static int GetAGr(DateTime geburtsdatum)
        {
            var alter = _stichtag.Year - geburtsdatum.Year;
            // If the birthday has not yet come by the Stichtag, one year is taken off. Someone
            // born 40 years before, but one day later in the year, counts as 39.
            if (_stichtag.AddYears(alter * -1) < geburtsdatum)
            {
                alter--;
            }

            // AfGr 0 liegt nicht vor! AfGr 5 ist die unter 36.
            if (alter < 36)
            {
                // The classes are: under 36 → 5, 36–45 → 6, 46–55 → 7, and 56 or over → 8.
                return 5;
            }

            if (alter < 46)
            {
                return 6;
            }

            if (alter < 56)
            {
                return 7;
            }

            return 8;
        }

        /// <summary>
        /// Ermittelt Anfangstag des zu betrachtenden Zeitraums.
        /// </summary>
        /// <returns>Beginndatum des Erhebungszeitraums, oder ersatzweise der 1. Januar des Vorjahres des Stichtags.</returns>
        public static DateTime GetErhebungszeitraumBeginn()
        {
            var einstellungManager = new EinstellungManager();
            var einstellung = einstellungManager.EinstellungList.FirstOrDefault();

            // The fallback is January 1 of the year before the Stichtag year.
            return einstellung?.ErhebungszeitraumBegin ?? new DateTime(GetStichtag().Year - 1, 1, 1);
        }

        /// <summary>
        /// Ermittelt Endtag des zu betrachtenden Zeitraums.
        /// </summary>
        /// <returns>Endedatum des Erhebungszeitraums, oder ersatzweise der 31. Dezember des Vorjahres des Stichtags.</returns>
        public static DateTime GetErhebungszeitraumEnde()
        {
            var einstellungManager = new EinstellungManager();
            var einstellung = einstellungManager.EinstellungList.FirstOrDefault();

            // The fallback is December 31 of the year before the Stichtag year.
            return einstellung?.ErhebungszeitraumEnde ?? new DateTime(GetStichtag().Year - 1, 12, 31);
        }
    }
}
