using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.Business;
using Obmelia.Business.Catalogs;
using Obmelia.Business.Kalender;
using Obmelia.Ui.Common;

namespace Obmelia.Ui.Validations
{
    /// <summary>
    /// Plausibilitätsprüfung einer Lehrkraft mit ihren Krankheitszeiträumen und
    /// Wochenarbeitszeiträumen. Die Ergebnisse der letzten Prüfung bleiben in statischen
    /// Eigenschaften stehen, bis die nächste Prüfung sie ersetzt. Die Fehlercodes folgen
    /// Fehlerkatalog: Einer = Lehrerstammdaten (1 Fehler, 2 Hinweis), Zehner = Krankheitstage (10),
    /// Hunderter = Wochenarbeitstage (100).
    /// </summary>
    public static class Validate
    {
        #region Konstanten

        private const int FehlerStammdaten = 1;
        private const int HinweisStammdaten = 2;
        private const int FehlerKrankheitstage = 10;
        private const int FehlerWochenarbeitstage = 100;

        /// <summary>
        /// Ab mehr als 42 Tagen (sechs Wochen) werden BEM, Lohnfortzahlung und Gesundmeldung fällig.
        /// </summary>
        private const int Meldungsgrenze = 42;

        private const int Höchstalter = 80;

        #endregion

        #region Felder

        private static int _lehrerId;
        private static List<Fehler> _fehlerliste = new List<Fehler>();
        private static List<string> _fehlertexteStammdaten = new List<string>();
        private static Dictionary<int, List<string>> _fehlertexteKrankheitstage = new Dictionary<int, List<string>>();
        private static Dictionary<int, List<string>> _fehlertexteWochenarbeitstage = new Dictionary<int, List<string>>();
        private static Dictionary<int, string> _bezugKrankheitstage = new Dictionary<int, string>();
        private static Dictionary<int, string> _bezugWochenarbeitstage = new Dictionary<int, string>();

        #endregion

        #region Ergebnisse der letzten Prüfung

        /// <summary>
        /// Summe der drei Teilstatus der letzten Prüfung, z.B. 112.
        /// </summary>
        public static int FehlerStatusGesamt { get; private set; }

        /// <summary>
        /// 10, wenn ein Krankheitszeitraum der letzten Prüfung fehlerhaft ist, sonst 0.
        /// </summary>
        public static int FehlerStatusKrankheitstage { get; private set; }

        /// <summary>
        /// 100, wenn ein Wochenarbeitszeitraum der letzten Prüfung fehlerhaft ist, sonst 0.
        /// </summary>
        public static int FehlerStatusWochenarbeitstage { get; private set; }

        /// <summary>
        /// Kalendertage des Krankheitszeitraums, den die letzte Prüfung neu berechnet hat: unter den
        /// geänderten der zuletzt angelegte (höchste Id), ohne Änderung der zuletzt angelegte überhaupt.
        /// </summary>
        public static int GesamtKrankheitstage { get; private set; }

        /// <summary>
        /// Für die Statistik relevante Arbeitstage desselben Krankheitszeitraums.
        /// </summary>
        public static int StatistikrelevanteKrankheitstage { get; private set; }

        /// <summary>
        /// Für die Maßnahmen (BEM, Lohnfortzahlung, Gesundmeldung) relevante Tage desselben
        /// Krankheitszeitraums.
        /// </summary>
        public static int MaßnahmenrelevanteKrankheitstage { get; private set; }

        /// <summary>
        /// Die Fehler der letzten Prüfung.
        /// </summary>
        public static List<Fehler> Fehlerliste
        {
            get { return _fehlerliste; }
        }

        #endregion

        #region Prüfung

