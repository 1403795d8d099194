/*
 * Holds one Lehrerstammdatum as a read-only record and, on the same class, offers add, update,
 * delete and read operations for Lehrerkrankheitstag and Wochenarbeitstag records. Each operation
 * creates its own FactoryManager, hands its arguments to the matching manager, and most writes
 * then add a history entry. That entry's text comes from Helper.GetHistorientext and its
 * abbreviation from the catalog lookup on the lehrerId. No operation reads the instance's own
 * properties; everything it uses arrives as arguments, so calls share no state. Every
 * Wochenarbeitstag write also calls LehrerKalenderZurücksetzen between the save and the history
 * entry; Lehrerkrankheitstag writes do not.
 */
using System;
using System.Collections.Generic;
using Obmelia.Data;
using Obmelia.Business.Common;


namespace Obmelia.Business
{
    /// <summary>
    /// Instances are either data holders filled by the constructor or plain entry points for the
    /// operations; an instance made with the empty constructor works just as well for the
    /// operations.
    /// </summary>
    public class Lehrerstammdatum
    {
        /// <summary>
        /// The scalar properties have private setters, so after construction only the
        /// fifteen-argument constructor can have set them.
        /// </summary>
        public int Id { get; private set; }
        public int Schulnummer { get; private set; }
        public string Lehrername { get; private set; }
        public string Kuerzel { get; private set; }
        public DateTime Geburtsdatum { get; private set; }
        public int Geschlecht_Id { get; private set; }
        public int RV_Id { get; private set; }
        public string Paktnr { get; private set; }
        public int PlausiFehler { get; private set; }
        public bool HatGesundMeldung { get; private set; }
        public bool HatBEM { get; private set; }
        public bool HatFortzahlung { get; private set; }
        public int NettoUnterichtstage { get; private set; }
        public byte Stichtagsalter { get; private set; }
        public string Personalnummer { get; private set; }
        /// <summary>
        /// Each read runs a new FindAll query and builds a new list, so two reads give two separate
        /// lists. The list holds every record FindAll returns and is not filtered by this
        /// instance's Id.
        /// </summary>
        public List<Lehrerkrankheitstag> Lehrerkrankheitstage { get { return GetLehrerkrankheitstage(); } }
        /// <summary>
        /// Like Lehrerkrankheitstage: a new FindAll query and a new list on every read, not
        /// filtered by Id.
        /// </summary>
        public List<Wochenarbeitstag> Wochenarbeitstage { get { return GetWochenarbeitstage(); } }


        #region *** KONSTRUKTOR ***
        /// <summary>
        /// Leaves every property at its default: 0 for the numbers, null for the strings, false for
        /// the flags and DateTime.MinValue for Geburtsdatum.
        /// </summary>
        public Lehrerstammdatum()
        { }

        /// <summary>
        /// Copies each argument into the property of the same name, in order, without checking any
        /// value.
        /// </summary>
        public Lehrerstammdatum(int id, int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung, bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer)
        {
            Id = id;
            Schulnummer = schulnummer;
            Lehrername = lehrername;
            Kuerzel = kuerzel;
            Geburtsdatum = geburtsdatum;
            Geschlecht_Id = geschlecht_Id;
            RV_Id = rV_Id;
            Paktnr = paktnr;
            PlausiFehler = plausiFehler;
            HatGesundMeldung = hatGesundMeldung;
            HatBEM = hatBEM;
            HatFortzahlung = hatFortzahlung;
            NettoUnterichtstage = nettoUnterichtstage;
            Stichtagsalter = stichtagsalter;
            Personalnummer = personalnummer;
        } 
        #endregion

