using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.Data;
using Obmelia.Business.Common;
using Obmelia.Business.Catalogs;

namespace Obmelia.Business
{
    /// <summary>
    /// Zugriff auf die Lehrerstammdaten. Jede Änderung wird in die Historie geschrieben und in den
    /// Bewegungsdatenkatalogen (Kürzel, Rechtsverhältnis) nachgeführt.
    /// </summary>
    public class LehrerstammdatumManager
    {
        private static LehrerstammdatumManager _instance;

        /// <summary>
        /// Liste aller Lehrerstammdaten; wird bei jedem Zugriff neu geladen.
        /// </summary>
        public List<Lehrerstammdatum> LehrerstammdatumList
        {
            get { return GetLehrerstammdatumList(); }
        }

        /// <summary>
        /// Liste aller Lehrerstammdaten mit Status und Tageszählern für die Lehrerübersicht.
        /// </summary>
        public List<LehrerstammdatumMitStatus> LehrerstammdatumMitStatusList
        {
            get { return GetLehrerstammdatumMitStatusList(); }
        }

        /// <summary>
        /// Lazy singleton; not synchronised, so two threads could each create an instance.
        /// </summary>
        public static LehrerstammdatumManager Instance()
        {
            return _instance ?? (_instance = new LehrerstammdatumManager());
        }

        #region *** LEHRERSTAMMDATUM AKTIONEN ***

        /// <summary>
        /// Rückgabe eines Lehrerstammdatums.
        /// </summary>
        /// <param name="id">Lehrerstammdaten.Id</param>
        /// <returns>Lehrerstammdatum oder null, falls kein Ergebnis.</returns>
        public Lehrerstammdatum GetLehrerstammdatum(int id)
        {
            var l = new FactoryManager().GetLehrerstammdatumManager().FindByLehrerIdExt(id).FirstOrDefault(s => s.Id == id);
            return l == null ? null : ToLehrerstammdatum(l);
        }

        /// <summary>
        /// Neuen Lehrer anlegen; Kürzel und Rechtsverhältnis werden in die Kataloge übernommen.
        /// </summary>
        /// <returns>Die ID des neuen Lehrers.</returns>
        public int AddLehrerstammdatum(int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung, bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer)
        {
            FactoryManager fac = new FactoryManager();
            int retVal = fac.GetLehrerstammdatumManager().Add(schulnummer, lehrername, kuerzel, geburtsdatum, geschlecht_Id, rV_Id, paktnr, plausiFehler, hatGesundMeldung, hatBEM, hatFortzahlung, nettoUnterichtstage, stichtagsalter, personalnummer);

            Bewegungsdatenkataloge.AddKuerzel(retVal, kuerzel, lehrername);
            Bewegungsdatenkataloge.AddRV_Id(retVal, rV_Id);

            fac.GetHistorieManager().Add(Helper.GetHistorientext(retVal, " Lehrerstammdatensatz wurde hinzugefügt."), Bewegungsdatenkataloge.GetKuerzelVonId(retVal), (int)HistorieArt.Hinzufügen);
            return retVal;
        }

        /// <summary>
        /// Schreibt alle Stammdaten des Lehrers; ein geändertes Kürzel oder Rechtsverhältnis wird in
        /// den Katalogen ersetzt.
        /// </summary>
        public void UpdateLehrerstammdatum(Lehrerstammdatum l)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerstammdatumManager().Update(l.Id, l.Schulnummer, l.Lehrername, l.Kuerzel, l.Geburtsdatum, l.Geschlecht_Id, l.RV_Id, l.Paktnr, l.PlausiFehler, l.HatGesundMeldung, l.HatBEM, l.HatFortzahlung, l.NettoUnterichtstage, l.Stichtagsalter, l.Personalnummer);

            Bewegungsdatenkataloge.RemoveKuerzel(l.Id);
            Bewegungsdatenkataloge.AddKuerzel(l.Id, l.Kuerzel, l.Lehrername);
            Bewegungsdatenkataloge.RemoveRV_Id(l.Id);
            Bewegungsdatenkataloge.AddRV_Id(l.Id, l.RV_Id);

            fac.GetHistorieManager().Add(Helper.GetHistorientext(l.Id, " Lehrerstammdatensatz wurde geändert."), Bewegungsdatenkataloge.GetKuerzelVonId(l.Id), (int)HistorieArt.Änderung);
        }