        /// <summary>
        /// Prüft die Lehrkraft mit ihren Zeiträumen und gibt den Gesamtstatus zurück. Ohne Listen
        /// werden die gespeicherten Zeiträume geprüft. bezug -1 prüft nur; jeder andere Wert
        /// berechnet die Tage der Krankheitszeiträume neu und speichert Tage, laufende Nummern und
        /// Prüfstatus, die sich geändert haben.
        /// </summary>
        public static int Lehrerprüfung(Lehrerstammdatum lehrer, List<Lehrerkrankheitstag> lehrerkrankheitstage, List<Wochenarbeitstag> wochenarbeitstage, int bezug)
        {
            Lehrerstammdatum lehrerstamm = new Lehrerstammdatum();
            if (lehrerkrankheitstage == null)
            {
                lehrerkrankheitstage = lehrerstamm.GetLehrerkrankheitstageByLehrerstammdatum(lehrer.Id);
            }
            if (wochenarbeitstage == null)
            {
                wochenarbeitstage = lehrerstamm.GetWochenarbeitstageByLehrerstammdatum(lehrer.Id);
            }

            _lehrerId = lehrer.Id;
            _fehlerliste = new List<Fehler>();
            _fehlertexteStammdaten = new List<string>();
            _fehlertexteKrankheitstage = new Dictionary<int, List<string>>();
            _fehlertexteWochenarbeitstage = new Dictionary<int, List<string>>();
            _bezugKrankheitstage = new Dictionary<int, string>();
            _bezugWochenarbeitstage = new Dictionary<int, string>();

            bool speichern = bezug >= 0;

            int statusStammdaten = PrüfungStammdaten(lehrer, wochenarbeitstage);
            int statusWochenarbeitstage = PrüfungWochenarbeitstage(lehrer, wochenarbeitstage, speichern);
            int statusKrankheitstage = PrüfungKrankheitstage(lehrer, lehrerkrankheitstage, wochenarbeitstage, speichern);

            FehlerStatusKrankheitstage = statusKrankheitstage;
            FehlerStatusWochenarbeitstage = statusWochenarbeitstage;
            FehlerStatusGesamt = statusStammdaten + statusKrankheitstage + statusWochenarbeitstage;

            // In den Lehrerstammdaten wird nur deren eigener Status gespeichert; die Status der
            // Zeiträume stehen in deren Datensätzen.
            if (speichern && lehrer.PlausiFehler != statusStammdaten)
            {
                new Obmelia.Data.FactoryManager().GetLehrerstammdatumManager().Update(lehrer.Id, lehrer.Schulnummer, lehrer.Lehrername, lehrer.Kuerzel,
                    lehrer.Geburtsdatum, lehrer.Geschlecht_Id, lehrer.RV_Id, lehrer.Paktnr, statusStammdaten, lehrer.HatGesundMeldung, lehrer.HatBEM,
                    lehrer.HatFortzahlung, lehrer.NettoUnterichtstage, lehrer.Stichtagsalter, lehrer.Personalnummer);
            }

            return FehlerStatusGesamt;
        }