        #region *** LEHRERKRANKHEITSTAG AKTIONEN ***
        /// <summary>
        /// Saves the new record first and writes the history entry only after Add returns. If Add
        /// throws, no history is written and the exception reaches the caller. The returned value
        /// is whatever the manager's Add returns.
        /// </summary>
        public int AddLehrterkrankheitstag(int schulnummer, int lehrerId, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
        {
            FactoryManager fac = new FactoryManager();
            int retVal = fac.GetLehrerkrankheitstagManager().Add(schulnummer, lehrerId, abwTage, datumBeginn, datumEnde, abwArt, plausiRelevanteKrankheitstage, massnahmenRelevanteKrankheitstage, massnahmenStatus, plausiStatus, lfdNr);
            // lehrerId here only picks the history text and abbreviation; the record itself got it
            // through Add.
            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Krankheitstag/-tage wurde(n) hinzugefügt."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Hinzufügen);
            return retVal;
        }

        /// <summary>
        /// The record is found by i.Id. i.LehrerId is not passed to the manager and is used only
        /// for the history entry.
        /// </summary>
        public void UpdateLehrerkrankheitstag(Lehrerkrankheitstag i)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().Update(i.Id, i.Schulnummer, i.AbwTage, i.DatumBeginn, i.DatumEnde, i.AbwArt, i.PlausiRelevanteKrankheitstage, i.MassnahmenRelevanteKrankheitstage, i.MassnahmenStatus, i.PlausiStatus, i.LfdNr);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(i.LehrerId, " Krankheitstag/-tage wurde(n) geändert/neu berechnet."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(i.LehrerId), (int)HistorieArt.Änderung);
        }

        /// <summary>
        /// Takes data-layer objects, not the business Lehrerkrankheitstag type, and passes the list
        /// through unchanged. It writes no history entry.
        /// </summary>
        public void UpdateLehrterkrankheitstagList(List<Obmelia.Data.Lehrerkrankheitstag> lehrerkrankheitstagList)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().UpdateList(lehrerkrankheitstagList);
        }