        /// <summary>
        /// Löscht den Lehrer. Die Historie wird vor dem Entfernen aus den Katalogen geschrieben,
        /// damit sie das Kürzel noch enthält.
        /// </summary>
        public void DeleteLehrerstammdatum(int id)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetLehrerstammdatumManager().Delete(id);
            fac.GetHistorieManager().Add(Helper.GetHistorientext(id, " Lehrerstammdatensatz wurde gelöscht."), Bewegungsdatenkataloge.GetKuerzelVonId(id), (int)HistorieArt.Löschen);

            Bewegungsdatenkataloge.RemoveKuerzel(id);
            Bewegungsdatenkataloge.RemoveRV_Id(id);
        }

        /// <summary>
        /// Rückgabe eines Lehrerstammdatums mit Status und Tageszählern.
        /// </summary>
        public LehrerstammdatumMitStatus GetLehrerstammdatumMitStatusById(int id)
        {
            return ToLehrerstammdatumMitStatus(new FactoryManager().GetLehrerstammdatumMitStatusManager().FindStatusById(id));
        }

        /// <summary>
        /// Rückgabe einer Krankmeldung; Krankmeldungen werden über Lehrerstammdatum verwaltet.
        /// </summary>
        public Lehrerkrankheitstag GetLehrerkrankheitstagById(int id)
        {
            return new Lehrerstammdatum().GetLehrerkrankheitstageById(id);
        }

        #endregion

        #region *** PRIVATE ***

        private List<Lehrerstammdatum> GetLehrerstammdatumList()
        {
            var lehrerstammdatumList = new List<Lehrerstammdatum>();
            foreach (var l in new FactoryManager().GetLehrerstammdatumManager().FindAll())
            {
                lehrerstammdatumList.Add(ToLehrerstammdatum(l));
            }
            return lehrerstammdatumList;
        }

        private List<LehrerstammdatumMitStatus> GetLehrerstammdatumMitStatusList()
        {
            var lehrerstammdatumList = new List<LehrerstammdatumMitStatus>();
            foreach (var l in new FactoryManager().GetLehrerstammdatumMitStatusManager().FindAll())
            {
                lehrerstammdatumList.Add(ToLehrerstammdatumMitStatus(l));
            }
            return lehrerstammdatumList;
        }

        /// <summary>
        /// Geburtsdatum, PlausiFehler and the three flags are nullable in the data layer and read
        /// with .Value, as in Lehrerkrankheitstag.GetLehrerstammdatum.
        /// </summary>
        private static Lehrerstammdatum ToLehrerstammdatum(Data.Lehrerstammdatum l)
        {
            return new Lehrerstammdatum(l.Id, l.Schulnummer, l.Lehrername, l.Kuerzel, l.Geburtsdatum.Value, l.Geschlecht_Id, l.RV_Id, l.Paktnr, l.PlausiFehler.Value, l.HatGesundMeldung.Value, l.HatBEM.Value, l.HatFortzahlung.Value, l.NettoUnterichtstage, l.Stichtagsalter, l.Personalnummer);
        }

        /// <summary>
        /// The data layer names the two status fields in the plural (…tage), the business class in
        /// the singular (…tag).
        /// </summary>
        private static LehrerstammdatumMitStatus ToLehrerstammdatumMitStatus(Data.LehrerstammdatumMitStatus l)
        {
            return new LehrerstammdatumMitStatus(l.Id, l.Schulnummer, l.Lehrername, l.Kuerzel, l.Geburtsdatum, l.Geschlecht_Id, l.RV_Id, l.Paktnr, l.PlausiFehler, l.HatGesundMeldung, l.HatBEM, l.HatFortzahlung, l.NettoUnterichtstage, l.Stichtagsalter, l.Personalnummer,
                                                 l.PLStatusLehrerkrankheitstage, l.PLStatusWochenarbeitstage, l.KrankGesamttage, l.KrankArbeitstage, l.AnzahlKrankheitstage, l.AnzahlWochenarbeitstage, l.BEMrelevanteTage, l.EFZrelevanteTage, l.GMrelevanteTage, l.Krank, l.AnzahlOM, l.GMrelevanteTageBisHeute);
        }

        #endregion
    }
}