        /// <summary>
        /// Stammdaten: Name, Kürzel, Geschlecht, Rechtsverhältnis und Geburtsdatum sind Fehler,
        /// fehlende Wochenarbeitstage ein Hinweis.
        /// </summary>
        private static int PrüfungStammdaten(Lehrerstammdatum lehrer, List<Wochenarbeitstag> wochenarbeitstage)
        {
            List<string> fehler = new List<string>();

            if (String.IsNullOrWhiteSpace(lehrer.Lehrername))
            {
                fehler.Add("Der Name muss angegeben werden.");
            }

            if (String.IsNullOrWhiteSpace(lehrer.Kuerzel))
            {
                fehler.Add("Das Lehrerkürzel muss angegeben werden.");
            }
            else if (Bewegungsdatenkataloge.GetNameVonKuerzel(lehrer.Kuerzel, lehrer.Id) != "-")
            {
                fehler.Add("Das Kürzel wird bereits bei Namen " + Bewegungsdatenkataloge.GetNameVonKuerzel(lehrer.Kuerzel, lehrer.Id) + " verwendet.");
            }

            if (lehrer.Geschlecht_Id == 0 || Stammdatenkataloge.GetGeschlecht(lehrer.Geschlecht_Id) == "ungültig")
            {
                fehler.Add("Das Geschlecht muss angegeben werden.");
            }

            if (lehrer.RV_Id == 0 || Stammdatenkataloge.GetRechtsverhältnis(lehrer.RV_Id) == "ungültig")
            {
                fehler.Add("Das Rechtsverhältnis muss angegeben werden.");
            }

            if (lehrer.Geburtsdatum.Year < 1900)
            {
                fehler.Add("Ungültiges Geburtsdatum");
            }
            else if (lehrer.Geburtsdatum < DateTime.Today.AddYears(-Höchstalter))
            {
                fehler.Add("Das Alter der Lehrkraft ist über 80 Jahre");
            }

            foreach (string text in fehler)
            {
                AddFehler(lehrer, lehrer.Id, text, "Lehrerstammdaten");
                _fehlertexteStammdaten.Add(text);
            }

            if (fehler.Count > 0)
            {
                return FehlerStammdaten;
            }

            // Ohne Wochenarbeitstage zählt kein Krankheitstag für die Statistik.
            if (wochenarbeitstage.Count == 0)
            {
                string hinweis = "Für die Lehrkraft sind keine Wochenarbeitstage erfasst.";
                AddFehler(lehrer, lehrer.Id, hinweis, "Lehrerstammdaten");
                _fehlertexteStammdaten.Add(hinweis);
                return HinweisStammdaten;
            }

            return 0;
        }

        /// <summary>
        /// Wochenarbeitszeiträume: Ende vor Beginn, kein Arbeitstag, Überschneidungen und, wenn die
        /// Kontinuitätsprüfung eingeschaltet ist, Lücken zum vorherigen Zeitraum.
        /// </summary>
        private static int PrüfungWochenarbeitstage(Lehrerstammdatum lehrer, List<Wochenarbeitstag> wochenarbeitstage, bool speichern)
        {
            int status = 0;
            List<Wochenarbeitstag> sortiert = wochenarbeitstage.OrderBy(w => w.DatumBeginn).ToList();

            for (int i = 0; i < sortiert.Count; i++)
            {
                Wochenarbeitstag w = sortiert[i];
                List<string> fehler = new List<string>();

                if (w.DatumEnde < w.DatumBeginn)
                {
                    fehler.Add("Das Ende des Zeitraums liegt vor dem Beginn.");
                }

                if (!(w.Mo || w.Di || w.Mi || w.Do || w.Fr || w.Sa))
                {
                    fehler.Add("Es ist kein Wochenarbeitstag ausgewählt.");
                }

                if (sortiert.Any(a => a.Id != w.Id && a.DatumBeginn <= w.DatumEnde && a.DatumEnde >= w.DatumBeginn))
                {
                    fehler.Add("Der Zeitraum überschneidet sich mit einem anderen Wochenarbeitszeitraum.");
                }

                if (GlobaleEinstellungen.Kontinuitätsprüfung && i > 0 && sortiert[i - 1].DatumEnde.AddDays(1) < w.DatumBeginn)
                {
                    fehler.Add("Zwischen diesem und dem vorherigen Wochenarbeitszeitraum liegt eine Lücke.");
                }

                string bezugText = "Wochenarbeitszeitraum " + w.DatumBeginn.ToString("dd.MM.yyyy") + " - " + w.DatumEnde.ToString("dd.MM.yyyy");
                _bezugWochenarbeitstage[w.Id] = bezugText;
                _fehlertexteWochenarbeitstage[w.Id] = fehler;
                foreach (string text in fehler)
                {
                    AddFehler(lehrer, w.Id, text, bezugText);
                }

                int plausiStatus = fehler.Count > 0 ? FehlerWochenarbeitstage : 0;
                if (plausiStatus != 0)
                {
                    status = FehlerWochenarbeitstage;
                }

                if (speichern && w.PlausiStatus != plausiStatus)
                {
                    new Obmelia.Data.FactoryManager().GetWochenarbeitstagManager().Update(w.Id, w.Schulnummer, w.DatumBeginn, w.DatumEnde,
                        w.Mo, w.Di, w.Mi, w.Do, w.Fr, w.Sa, plausiStatus);
                }
            }

            return status;
        }