        /// <summary>
        /// Takes no arguments and writes no history entry; among the bulk methods only
        /// BulkSaveLehrterkrankheitstag writes one.
        /// </summary>
        public void BulkFillLehrerkrankheitstag()
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().BulkFill();
        }

        /// <summary>
        /// The lehrerId parameter is not passed to BulkUpdate. No history entry is written here;
        /// BulkSave logs the recalculation once.
        /// </summary>
        public void BulkUpdateLehrterkrankheitstag(int id, int schulnummer, int lehrerId, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().BulkUpdate(id, schulnummer, abwTage, datumBeginn, datumEnde, abwArt, plausiRelevanteKrankheitstage, massnahmenRelevanteKrankheitstage, massnahmenStatus, plausiStatus, lfdNr);
        }

        /// <summary>
        /// Returns whatever the manager's BulkSave reports. The recalculation is logged here once,
        /// as one global history line with "*" as the abbreviation.
        /// </summary>
        public int BulkSaveLehrterkrankheitstag()
        {
            FactoryManager fac = new FactoryManager();
            int retVal = fac.GetLehrerkrankheitstagManager().BulkSave();
            fac.GetHistorieManager().Add("Für alle Lehrkräfte wurden die Krankheitstage neu berechnet.", "*", (int)HistorieArt.Änderung);
            return retVal;
        }

        /// <summary>
        /// The record is deleted by id alone; lehrerId only feeds the history entry. The deletion
        /// runs before the history write, so a failing Delete leaves no history entry.
        /// </summary>
        public void DeleteLehrerkrankheitstag(int id, int lehrerId)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().Delete(id);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Krankheitstag/-tage wurde(n) gelöscht."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Löschen);
        }

        /// <summary>
        /// Passes the same fields as UpdateLehrerkrankheitstag, but to SetLfdNr, and writes no
        /// history entry.
        /// </summary>
        public void SetLfdNrLehrterkrankheitstag(Lehrerkrankheitstag i)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerkrankheitstagManager().SetLfdNr(i.Id, i.Schulnummer, i.AbwTage, i.DatumBeginn, i.DatumEnde, i.AbwArt, i.PlausiRelevanteKrankheitstage, i.MassnahmenRelevanteKrankheitstage, i.MassnahmenStatus, i.PlausiStatus, i.LfdNr);
        }

        /// <summary>
        /// Turns each data-layer record the manager finds into a business Lehrerkrankheitstag,
        /// casting each field explicitly. If nothing is found, the result is an empty list, not
        /// null.
        /// </summary>
        public List<Lehrerkrankheitstag> GetLehrerkrankheitstageByLehrerstammdatum(int id)
        {
            FactoryManager fac = new FactoryManager();
            List<Lehrerkrankheitstag> lehrerKrankheitstage = new List<Lehrerkrankheitstag>();
            foreach (Obmelia.Data.Lehrerkrankheitstag daoLehrerkrankheitstag in fac.GetLehrerkrankheitstagManager().FindByLehrerstammdatum(id))
            {
                lehrerKrankheitstage.Add(new Lehrerkrankheitstag(daoLehrerkrankheitstag.Id, (int)daoLehrerkrankheitstag.Schulnummer, (int)daoLehrerkrankheitstag.LehrerId, (int)daoLehrerkrankheitstag.AbwTage, (DateTime)daoLehrerkrankheitstag.DatumBeginn, (DateTime)daoLehrerkrankheitstag.DatumEnde, (int)daoLehrerkrankheitstag.AbwArt, (int)daoLehrerkrankheitstag.PlausiRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenStatus, (int)daoLehrerkrankheitstag.PlausiStatus, (int)daoLehrerkrankheitstag.LfdNr));
            }
            return lehrerKrankheitstage;
        }

        /// <summary>
        /// Converts the single record from Find. If Find returns null, the first field access
        /// throws a NullReferenceException.
        /// </summary>
        public Lehrerkrankheitstag GetLehrerkrankheitstageById(int id)
        {
            FactoryManager fac = new FactoryManager();
            Obmelia.Data.Lehrerkrankheitstag daoLehrerkrankheitstag = fac.GetLehrerkrankheitstagManager().Find(id);
            return new Lehrerkrankheitstag(daoLehrerkrankheitstag.Id, (int)daoLehrerkrankheitstag.Schulnummer, (int)daoLehrerkrankheitstag.LehrerId, (int)daoLehrerkrankheitstag.AbwTage, (DateTime)daoLehrerkrankheitstag.DatumBeginn, (DateTime)daoLehrerkrankheitstag.DatumEnde, (int)daoLehrerkrankheitstag.AbwArt, (int)daoLehrerkrankheitstag.PlausiRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenStatus, (int)daoLehrerkrankheitstag.PlausiStatus, (int)daoLehrerkrankheitstag.LfdNr);
        }

        /// <summary>
        /// Same result as Lehrerkrankheitstage: both call GetLehrerkrankheitstage, so each read
        /// runs a new FindAll query.
        /// </summary>
        public List<Lehrerkrankheitstag> LehrerkrankheitstagList { get { return GetLehrerkrankheitstage(); } }

        /// <summary>
        /// Backs both list properties. The mapping matches
        /// GetLehrerkrankheitstageByLehrerstammdatum field for field; only the query differs.
        /// </summary>
        private List<Lehrerkrankheitstag> GetLehrerkrankheitstage()
        {
            FactoryManager fac = new FactoryManager();
            List<Lehrerkrankheitstag> lehrerKrankheitstag = new List<Lehrerkrankheitstag>();
            foreach (Obmelia.Data.Lehrerkrankheitstag daoLehrerkrankheitstag in fac.GetLehrerkrankheitstagManager().FindAll())
            {
                lehrerKrankheitstag.Add(new Lehrerkrankheitstag(daoLehrerkrankheitstag.Id, (int)daoLehrerkrankheitstag.Schulnummer, (int)daoLehrerkrankheitstag.LehrerId, (int)daoLehrerkrankheitstag.AbwTage, (DateTime)daoLehrerkrankheitstag.DatumBeginn, (DateTime)daoLehrerkrankheitstag.DatumEnde, (int)daoLehrerkrankheitstag.AbwArt, (int)daoLehrerkrankheitstag.PlausiRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenRelevanteKrankheitstage, (int)daoLehrerkrankheitstag.MassnahmenStatus, (int)daoLehrerkrankheitstag.PlausiStatus, (int)daoLehrerkrankheitstag.LfdNr));
            }
            return lehrerKrankheitstag;
        } 
        #endregion

        #region *** WOCHENARBEITSTAG AKTIONEN ***
        /// <summary>
        /// The order is save, then LehrerKalenderZurücksetzen for lehrerId, then history. If the
        /// save throws, neither the reset nor the history entry happens. The return value is the
        /// manager's Add result.
        /// </summary>
        public int AddWochenarbeitstag(int schulnummer, int lehrerId, DateTime datumBeginn, DateTime datumEnde, bool mo, bool di, bool mi, bool don, bool fr, bool sa, int plausiStatus)
        {
            FactoryManager fac = new FactoryManager();
            int retVal = fac.GetWochenarbeitstagManager().Add(schulnummer, lehrerId, datumBeginn, datumEnde, mo, di, mi, don, fr, sa, plausiStatus);

            // Neuberechnung aller OM- oder U-Krankheitstage in diesem Zeitraum, die evtl. als RU oder OM aufgrund von
            // unterfachlichen Dienstverhältnisses oder nicht unterfachlichen Dienstverhältnisses markiert werden müssen
            Kalender.Krankheitstage.LehrerKalenderZurücksetzen(lehrerId);

            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Wochenarbeitstagszeitraum wurde hinzugefügt."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Hinzufügen);
            return retVal;
        }

        /// <summary>
        /// Saves the whole list in one AddList call, then resets the calendar once, for the
        /// lehrerId argument only. Entries in the list are not checked against that lehrerId, so a
        /// list for another id would reset the wrong calendar.
        /// </summary>
        public void AddWochenarbeitstagList(List<Obmelia.Data.Wochenarbeitstag> wochenarbeitstagList, int lehrerId)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetWochenarbeitstagManager().AddList(wochenarbeitstagList);

            // Neuberechnung in AddWochenarbeitstag (s. Anmerkung dort)
            Kalender.Krankheitstage.LehrerKalenderZurücksetzen(lehrerId);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Wochenarbeitstagszeiträume wurden hinzugefügt."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Hinzufügen);
        }

        /// <summary>
        /// Mirrors AddWochenarbeitstagList: one DeleteList call, one calendar reset for the given
        /// lehrerId, one history entry.
        /// </summary>
        public void DeleteWochenarbeitstagList(List<Obmelia.Data.Wochenarbeitstag> wochenarbeitstagList, int lehrerId)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetWochenarbeitstagManager().DeleteList(wochenarbeitstagList);

            // Neuberechnung in AddWochenarbeitstag (s. Anmerkung dort)
            Kalender.Krankheitstage.LehrerKalenderZurücksetzen(lehrerId);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Wochenarbeitstagszeiträume wurden gelöscht."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Löschen);
        }

        /// <summary>
        /// The manager finds the period by i.Id. The calendar reset and the history entry both use
        /// i.LehrerId, so that field must be set even though the manager call ignores it.
        /// </summary>
        public void UpdateWochenarbeitstag(Wochenarbeitstag i)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetWochenarbeitstagManager().Update(i.Id, i.Schulnummer, i.DatumBeginn, i.DatumEnde, i.Mo, i.Di, i.Mi, i.Do, i.Fr, i.Sa, i.PlausiStatus);

            // Neuberechnung in AddWochenarbeitstag (s. Anmerkung dort)
            Kalender.Krankheitstage.LehrerKalenderZurücksetzen(i.LehrerId);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(i.LehrerId, " Ein Wochenarbeitstagszeitraum wurde geändert."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(i.LehrerId), (int)HistorieArt.Änderung);
        }

        /// <summary>
        /// Deletes by id, then resets the calendar and writes history for lehrerId. These steps run
        /// in that order, so nothing after a failed Delete runs.
        /// </summary>
        public void DeleteWochenarbeitstag(int id, int lehrerId)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetWochenarbeitstagManager().Delete(id);

            // Neuberechnung in AddWochenarbeitstag (s. Anmerkung dort)
            Kalender.Krankheitstage.LehrerKalenderZurücksetzen(lehrerId);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(lehrerId, " Ein Wochenarbeitstagszeitraum wurde gelöscht."), Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId), (int)HistorieArt.Löschen);
        }

        /// <summary>
        /// LehrerId is passed without a cast, unlike the other fields. If Find returns null, the
        /// field access throws a NullReferenceException.
        /// </summary>
        public Wochenarbeitstag GetWochenarbeitstageById(int id)
        {
            FactoryManager fac = new FactoryManager();
            Obmelia.Data.Wochenarbeitstag i = fac.GetWochenarbeitstagManager().Find(id);
            return new Wochenarbeitstag(i.Id, (int)i.Schulnummer, i.LehrerId, (DateTime)i.DatumBeginn, (DateTime)i.DatumEnde, (bool)i.Mo, (bool)i.Di, (bool)i.Mi, (bool)i.Do, (bool)i.Fr, (bool)i.Sa, (int)i.PlausiStatus);
        }

        /// <summary>
        /// Returns the manager's scalar query result unchanged, including null, so callers must
        /// handle a missing value.
        /// </summary>
        public DateTime? GetLetztesVorherigesDatum(int lehrerId, DateTime neuerBebinn)
        {
            FactoryManager fac = new FactoryManager();
            return fac.GetWochenarbeitstagManager().ScalarQueryLetztesVorherigesDatum(lehrerId, neuerBebinn);
        }

        /// <summary>
        /// Same mapping as GetWochenarbeitstageById, applied to every record the query finds. If
        /// nothing is found, the result is an empty list.
        /// </summary>
        public List<Wochenarbeitstag> GetWochenarbeitstageByLehrerstammdatum(int id)
        {
            FactoryManager fac = new FactoryManager();
            List<Wochenarbeitstag> wochenarbeitstagList = new List<Wochenarbeitstag>();
            foreach (Obmelia.Data.Wochenarbeitstag i in fac.GetWochenarbeitstagManager().FindByLehrerstammdatum(id))
            {
                wochenarbeitstagList.Add(new Wochenarbeitstag(i.Id, (int)i.Schulnummer, i.LehrerId, (DateTime)i.DatumBeginn, (DateTime)i.DatumEnde, (bool)i.Mo, (bool)i.Di, (bool)i.Mi, (bool)i.Do, (bool)i.Fr, (bool)i.Sa, (int)i.PlausiStatus));
            }
            return wochenarbeitstagList;
        }

        /// <summary>
        /// Each read calls GetWochenarbeitstage, so it runs a new FindAll query and returns a new
        /// list.
        /// </summary>
        public List<Wochenarbeitstag> WochenarbeitstagList { get { return GetWochenarbeitstage(); } }

        /// <summary>
        /// Backs both Wochenarbeitstag list properties and returns all records without filtering by
        /// Id.
        /// </summary>
        private List<Wochenarbeitstag> GetWochenarbeitstage()
        {
            FactoryManager fac = new FactoryManager();
            List<Wochenarbeitstag> wochenarbeitstagList = new List<Wochenarbeitstag>();
            foreach (Obmelia.Data.Wochenarbeitstag i in fac.GetWochenarbeitstagManager().FindAll())
            {
                wochenarbeitstagList.Add(new Wochenarbeitstag(i.Id, (int)i.Schulnummer, i.LehrerId, (DateTime)i.DatumBeginn, (DateTime)i.DatumEnde, (bool)i.Mo, (bool)i.Di, (bool)i.Mi, (bool)i.Do, (bool)i.Fr, (bool)i.Sa, (int)i.PlausiStatus));
            }
            return wochenarbeitstagList;
        } 
        #endregion
    }
}
