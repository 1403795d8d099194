/*
 * Builds a base calendar of every day from 1 December two years before the current year through 31
 * December of next year, each day tagged with a holiday kind, and derives cached per-teacher
 * copies that mark working days from the teacher's work-week records. These calendars drive the
 * sick-day figures: working days with holiday kind 0 inside a report, whether a new report only
 * continues an earlier one, and the next possible day after the last report. The base calendar and
 * holiday list are built lazily through the private constructor, and teacher calendars are built
 * on first request. The UpdateKrankheitstage overloads write the computed counts back to the
 * stored sick records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.Data;
using Obmelia.Data.OBMELIADataSetTableAdapters;
using Obmelia.Business.Common;
using System.Linq.Expressions;

namespace Obmelia.Business.Kalender
{
    public class Krankheitstage
    {
        #region Properties und Felder

        #region private static

        /// <summary>
        /// Both bounds are computed once, when the type is initialized, from the clock at that
        /// moment. For a current year Y the window runs from 1 December of Y-2 to 31 December of
        /// Y+1.
        /// </summary>
        private static DateTime _startKalender = new DateTime(DateTime.Now.Year-2, 12, 1);
        private static readonly DateTime EndeKalender = new DateTime(System.DateTime.Now.Year + 1, 12, 31);

        /// <summary>
        /// Holds one entry per window day in date order, with Arbeitstag always false. Teacher
        /// calendars copy from it.
        /// </summary>
        private static List<Kalendertag> _kalender;
        /// <summary>
        /// Holiday periods loaded by IsFerientag; null means they are loaded again on the next
        /// lookup.
        /// </summary>
        private static List<FerienZeitraum> _ferien;
        /// <summary>
        /// Static methods test this field and create the instance when it is null. Since creating
        /// it builds the base calendar, a non-null value means that calendar exists.
        /// </summary>
        private static Krankheitstage _instance;

        /// <summary>
        /// Keyed by teacher id; entries stay until reset, so changed working weeks are only seen
        /// after LehrerKalenderZurücksetzen, and changed holidays after BasisKalenderErstellen.
        /// </summary>
        private static readonly Dictionary<int, List<Kalendertag>> LehrerKalender = new Dictionary<int, List<Kalendertag>>();

        #endregion

        #endregion

        #region Konstruktoren
        /// <summary>
        /// Every caller constructs the instance only while this field is null, so this branch
        /// always runs on construction.
        /// </summary>
        private Krankheitstage()
        {
            if (_instance == null)
            {
                BasisKalenderErstellen();
            }
        }

        #endregion

        #region Methoden

        #region public static

        #region Datumsbestimmung und Kalendergeneration

        /// <summary>
        /// Berechnet die Anzahl der Kalendertage zwischen Beginn und Ende, beide Tage eingeschlossen.
        /// </summary>
        /// <param name="beginn">Beginndatum der Krankmeldung</param>
        /// <param name="ende">Enddatum der Krankmeldung</param>
        /// <returns>Anzahl der Kalendertage des Zeitraums</returns>
        public static int GetKrankheitstageGesamt(DateTime beginn, DateTime ende)
        {
            int tageGesamt = 0;

            try
            {
                // Both end days are counted: Monday to Friday of one week gives 4 + 1 = 5.
                // TimeSpan.Days drops partial days, and an end one day before the start gives 0.
                tageGesamt = (ende - beginn).Days + 1;
            }
            catch (Exception ex)
            {
            }
            return tageGesamt;
        }

        /// <summary>
        /// Setzt den Kalender des entsprechenden Lehrers zurück, und lässt ihn mit den neuesten Arbeitswochen neu erstellen.
        /// </summary>
        /// <param name="lehrerId"></param>
        public static void LehrerKalenderZurücksetzen(int lehrerId)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            // Teachers without a cached calendar are skipped, since their next lookup builds one
            // from current data anyway.
            if (!LehrerKalender.ContainsKey(lehrerId))
            {
                return;
            }

            LehrerKalender.Remove(lehrerId);
            LehrerKalenderErstellen(lehrerId);

        }

        /// <summary>
        /// Erstellt einen persönlichen Kalender des Lehrers anhand seiner Wochenarbeitstage.
        /// </summary>
        /// <param name="lehrerId"></param>
        private static void LehrerKalenderErstellen(int lehrerId)
        {
            // Maps each working date to the Id of the work-week record that made it a working day.
            Dictionary<DateTime, int> dictArbeitstage = new Dictionary<DateTime, int>();

            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            Lehrerstammdatum manager = new Lehrerstammdatum();

            // Only records overlapping the calendar window are used, and each is then clipped to
            // the window below.
            var queryWochenarbeitstage = from w in manager.GetWochenarbeitstageByLehrerstammdatum(lehrerId)
                                         where w.DatumEnde >= _startKalender && w.DatumBeginn <= EndeKalender
                                         select w;

            // Tage als Arbeitstage markieren
            foreach (Wochenarbeitstag wochenarbeitstag in queryWochenarbeitstage)
            {
                DateTime beginn = wochenarbeitstag.DatumBeginn;
                if (beginn < _startKalender)
                {
                    beginn = _startKalender;
                }
                DateTime ende = wochenarbeitstag.DatumEnde;
                if (ende > EndeKalender)
                {
                    ende = EndeKalender;
                }

                // When several records cover the same date, the first record enumerated that marks
                // that weekday wins, because later ones find the date already present. Sunday has
                // no case, so it never becomes a working day.
                for (var d = beginn; d <= ende; d = d.AddDays(1))
                {
                    switch (d.DayOfWeek)
                    {
                        case DayOfWeek.Monday:
                            if (wochenarbeitstag.Mo && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                        case DayOfWeek.Tuesday:
                            if (wochenarbeitstag.Di && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                        case DayOfWeek.Wednesday:
                            if (wochenarbeitstag.Mi && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                        case DayOfWeek.Thursday:
                            if (wochenarbeitstag.Do && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                        case DayOfWeek.Friday:
                            if (wochenarbeitstag.Fr && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                        case DayOfWeek.Saturday:
                            if (wochenarbeitstag.Sa && !dictArbeitstage.ContainsKey(d))
                            {
                                dictArbeitstage.Add(d, wochenarbeitstag.Id);
                            }
                            break;
                    }
                }
            }


            // Dates are matched to the base calendar's midnight dates by exact DateTime value.
            // Each teacher day copies the date, holiday kind and weekday from the base day, and
            // takes its working flag from the map above.
            var personalKalender = (from k in _kalender
                                    let istArbeitstag = dictArbeitstage.ContainsKey(k.Datum)
                                    where k.Datum >= _startKalender && k.Datum <= EndeKalender
                                    select new Kalendertag
                                    {
                                        Datum = k.Datum,
                                        Freiertag = (int)k.Freiertag,
                                        Wochentag = k.Wochentag,
                                        Arbeitstag = istArbeitstag,
                                        KrankheitstageId = 0
                                    }).ToList();

            // Add throws if this id already has an entry. For that reason
            // LehrerKalenderZurücksetzen removes the entry first, and PersKalender calls this only
            // when no entry exists.
            LehrerKalender.Add(lehrerId, personalKalender);
        }

        /// <summary>
        /// Gibt für einen Zeitraum einen persönlichen Kalender zurück
        /// </summary>
        /// <param name="lehrerId"></param>
        /// <param name="beginn"></param>
        /// <param name="ende"></param>
        /// <returns></returns>
        private static IEnumerable<Kalendertag> PersKalender(int lehrerId, DateTime beginn, DateTime ende)
        {
            List<Kalendertag> persKalender;
            // Returns a new list of the cached days from beginn to ende, both inclusive, and
            // builds and caches the teacher's calendar on the first request. Days outside the
            // window do not exist, so such ranges yield fewer days or none.
            if (LehrerKalender.TryGetValue(lehrerId, out persKalender))
            {
                return persKalender == null
                    ? null
                    : (from k in persKalender
                          where k.Datum >= beginn && k.Datum <= ende
                          select k).ToList();
            }
            else
            {
                LehrerKalenderErstellen(lehrerId);
                LehrerKalender.TryGetValue(lehrerId, out persKalender);

                return persKalender == null
                    ? null
                    : (from k in persKalender
                          where k.Datum >= beginn && k.Datum <= ende
                          select k).ToList();
            }
        }

        /// <summary>
        /// Is this Messsage a continuation (w/o neg. effect) of a last message?
        /// </summary>
        /// <param name="lehrerId"></param>
        /// <param name="endeVorherigeMeldung"></param>
        /// <param name="anfangNeueMeldung"></param>
        /// <returns></returns>
        public static bool IstFolgemeldung(int lehrerId, DateTime endeVorherigeMeldung, DateTime anfangNeueMeldung)
        {
            // A new report starting on the next day, the same day or earlier counts as a
            // continuation, without any calendar check.
            if ((anfangNeueMeldung - endeVorherigeMeldung).Days <= 1)
            {
                return true;
            }

            // Otherwise the days strictly between the two reports are checked, and any working day
            // with holiday kind 0 breaks the chain. Example: the old report ends Friday and the
            // new one starts Monday. The gap is Saturday and Sunday, so the result is true unless
            // the teacher works Saturdays and that Saturday has kind 0.
            var anzRelevanteTageZwischenMeldung = from t in PersKalender(lehrerId, endeVorherigeMeldung.AddDays(1), anfangNeueMeldung.AddDays(-1))
                                                  where t.Arbeitstag == true && t.Freiertag == 0
                                                  select t;

            return (anzRelevanteTageZwischenMeldung.Count() == 0);
        }


        #endregion

        #region Statistik

        /// <summary>
        /// Setzt die berechneten Krankheitstage aller Krankmeldungen des Lehrers zurück.
        /// </summary>
        /// <param name="lehrerId"></param>
        public static void UpdateKrankheitstage(int lehrerId)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            Lehrerstammdatum manager = new Lehrerstammdatum();

            foreach (Lehrerkrankheitstag lkt in manager.GetLehrerkrankheitstageByLehrerstammdatum(lehrerId))
            {
                // Every sick record of the teacher is stored with -1 in both computed counts, and
                // all other fields are kept as read.
                int anzRelevanteTage = -1;
                int anzZeitraum = -1;

                Lehrerkrankheitstag temp = new Lehrerkrankheitstag(
                        lkt.Id,
                        lkt.Schulnummer,
                        lkt.LehrerId,
                        lkt.AbwTage,
                        lkt.DatumBeginn,
                        lkt.DatumEnde,
                        lkt.AbwArt,
                        anzRelevanteTage,
                        anzZeitraum,
                        lkt.MassnahmenStatus,
                        lkt.PlausiStatus,
                        lkt.LfdNr
                    );

                manager.UpdateLehrerkrankheitstag(temp);
            }


        }

        /// <summary>
        /// Berechnet die Krankheitstage aller Krankmeldungen neu und speichert sie.
        /// </summary>
        public static void UpdateKrankheitstage()
        {
            Lehrerstammdatum manager = new Lehrerstammdatum();
            // All sick records are loaded in one bulk fill and updated one by one in memory.
            // BulkSaveLehrterkrankheitstag runs once, after the loop has processed every record.
            manager.BulkFillLehrerkrankheitstag();

            foreach (Lehrerkrankheitstag lkt in manager.LehrerkrankheitstagList)
            {
                // The stored relevant-day value is passed as the fallback, so records outside the
                // calendar window keep their previous count.
                int anzRelevanteTage = GetKrankheitstageStatistik(lkt.LehrerId, lkt.DatumBeginn, lkt.DatumEnde, lkt.PlausiRelevanteKrankheitstage);
                int anzZeitraum = GetKrankheitstageGesamt(lkt.DatumBeginn, lkt.DatumEnde);

                manager.BulkUpdateLehrterkrankheitstag(
                        lkt.Id,
                        lkt.Schulnummer,
                        lkt.LehrerId,
                        lkt.AbwTage,
                        lkt.DatumBeginn,
                        lkt.DatumEnde,
                        lkt.AbwArt,
                        anzRelevanteTage,
                        anzZeitraum,
                        lkt.MassnahmenStatus,
                        lkt.PlausiStatus,
                        lkt.LfdNr
                    );
            }

            manager.BulkSaveLehrterkrankheitstag();
        }

        /// <summary>
        /// Berechnet die für die Personalstatistiken relevanten Anzahl Krankheitstage.
        /// </summary>
        /// <param name="lehrerId">LehrerID</param>
        /// <param name="beginn">Startdatum</param>
        /// <param name="ende">Enddatum</param>
        /// <param name="alterWert">Wert, der außerhalb des Kalenderbereichs zurückgegeben wird</param>
        /// <returns>Anzahl nach Berücksichtigung von Arbeitstagen und Ferien</returns>
        public static int GetKrankheitstageStatistik(int lehrerId, DateTime beginn, DateTime ende, int alterWert)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            int anzahl = alterWert;

            // A span reaching outside the window would lose the days beyond it in the teacher
            // calendar, so the caller's previous value is returned unchanged.
            if (beginn < _startKalender || ende > EndeKalender)
            {
                return anzahl;
            }

            try
            {
                // Counts working days with holiday kind 0. Example: Monday to Friday for a teacher
                // working Monday to Friday gives 5, or 4 if Wednesday has a non-zero holiday kind.
                // On an exception the fallback value is kept.
                anzahl = (from k in PersKalender(lehrerId, beginn, ende)
                          where k.Arbeitstag && k.Freiertag == 0
                          select k).Count();
            }
            catch (Exception)
            { }

            return anzahl;
        }

        /// <summary>
        /// Uses the same count as GetKrankheitstageStatistik but has no window check. Days outside
        /// the window are simply not counted, and any failure gives 0.
        /// </summary>
        public static int GetNettoArbeitstage(int lehrerId, DateTime beginn, DateTime ende)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            int anzahl = 0;

            try
            {
                anzahl = (from k in PersKalender(lehrerId, beginn, ende)
                          where k.Arbeitstag && k.Freiertag == 0
                          select k).Count();
            }
            catch (Exception)
            { }

            return anzahl;
        }

        /// <summary>
        /// Bestimmt den nächsten Tag nach dem Ende der letzten Krankmeldung des Lehrers.
        /// </summary>
        /// <param name="lehrerId"></param>
        /// <param name="freieTageBerücksichtigen">Wenn gesetzt, wird der nächste Arbeitstag laut persönlichem Kalender gesucht</param>
        /// <returns></returns>
        public static DateTime GetNächsterTag(int lehrerId, bool freieTageBerücksichtigen)
        {
            Lehrerstammdatum manager = new Lehrerstammdatum();

            // Max over an empty DateTime sequence throws, so the teacher needs at least one sick
            // record.
            DateTime letztesEndeMeldung =
                (from l in manager.GetLehrerkrankheitstageByLehrerstammdatum(lehrerId)
                 select l.DatumEnde).Max();

            if (freieTageBerücksichtigen)
            {
                // Searches from the last end date up to today for the first working day after it
                // whose holiday kind is below 2, so kind 1 days qualify and higher kinds are
                // skipped. PersKalender includes the start day, and the date check below skips it.
                foreach (Kalendertag k in (from k in PersKalender(lehrerId, letztesEndeMeldung, DateTime.Today)
                                           where k.Arbeitstag && k.Freiertag < 2
                                           orderby k.Datum
                                           select k))
                {
                    if (k.Datum > letztesEndeMeldung)
                    {
                        return k.Datum;
                    }
                }
                // Returned when no such day exists, for example when the last report ends today or
                // later, or beyond the calendar window.
                return new DateTime(1900, 1, 1);
            }
            else
            {
                return letztesEndeMeldung.AddDays(1);
            }
        }

        /// <summary>
        /// Gibt Start und Endzeitpunkt der Gesamtarbeitszeit zurück.
        /// </summary>
        /// <param name="lehrerId"></param>
        /// <param name="beginn"></param>
        /// <param name="ende"></param>
        public static void Gesamtzeitraum(int lehrerId, out DateTime beginn, out DateTime ende)
        {
            // Both outputs keep the year-1900 value when loading fails or the teacher has no
            // work-week records, because Min then throws before either assignment.
            beginn = new DateTime(1900, 1, 1);
            ende = new DateTime(1900, 1, 1);

            try
            {
                Lehrerstammdatum manager = new Lehrerstammdatum();

                beginn = (from w in manager.GetWochenarbeitstageByLehrerstammdatum(lehrerId) select w.DatumBeginn).Min();
                ende = (from w in manager.GetWochenarbeitstageByLehrerstammdatum(lehrerId) select w.DatumEnde).Max();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Counts Monday-to-Friday base-calendar days with holiday kind 0, from vorherigesEnde
        /// inclusive up to beginn exclusive, and ignores teacher working weeks. The later date
        /// comes first. Example: a Friday vorherigesEnde and a Monday beginn give 1 if that Friday
        /// has kind 0.
        /// </summary>
        public static int DiffArbeitstage(DateTime beginn, DateTime vorherigesEnde)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            return (from k in _kalender
                    where k.Datum >= vorherigesEnde && k.Datum < beginn && k.Freiertag == 0 && k.Wochentag != DayOfWeek.Sunday && k.Wochentag != DayOfWeek.Saturday
                    select k).Count();
        }

        /// <summary>
        /// Counts Monday-to-Friday base-calendar days from beginn inclusive to ende exclusive whose
        /// holiday kind is exactly 1. Days of kind 0 or above 1 are not counted.
        /// </summary>
        public static int DiffArbeitstageOhneFreietage(DateTime beginn, DateTime ende)
        {
            if (_instance == null)
            {
                _instance = new Krankheitstage();
            }

            return (from k in _kalender
                    where k.Datum >= beginn && k.Datum < ende && k.Freiertag == 1 && k.Wochentag != DayOfWeek.Sunday && k.Wochentag != DayOfWeek.Saturday
                    select k).Count();
        }


        #endregion

        #endregion

        #region nicht ganz public

        public static void BasisKalenderErstellen()
        {
            // The loop runs to Days inclusive, so the last window day, 31 December of next year,
            // is added too.
            var tmp = EndeKalender - _startKalender;
            int ende = tmp.Days;


            if (_kalender == null)
            {
                _kalender = new List<Kalendertag>();
            }

            _kalender.Clear();

            // Clearing the holiday cache makes IsFerientag reload the holiday periods for the
            // rebuilt calendar. The teachers' calendars copy its days, so they are built anew on
            // their next use.
            _ferien = null;
            LehrerKalender.Clear();

            for (int a = 0; a <= ende; a++)
            {
                DateTime datum = _startKalender.AddDays(a);
                DayOfWeek wochentag = datum.DayOfWeek;
                int ferientag = IsFerientag(datum);

                Kalendertag ktag = new Kalendertag
                {
                    Datum = datum,
                    Freiertag = ferientag,
                    Wochentag = wochentag,
                    Arbeitstag = false
                };

                _kalender.Add(ktag);
            }
        }

        /// <summary>
        /// Berücksichtigt nicht die Ferienordnungen individueller Schulen!
        /// </summary>
        /// <param name="tag">zu testendes Datum</param>
        /// <returns>Art der Freizeit, 0 wenn der Tag in keinem Ferienzeitraum liegt</returns>
        private static int IsFerientag(DateTime tag)
        {
            if (_ferien == null)
            {
                // Fetches the holiday periods for the calendar window and keeps a copy of each in
                // the cache.
                var resultFerien = new FerienZeitraumManager().GetFerienZeitraeumeByZeitraum(_startKalender, EndeKalender);
                _ferien = new List<FerienZeitraum>();
                foreach (var ferienZeitraum in resultFerien)
                {
                    var tmpFerienZeitraum = new FerienZeitraum(
                        ferienZeitraum.Id,
                        ferienZeitraum.Schulnummer,
                        ferienZeitraum.Beginn,
                        ferienZeitraum.Ende,
                        ferienZeitraum.FreizeitArt,
                        ferienZeitraum.ID_Tabs,
                        ferienZeitraum.Beschreibung);
                    _ferien.Add(tmpFerienZeitraum);
                }
            }

            int result = 0;
            // Both bounds are inclusive. When periods overlap, the kind of the first one in load
            // order is returned.
            var ferienAktuell = _ferien.Where(f => f.Beginn <= tag && f.Ende >= tag).ToList();
            if (!ferienAktuell.Any()) return result;
            result = ferienAktuell.First().FreizeitArt;
            return result;
        }
        #endregion
        #endregion
    }
}