        /// <summary>
        /// Krankheitszeiträume: Ende vor Beginn, Jahreswechsel, Überschneidungen, Tage außerhalb der
        /// Wochenarbeitszeiträume und eine für das Rechtsverhältnis unzulässige Abwesenheitsart.
        /// Beim Speichern werden die Tage über den Kalender neu berechnet und Folgemeldungen unter
        /// einer laufenden Nummer zusammengefasst.
        /// </summary>
        private static int PrüfungKrankheitstage(Lehrerstammdatum lehrer, List<Lehrerkrankheitstag> lehrerkrankheitstage, List<Wochenarbeitstag> wochenarbeitstage, bool speichern)
        {
            int status = 0;
            List<Lehrerkrankheitstag> sortiert = lehrerkrankheitstage.OrderBy(k => k.DatumBeginn).ThenBy(k => k.Id).ToList();
            List<Obmelia.Data.Lehrerkrankheitstag> geändert = new List<Obmelia.Data.Lehrerkrankheitstag>();
            bool rvGültig = Stammdatenkataloge.GetRechtsverhältnis(lehrer.RV_Id) != "ungültig";
            int lfdNr = 0;
            DateTime vorherigesEnde = DateTime.MinValue;
            int berechnetId = -1;
            bool berechnetGeändert = false;

            foreach (Lehrerkrankheitstag k in sortiert)
            {
                List<string> fehler = new List<string>();

                if (k.DatumEnde < k.DatumBeginn)
                {
                    fehler.Add("Das Ende des Zeitraums liegt vor dem Beginn.");
                }
                else if (k.DatumBeginn.Year != k.DatumEnde.Year)
                {
                    fehler.Add("Der Zeitraum geht über einen Jahreswechsel und muss geteilt werden.");
                }

                if (sortiert.Any(a => a.Id != k.Id && a.DatumBeginn <= k.DatumEnde && a.DatumEnde >= k.DatumBeginn))
                {
                    fehler.Add("Der Zeitraum überschneidet sich mit einem anderen Krankheitszeitraum.");
                }

                if (k.DatumEnde >= k.DatumBeginn)
                {
                    for (DateTime d = k.DatumBeginn.Date; d <= k.DatumEnde.Date; d = d.AddDays(1))
                    {
                        if (!wochenarbeitstage.Any(w => w.DatumBeginn.Date <= d && w.DatumEnde.Date >= d))
                        {
                            fehler.Add("Der Zeitraum liegt außerhalb der erfassten Wochenarbeitszeiträume.");
                            break;
                        }
                    }
                }

                if (Stammdatenkataloge.GetAbwesenheitsart(k.AbwArt) == "ungültig")
                {
                    fehler.Add("Die Abwesenheitsart muss angegeben werden.");
                }
                else if (rvGültig && !Stammdatenkataloge.GetAbwesenheitsartList(lehrer.RV_Id).Any(g => g.ID == k.AbwArt))
                {
                    fehler.Add("Die Abwesenheitsart ist für das Rechtsverhältnis der Lehrkraft nicht zulässig.");
                }

                string bezugText = "Krankheitszeitraum " + k.DatumBeginn.ToString("dd.MM.yyyy") + " - " + k.DatumEnde.ToString("dd.MM.yyyy");
                _bezugKrankheitstage[k.Id] = bezugText;
                _fehlertexteKrankheitstage[k.Id] = fehler;
                foreach (string text in fehler)
                {
                    AddFehler(lehrer, k.Id, text, bezugText);
                }

                int plausiStatus = fehler.Count > 0 ? FehlerKrankheitstage : 0;
                if (plausiStatus != 0)
                {
                    status = FehlerKrankheitstage;
                }

                if (!speichern)
                {
                    continue;
                }

                // Eine Folgemeldung behält die laufende Nummer der vorherigen Meldung.
                if (lfdNr == 0 || !Krankheitstage.IstFolgemeldung(lehrer.Id, vorherigesEnde, k.DatumBeginn))
                {
                    lfdNr++;
                }
                if (k.DatumEnde > vorherigesEnde)
                {
                    vorherigesEnde = k.DatumEnde;
                }

                int gesamt = Krankheitstage.GetKrankheitstageGesamt(k.DatumBeginn, k.DatumEnde);
                int statistik = Krankheitstage.GetKrankheitstageStatistik(lehrer.Id, k.DatumBeginn, k.DatumEnde, k.PlausiRelevanteKrankheitstage);

                bool zeitraumGeändert = k.AbwTage != gesamt || k.PlausiRelevanteKrankheitstage != statistik || k.MassnahmenRelevanteKrankheitstage != gesamt
                    || k.PlausiStatus != plausiStatus || k.LfdNr != lfdNr;

                if (zeitraumGeändert ? (!berechnetGeändert || k.Id > berechnetId) : (!berechnetGeändert && k.Id > berechnetId))
                {
                    berechnetId = k.Id;
                    berechnetGeändert = zeitraumGeändert;
                    GesamtKrankheitstage = gesamt;
                    StatistikrelevanteKrankheitstage = statistik;
                    MaßnahmenrelevanteKrankheitstage = gesamt;
                }

                if (zeitraumGeändert)
                {
                    geändert.Add(new Obmelia.Data.Lehrerkrankheitstag
                    {
                        Id = k.Id,
                        Schulnummer = k.Schulnummer,
                        LehrerId = k.LehrerId,
                        AbwTage = gesamt,
                        DatumBeginn = k.DatumBeginn,
                        DatumEnde = k.DatumEnde,
                        AbwArt = k.AbwArt,
                        PlausiRelevanteKrankheitstage = statistik,
                        MassnahmenRelevanteKrankheitstage = gesamt,
                        MassnahmenStatus = k.MassnahmenStatus,
                        PlausiStatus = plausiStatus,
                        LfdNr = lfdNr
                    });
                }
            }

            if (geändert.Count > 0)
            {
                new Lehrerstammdatum().UpdateLehrterkrankheitstagList(geändert);
            }

            return status;
        }

        private static void AddFehler(Lehrerstammdatum lehrer, int bezugId, string text, string bezugText)
        {
            _fehlerliste.Add(new Fehler(lehrer.Id, lehrer.Lehrername, lehrer.Kuerzel, bezugId, text, bezugText, _fehlerliste.Count + 1));
        }

        #endregion

        #region Fehlertexte

        /// <summary>
        /// Prüft die gespeicherten Daten der Lehrkraft, ohne etwas zu speichern, und gibt alle
        /// Fehlertexte zurück.
        /// </summary>
        public static string GetGesamtfehler(int lehrerId)
        {
            Lehrerstammdatum lehrer = new LehrerstammdatumManager().GetLehrerstammdatum(lehrerId);
            Lehrerprüfung(lehrer, null, null, -1);
            return GetGesamtfehlertext(lehrerId);
        }

        /// <summary>
        /// Alle Fehlertexte der letzten Prüfung, eine Zeile je Fehler mit seinem Bezug; leer, wenn
        /// zuletzt eine andere Lehrkraft geprüft wurde.
        /// </summary>
        public static string GetGesamtfehlertext(int lehrerId)
        {
            if (lehrerId != _lehrerId)
            {
                return "";
            }
            return String.Join(Environment.NewLine, _fehlerliste.Select(f => f.BezugText + ": " + f.Fehlertext));
        }

        /// <summary>
        /// Fehlertexte eines Krankheitszeitraums aus der letzten Prüfung.
        /// </summary>
        public static string GetFehlertextKrankheitstage(int lehrerId, int id)
        {
            return GetFehlertext(lehrerId, id, _fehlertexteKrankheitstage);
        }

        /// <summary>
        /// Fehlertexte eines Wochenarbeitszeitraums aus der letzten Prüfung.
        /// </summary>
        public static string GetFehlertextWochenarbeitstage(int lehrerId, int id)
        {
            return GetFehlertext(lehrerId, id, _fehlertexteWochenarbeitstage);
        }

        private static string GetFehlertext(int lehrerId, int id, Dictionary<int, List<string>> fehlertexte)
        {
            List<string> texte;
            if (lehrerId != _lehrerId || !fehlertexte.TryGetValue(id, out texte))
            {
                return "";
            }
            return String.Join(Environment.NewLine, texte);
        }

        #endregion

        #region Meldungen und Datensätze

        /// <summary>
        /// Liest die für BEM, Lohnfortzahlung und Gesundmeldung relevanten Tage und die Anzahl der
        /// Krankheits- und Wochenarbeitszeiträume der Lehrkraft.
        /// </summary>
        public static void BerechnungMeldungstageUndDatensätze(int lehrerId, out int bemTage, out int efzTage, out int gmTage, out int gmTageBisHeute, out int anzahlKrankheitstage, out int anzahlWochenarbeitstage)
        {
            bemTage = BEMRelevantManager.Instance().GetBEMTage(lehrerId);
            efzTage = EFZRelevantManager.Instance().GetEFZTage(lehrerId);

            LehrerstammdatumMitStatus status = new LehrerstammdatumManager().GetLehrerstammdatumMitStatusById(lehrerId);
            gmTage = status.GMrelevanteTage;
            gmTageBisHeute = status.GMrelevanteTageBisHeute;

            BerechnungDatensätze(lehrerId, out anzahlKrankheitstage, out anzahlWochenarbeitstage);
        }

        /// <summary>
        /// Anzahl der gespeicherten Krankheits- und Wochenarbeitszeiträume der Lehrkraft.
        /// </summary>
        public static void BerechnungDatensätze(int lehrerId, out int anzahlKrankheitstage, out int anzahlWochenarbeitstage)
        {
            Lehrerstammdatum lehrerstamm = new Lehrerstammdatum();
            anzahlKrankheitstage = lehrerstamm.GetLehrerkrankheitstageByLehrerstammdatum(lehrerId).Count;
            anzahlWochenarbeitstage = lehrerstamm.GetWochenarbeitstageByLehrerstammdatum(lehrerId).Count;
        }

        /// <summary>
        /// Meldestatus aus den relevanten Tagen: BEM ab mehr als 42 Tagen oder ab mehr als der
        /// eingestellten Zahl BEMabTage, Lohnfortzahlung und Gesundmeldung ab mehr als 42 Tagen.
        /// 1 LFZ, 2 BEM, 3 BEM+LFZ, 4 BEM nur nach BEMabTage, 5 BEM+LFZ+GM, 6 BEM+GM, 7 GM,
        /// 8 LFZ+GM, 0 keine Meldung.
        /// </summary>
        public static int GetMeldungStatus(int bemTage, int efzTage, int gmTage, int bemAbTage)
        {
            bool bemNachGrenze = bemTage > Meldungsgrenze;
            bool bem = bemNachGrenze || (bemAbTage > 0 && bemTage > bemAbTage);
            bool efz = efzTage > Meldungsgrenze;
            bool gm = gmTage > Meldungsgrenze;

            if (bem && efz && gm) return 5;
            if (bem && efz) return 3;
            if (bem && gm) return 6;
            if (efz && gm) return 8;
            if (bem) return bemNachGrenze ? 2 : 4;
            if (efz) return 1;
            if (gm) return 7;
            return 0;
        }

        #endregion
    }
}
