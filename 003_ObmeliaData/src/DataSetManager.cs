/*
 * Maps between the OBMELIADataSet tables, reached through generated table adapters, and plain
 * entity objects used by the rest of the program. A few counts and lists are also sent as fixed
 * SQL over OleDb. A caller takes an IDataManager and asks it for a per-table manager. Most manager
 * methods build a fresh OBMELIADataSet, fill the table they need, and copy row fields into
 * entities, or copy entity values into rows and write them back with the adapter's Update. Writes
 * follow a load, change, Update order, so a row has to be in memory before it can be edited or
 * deleted. The only state kept between calls is the static bulk context of
 * LehrerkrankheitstagManager, which needs BulkFill, then any BulkUpdate calls, then BulkSave.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace Obmelia.Data
{
    #region DataSetManager
    /// <summary>
    /// A factory that gives out one new, stateless manager per call. Each manager opens its own
    /// OBMELIADataSet for every operation, except the absence bulk methods, which share a static
    /// context.
    /// </summary>
    internal class DataSetManager : IDataManager
    {

        #region Constructors
        /// <summary>
        /// Holds no fields. All the work happens in the nested managers that the Get methods below
        /// create.
        /// </summary>
        public DataSetManager()
        {
        }
        #endregion Constructors

        #region Methods (IDataManager)
        /// <summary>
        /// These are explicit interface implementations, so the Get methods can only be reached
        /// through an IDataManager reference. Each call returns a new manager. No manager has
        /// instance fields, so keeping one instance or asking for a new one behaves the same.
        /// </summary>
        ILehrerstammdatumManager IDataManager.GetLehrerstammdatumManager()
        {
            return new LehrerstammdatumManager();
        }

        ILehrerstammdatumMitStatusManager IDataManager.GetLehrerstammdatumMitStatusManager()
        {
            return new LehrerstammdatumMitStatusManager();
        }

        /// <summary>
        /// Every LehrerkrankheitstagManager handed out here shares one static bulk context.
        /// BulkFill on one instance and BulkSave on another therefore act on the same loaded table.
        /// </summary>
        ILehrerkrankheitstagManager IDataManager.GetLehrerekrankheitstagManager()
        {
            return new LehrerkrankheitstagManager();
        }

        IWochenarbeitstagManager IDataManager.GetWochenarbeitstagManager()
        {
            return new WochenarbeitstagManager();
        }

        IBenutzerManager IDataManager.GetBenutzerManager()
        {
            return new BenutzerManager();
        }

        IEinstellungManager IDataManager.GetEinstellungManager()
        {
            return new EinstellungManager();
        }

        IImportManager IDataManager.GetImportManager()
        {
            return new ImportManager();
        }

        ISchuleManager IDataManager.GetSchuleManager()
        {
            return new SchuleManager();
        }

        IFerienZeitraumManager IDataManager.GetFerienZeitraumManager()
        {
            return new FerienZeitraumManager();
        }

        IFreizeitArtManager IDataManager.GetFreizeitArtManager()
        {
            return new FreizeitArtManager();
        }

        IFerienZeitRaumAllgemeinManager IDataManager.GetFerienZeitRaumAllgemeinManager()
        {
            return new FerienZeitRaumAllgemeinManager();
        }

        IKrankheitsgrundManager IDataManager.GetKrankheitsgrundManager()
        {
            return new KrankheitsgrundManager();
        }

        IMaßnahmenartManager IDataManager.GetMaßnahmenartManager()
        {
            return new MaßnahmenartManager();
        }

        IMaßnahmenübersichtManager IDataManager.GetMaßnahmenübersichtManager()
        {
            return new MaßnahmenübersichtManager();
        }

        IMaßnahmenübersichtMitLehrerdatenManager IDataManager.GetMaßnahmenübersichtMitLehrerdatenManager()
        {
            return new MaßnahmenübersichtMitLehrerdatenManager();
        }

        IMaßnahmendetailsManager IDataManager.GetMaßnahmendetailsManager()
        {
            return new MaßnahmendetailsManager();
        }

        IRechtsVerhaeltnisManager IDataManager.GetRechtsVerhaeltnisManager()
        {
            return new RechtsVerhaeltnisManager();
        }

        ISchulformschluesselManager IDataManager.GetSchulformschluesselManager()
        {
            return new SchulformschluesselManager();
        }

        IStatistikManager IDataManager.GetStatistikManager()
        {
            return new StatistikManager();
        }

        IStatistikGruppeManager IDataManager.GetStatistikGruppeManager()
        {
            return new StatistikGruppeManager();
        }

        IStatistikSpalteManager IDataManager.GetStatistikSpalteManager()
        {
            return new StatistikSpalteManager();
        }

        IHistorieManager IDataManager.GetHistorieManager()
        {
            return new HistorieManager();
        }

        ISummenbasisManager IDataManager.GetSummenbasisManager()
        {
            return new SummenbasisManager();
        }

        IBEMRelevantManager IDataManager.GetBEMRelevantManager()
        {
            return new BEMRelevantManager();
        }

        IEFZRelevantManager IDataManager.GetEFZRelevantManager()
        {
            return new EFZRelevantManager();
        }

        /// <summary>
        /// QueryManager bypasses the typed DataSet and sends SQL text over OleDb connections it
        /// opens itself.
        /// </summary>
        IQueryManager IDataManager.GetQueryManager()
        {
            return new QueryManager();
        }
        #endregion Methods (IDataManager)

        #region LehrerstammdatumManager
        /// <summary>
        /// Reads and writes the Lehrerstammdaten table and maps its rows to Lehrerstammdatum
        /// entities. The two FindBy methods at the end first load another table's row and take its
        /// LehrerId to pick the Lehrerstammdaten row.
        /// </summary>
        private class LehrerstammdatumManager : ILehrerstammdatumManager
        {
            /// <summary>
            /// Inserts one row. A new row is built from the arguments and added to the empty table
            /// of a fresh DataSet, so Update sends it as the only Added row and issues exactly one
            /// insert.
            /// </summary>
            int ILehrerstammdatumManager.Add(int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung, bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter();
                    var dr = c.Lehrerstammdaten.NewLehrerstammdatenRow();
                    dr.Schulnummer = schulnummer;
                    dr.Lehrername = lehrername;
                    dr.Kuerzel = kuerzel;
                    dr.Geburtsdatum = geburtsdatum;
                    dr.Geschlecht_Id = geschlecht_Id;
                    dr.RV_Id = rV_Id;
                    dr.Paktnr = paktnr;
                    dr.PlausiFehler = plausiFehler;
                    dr.HatGesundMeldung = hatGesundMeldung;
                    dr.HatBEM = hatBEM;
                    dr.HatFortzahlung = hatFortzahlung;
                    dr.NettoUnterichtstage = nettoUnterichtstage;
                    dr.Stichtagsalter = stichtagsalter;
                    dr.Personalnummer = personalnummer;
                    c.Lehrerstammdaten.AddLehrerstammdatenRow(dr);
                    a.Update(c.Lehrerstammdaten);
                    // GetScopeId is called after Update, so it runs once the insert has been sent
                    // on this adapter.
                    var newId = a.GetScopeId();
                    // A null from GetScopeId is reported as -1 instead of throwing, so callers
                    // must treat -1 as "no id". Any real value is returned unchanged.
                    if (!newId.HasValue) return -1;
                    return newId.Value;
                }
            }

            /// <summary>
            /// Deletion needs the row in memory. FillById loads it, Delete marks it Deleted, and
            /// Update turns that mark into a database delete. The lookup result is used without a
            /// null check, so the id must be present.
            /// </summary>
            void ILehrerstammdatumManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter();
                    a.FillById(c.Lehrerstammdaten, id);
                    c.Lehrerstammdaten.FindById(id).Delete();
                    a.Update(c.Lehrerstammdaten);
                }
            }

            /// <summary>
            /// Overwrites every column except Id with the arguments. There is no partial update, so
            /// callers pass the current values for any fields they do not mean to change.
            /// </summary>
            void ILehrerstammdatumManager.Update(int id, int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung, bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter();
                    a.FillById(c.Lehrerstammdaten, id);
                    // The DataSet is new, so the table holds only what FillById has just loaded.
                    // FirstOrDefault takes the first of those rows, which is null when nothing was
                    // loaded.
                    var r = c.Lehrerstammdaten.FirstOrDefault();

                    r.Schulnummer = schulnummer;
                    r.Lehrername = lehrername;
                    r.Kuerzel = kuerzel;
                    r.Geburtsdatum = geburtsdatum;
                    r.Geschlecht_Id = geschlecht_Id;
                    r.RV_Id = rV_Id;
                    r.Paktnr = paktnr;
                    r.PlausiFehler = plausiFehler;
                    r.HatGesundMeldung = hatGesundMeldung;
                    r.HatBEM = hatBEM;
                    r.HatFortzahlung = hatFortzahlung;
                    r.NettoUnterichtstage = nettoUnterichtstage;
                    r.Stichtagsalter = stichtagsalter;
                    r.Personalnummer = personalnummer;
                    a.Update(c.Lehrerstammdaten);
                }
            }

            /// <summary>
            /// Fills the whole Lehrerstammdaten table and hands it to Helper.ToList. The list is
            /// built before the DataSet is disposed at the end of the using block.
            /// </summary>
            List<Lehrerstammdatum> ILehrerstammdatumManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter().Fill(c.Lehrerstammdaten);
                    var l = Helper.ToList<Lehrerstammdatum>(c.Lehrerstammdaten);
                    return l;
                }
            }

            List<Lehrerstammdatum> ILehrerstammdatumManager.FindByLehrerIdExt(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    // The same id is bound to both parameters of FillByLehrerIdExt, so the adapter
                    // query receives it twice.
                    new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter().FillByLehrerIdExt(c.Lehrerstammdaten, id, id);
                    var lehrerstammdatenListe = Helper.ToList<Lehrerstammdatum>(c.Lehrerstammdaten);
                    return lehrerstammdatenListe;
                }
            }

            /// <summary>
            /// Two loads share one DataSet. The Lehrerkrankheitstage row with this id supplies
            /// LehrerId, and that LehrerId then selects the Lehrerstammdaten row to convert. The
            /// argument is therefore a Lehrerkrankheitstage id, not a Lehrerstammdaten id.
            /// </summary>
            Lehrerstammdatum ILehrerstammdatumManager.FindByLehrerkrankheitstag(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter().FillById(c.Lehrerkrankheitstage, id);
                    // FindById's result is read without a null check, so the Lehrerkrankheitstage
                    // row has to exist.
                    var lehrerId = c.Lehrerkrankheitstage.FindById(id).LehrerId;
                    new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter().FillById(c.Lehrerstammdaten, lehrerId);
                    return Helper.ConvertToEntity<Lehrerstammdatum>(c.Lehrerstammdaten.FindById(lehrerId));
                }
            }

            /// <summary>
            /// Same two-step lookup as FindByLehrerkrankheitstag, but it starts from a
            /// Wochenarbeitstage id. That row's LehrerId picks the Lehrerstammdaten row to convert.
            /// </summary>
            Lehrerstammdatum ILehrerstammdatumManager.FindByWochenarbeitstag(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter().FillById(c.Wochenarbeitstage, id);
                    var wochenarbeitstage = c.Wochenarbeitstage.FindById(id);
                    var lehrerId = wochenarbeitstage.LehrerId;
                    new OBMELIADataSetTableAdapters.LehrerstammdatenTableAdapter().FillById(c.Lehrerstammdaten, lehrerId);
                    return Helper.ConvertToEntity<Lehrerstammdatum>(c.Lehrerstammdaten.FindById(lehrerId));
                }
            }
        }
        #endregion LehrerstammdatumManager

        #region LehrerstammdatumMitStatusManager
        /// <summary>
        /// Read-only access to the LehrerstammdatumMitStatus table. Its rows carry the
        /// Lehrerstammdaten columns plus status and day-count columns, and the mapping is written
        /// out by hand rather than through Helper.
        /// </summary>
        private class LehrerstammdatumMitStatusManager : ILehrerstammdatumMitStatusManager
        {
            /// <summary>
            /// Public, unlike most members in this file. The result is never null: when no row
            /// matches id, the caller gets a new object whose fields keep their default values.
            /// </summary>
            public LehrerstammdatumMitStatus FindStatusById(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    // ClearBeforeFill empties c.LehrerstammdatumMitStatus before FillStatusById
                    // adds rows. Since c is new, the table starts empty either way.
                    var a = new OBMELIADataSetTableAdapters.LehrerstammdatumMitStatusTableAdapter
                    {
                        ClearBeforeFill = true
                    };
                    a.FillStatusById(c.LehrerstammdatumMitStatus, id);
                    var l = new LehrerstammdatumMitStatus();
                    // The entity is read from the table that GetStatusDataById returns, which is a
                    // second query for the same id, not the table filled just above. Each row
                    // overwrites every field of l, so with several rows the last one wins. With no
                    // rows, l keeps its defaults.
                    foreach (var r in a.GetStatusDataById(id))
                    {
                        l.Id = r.Id;
                        l.Schulnummer = r.Schulnummer;
                        l.Lehrername = r.Lehrername;
                        l.Kuerzel = r.Kuerzel;
                        l.Geburtsdatum = r.Geburtsdatum;
                        l.Geschlecht_Id = r.Geschlecht_Id;
                        l.RV_Id = r.RV_Id;
                        l.Paktnr = r.Paktnr;
                        l.PlausiFehler = r.PlausiFehler;
                        l.HatGesundMeldung = r.HatGesundMeldung;
                        l.HatBEM = r.HatBEM;
                        l.HatFortzahlung = r.HatFortzahlung;
                        l.NettoUnterichtstage = r.NettoUnterichtstage;
                        l.Stichtagsalter = r.Stichtagsalter;
                        l.Personalnummer = r.Personalnummer;
                        // Some entity names differ from the row columns.
                        // PLStatusLehrerkrankheitstage takes PLStatusLehrerkrankheitstag,
                        // PLStatusWochenarbeitstage takes PLStatusWochenarbeitstag, and
                        // KrankArbeitstage takes PlausiRelevanteKrankheitstage. FindAll below uses
                        // the same pairs, so change both together.
                        l.PLStatusLehrerkrankheitstage = r.PLStatusLehrerkrankheitstag;
                        l.PLStatusWochenarbeitstage = r.PLStatusWochenarbeitstag;
                        l.KrankGesamttage = r.KrankGesamttage;
                        l.KrankArbeitstage = r.PlausiRelevanteKrankheitstage;
                        l.AnzahlKrankheitstage = r.AnzahlKrankheitstage;
                        l.AnzahlWochenarbeitstage = r.AnzahlWochenarbeitstage;
                        l.BEMrelevanteTage = r.BEMrelevanteTage;
                        l.EFZrelevanteTage = r.EFZrelevanteTage;
                        l.GMrelevanteTage = r.GMrelevanteTage;
                        l.Krank = r.Krank;
                        l.AnzahlOM = r.AnzahlOM;
                        l.GMrelevanteTageBisHeute = r.GMrelevanteTageBisHeute;
                    }
                    return l;
                }
            }

            /// <summary>
            /// Builds one entity per row with the same field mapping as FindStatusById, including
            /// the renamed KrankArbeitstage and PLStatus fields.
            /// </summary>
            List<LehrerstammdatumMitStatus> ILehrerstammdatumMitStatusManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerstammdatumMitStatusTableAdapter();
                    a.Fill(c.LehrerstammdatumMitStatus);
                    var lehrerstammdatenList = new List<LehrerstammdatumMitStatus>();
                    // The loop enumerates the table returned by GetData, not the rows that Fill
                    // loaded into c.
                    foreach (var r in a.GetData())
                    {
                        lehrerstammdatenList.Add(new LehrerstammdatumMitStatus
                        {
                            Id = r.Id,
                            Schulnummer = r.Schulnummer,
                            Lehrername = r.Lehrername,
                            Kuerzel = r.Kuerzel,
                            Geburtsdatum = r.Geburtsdatum,
                            Geschlecht_Id = r.Geschlecht_Id,
                            RV_Id = r.RV_Id,
                            Paktnr = r.Paktnr,
                            PlausiFehler = r.PlausiFehler,
                            HatGesundMeldung = r.HatGesundMeldung,
                            HatBEM = r.HatBEM,
                            HatFortzahlung = r.HatFortzahlung,
                            NettoUnterichtstage = r.NettoUnterichtstage,
                            Stichtagsalter = r.Stichtagsalter,
                            Personalnummer = r.Personalnummer,
                            PLStatusLehrerkrankheitstage = r.PLStatusLehrerkrankheitstag,
                            PLStatusWochenarbeitstage = r.PLStatusWochenarbeitstag,
                            KrankGesamttage = r.KrankGesamttage,
                            KrankArbeitstage = r.PlausiRelevanteKrankheitstage,
                            AnzahlKrankheitstage = r.AnzahlKrankheitstage,
                            AnzahlWochenarbeitstage = r.AnzahlWochenarbeitstage,
                            BEMrelevanteTage = r.BEMrelevanteTage,
                            EFZrelevanteTage = r.EFZrelevanteTage,
                            GMrelevanteTage = r.GMrelevanteTage,
                            Krank = r.Krank,
                            AnzahlOM = r.AnzahlOM,
                            GMrelevanteTageBisHeute = r.GMrelevanteTageBisHeute
                        });
                    }
                    return lehrerstammdatenList;
                }
            }
        }
        #endregion LehrerstammdatumMitStatusManager

        #region LehrerkrankheitstagManager
        /// <summary>
        /// Reads and writes Lehrerkrankheitstage rows. Besides the single-row methods, it offers a
        /// bulk mode (BulkFill, BulkUpdate, BulkSave) that edits one loaded copy of the whole table
        /// across several calls and writes it with one Update.
        /// </summary>
        private class LehrerkrankheitstagManager : ILehrerkrankheitstagManager
        {
            /// <summary>
            /// Static, so every instance of this manager shares it. It is null until BulkFill runs,
            /// and a BulkSave whose Update succeeds sets it back to null. BulkUpdate dereferences
            /// it directly.
            /// </summary>
            private static OBMELIADataSet bulkKrankheitstageContext = null;

            /// <summary>
            /// Inserts one row the same way as LehrerstammdatumManager.Add. Returns the id from
            /// GetScopeId, or -1 when GetScopeId yields no value.
            /// </summary>
            int ILehrerkrankheitstagManager.Add(int schulnummer, int lehrerId, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    var dr = c.Lehrerkrankheitstage.NewLehrerkrankheitstageRow();
                    dr.Schulnummer = schulnummer;
                    dr.LehrerId = lehrerId;
                    dr.AbwTage = abwTage;
                    dr.DatumBeginn = datumBeginn;
                    dr.DatumEnde = datumEnde;
                    dr.AbwArt = abwArt;
                    dr.PlausiRelevanteKrankheitstage = plausiRelevanteKrankheitstage;
                    dr.MassnahmenRelevanteKrankheitstage = massnahmenRelevanteKrankheitstage;
                    dr.MassnahmenStatus = massnahmenStatus;
                    dr.PlausiStatus = plausiStatus;
                    dr.LfdNr = lfdNr;
                    c.Lehrerkrankheitstage.AddLehrerkrankheitstageRow(dr);
                    a.Update(c.Lehrerkrankheitstage);
                    var newId = a.GetScopeId();
                    if (!newId.HasValue) return -1;
                    return newId.Value;
                }
            }

            /// <summary>
            /// Load, mark Deleted, then Update. The lookup result is used directly, so a row with
            /// this id must be present.
            /// </summary>
            void ILehrerkrankheitstagManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.FillById(c.Lehrerkrankheitstage, id);
                    c.Lehrerkrankheitstage.FindById(id).Delete();
                    a.Update(c.Lehrerkrankheitstage);
                }
            }

            /// <summary>
            /// Rewrites every column except Id and LehrerId. A Lehrerkrankheitstage row therefore
            /// cannot be moved to another LehrerId through this method.
            /// </summary>
            void ILehrerkrankheitstagManager.Update(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.FillById(c.Lehrerkrankheitstage, id);
                    var k = c.Lehrerkrankheitstage.FindById(id);
                    k.Schulnummer = schulnummer;
                    k.AbwTage = abwTage;
                    k.DatumBeginn = datumBeginn;
                    k.DatumEnde = datumEnde;
                    k.AbwArt = abwArt;
                    k.PlausiRelevanteKrankheitstage = plausiRelevanteKrankheitstage;
                    k.MassnahmenRelevanteKrankheitstage = massnahmenRelevanteKrankheitstage;
                    k.MassnahmenStatus = massnahmenStatus;
                    k.PlausiStatus = plausiStatus;
                    k.LfdNr = lfdNr;
                    a.Update(c.Lehrerkrankheitstage);
                }
            }

            /// <summary>
            /// Applies a list of entities to existing rows. Every field except LfdNr is a nullable
            /// read with .Value, so each must be set. An unset one throws InvalidOperationException
            /// when its item is reached.
            /// </summary>
            void ILehrerkrankheitstagManager.UpdateList(List<Lehrerkrankheitstag> lehrerkrankheitstagList)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    // The whole table is loaded, not only the listed ids, so FindById can reach
                    // any Id in the list. The cost grows with the table size, not with the list
                    // size.
                    a.Fill(c.Lehrerkrankheitstage);
                    foreach (var lehrerkrankheitstag in lehrerkrankheitstagList)
                    {
                        // Rows are matched by the entity's Id. An Id that is not in the table
                        // gives a null row, and the assignments below then throw
                        // NullReferenceException.
                        var k = c.Lehrerkrankheitstage.FindById(lehrerkrankheitstag.Id);
                        k.Schulnummer = lehrerkrankheitstag.Schulnummer.Value;
                        k.AbwTage = lehrerkrankheitstag.AbwTage.Value;
                        k.DatumBeginn = lehrerkrankheitstag.DatumBeginn.Value;
                        k.DatumEnde = lehrerkrankheitstag.DatumEnde.Value;
                        k.AbwArt = lehrerkrankheitstag.AbwArt.Value;
                        k.PlausiRelevanteKrankheitstage = lehrerkrankheitstag.PlausiRelevanteKrankheitstage.Value;
                        k.MassnahmenRelevanteKrankheitstage = lehrerkrankheitstag.MassnahmenRelevanteKrankheitstage.Value;
                        k.MassnahmenStatus = lehrerkrankheitstag.MassnahmenStatus.Value;
                        k.PlausiStatus = lehrerkrankheitstag.PlausiStatus.Value;
                        k.LfdNr = lehrerkrankheitstag.LfdNr;
                        // Update runs inside the loop, so each item is written before the next one
                        // is applied. If a later item fails, the earlier items are already stored.
                        a.Update(c.Lehrerkrankheitstage);
                    }
                    // Sends any change still pending after the loop. With an empty list nothing
                    // was modified, so nothing is sent.
                    a.Update(c.Lehrerkrankheitstage);
                }
            }

            /// <summary>
            /// Starts bulk mode by putting a new DataSet with the full Lehrerkrankheitstage table
            /// into the static context. Any earlier context is replaced without being written, so
            /// edits made through it are lost.
            /// </summary>
            void ILehrerkrankheitstagManager.BulkFill()
            {
                bulkKrankheitstageContext = new OBMELIADataSet();
                var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                a.Fill(bulkKrankheitstageContext.Lehrerkrankheitstage);
            }

            /// <summary>
            /// Changes one row of the bulk context in memory only; nothing reaches the database
            /// until BulkSave. BulkFill must run first, because the static context is dereferenced
            /// directly, and the id must be in the loaded table. LehrerId is left untouched.
            /// </summary>
            void ILehrerkrankheitstagManager.BulkUpdate(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
            {
                var k = bulkKrankheitstageContext.Lehrerkrankheitstage.FindById(id);
                k.Schulnummer = schulnummer;
                k.AbwTage = abwTage;
                k.DatumBeginn = datumBeginn;
                k.DatumEnde = datumEnde;
                k.AbwArt = abwArt;
                k.PlausiRelevanteKrankheitstage = plausiRelevanteKrankheitstage;
                k.MassnahmenRelevanteKrankheitstage = massnahmenRelevanteKrankheitstage;
                k.MassnahmenStatus = massnahmenStatus;
                k.PlausiStatus = plausiStatus;
                k.LfdNr = lfdNr;
            }

            /// <summary>
            /// Writes every pending change of the bulk context in one Update. Returns 0 after a
            /// successful write and 8 when anything inside the try throws; the exception is not
            /// passed on. Calling it without a prior BulkFill also ends in the catch and returns 8,
            /// because the null context throws inside the try.
            /// </summary>
            int ILehrerkrankheitstagManager.BulkSave()
            {
                var result = 0;
                try
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.Update(bulkKrankheitstageContext.Lehrerkrankheitstage);
                    // The context is cleared only after a successful Update. After a failure, a
                    // later BulkSave sends the still-pending changes again. After success, a new
                    // BulkFill is needed before any more BulkUpdate calls.
                    bulkKrankheitstageContext = null;
                }
                catch (Exception)
                {
                    result = 8;
                }

                return result;
            }

            /// <summary>
            /// Writes all the given columns, not only LfdNr, with the same load, assign and Update
            /// steps as Update. LehrerId stays as stored.
            /// </summary>
            void ILehrerkrankheitstagManager.SetLfdNr(int id, int schulnummer, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.FillById(c.Lehrerkrankheitstage, id);
                    var k = c.Lehrerkrankheitstage.FindById(id);
                    k.Schulnummer = schulnummer;
                    k.AbwTage = abwTage;
                    k.DatumBeginn = datumBeginn;
                    k.DatumEnde = datumEnde;
                    k.AbwArt = abwArt;
                    k.PlausiRelevanteKrankheitstage = plausiRelevanteKrankheitstage;
                    k.MassnahmenRelevanteKrankheitstage = massnahmenRelevanteKrankheitstage;
                    k.MassnahmenStatus = massnahmenStatus;
                    k.PlausiStatus = plausiStatus;
                    k.LfdNr = lfdNr;
                    a.Update(c.Lehrerkrankheitstage);
                }
            }

            /// <summary>
            /// Returns the rows for one LehrerId as entities. Empty values in the nullable columns
            /// become -1.
            /// </summary>
            List<Lehrerkrankheitstag> ILehrerkrankheitstagManager.FindByLehrerstammdatum(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.FillByLehrerId(c.Lehrerkrankheitstage, lehrerId);
                    // The loop reads the table returned by GetDataByLehrerId, a second query for
                    // the same LehrerId, not the rows filled into c. AsQueryable only wraps those
                    // rows and does not change their order.
                    var lehrerkrankheitstagRows = a.GetDataByLehrerId(lehrerId).AsQueryable<OBMELIADataSet.LehrerkrankheitstageRow>();
                    var lehrerList = new List<Lehrerkrankheitstag>();
                    foreach (var r in lehrerkrankheitstagRows)
                    {
                        var l = new Lehrerkrankheitstag();
                        // Id, Schulnummer, LehrerId, DatumBeginn, DatumEnde and AbwArt are read
                        // with Field<int> or Field<DateTime> and no null check. Those columns must
                        // hold values, because a DBNull there makes Field throw
                        // InvalidCastException.
                        l.Id = r.Field<int>("Id");
                        l.Schulnummer = r.Field<int>("Schulnummer");
                        l.LehrerId = r.Field<int>("LehrerId");
                        // Field<object> turns DBNull into null, which is what this test checks. An
                        // empty AbwTage yields -1, and a stored 3 yields 3. The five columns
                        // checked below follow the same -1 rule.
                        if (r.Field<object>("AbwTage") == null)
                            l.AbwTage = -1;
                        else
                            l.AbwTage = r.Field<int>("AbwTage");
                        l.DatumBeginn = r.Field<DateTime>("DatumBeginn");
                        l.DatumEnde = r.Field<DateTime>("DatumEnde");
                        l.AbwArt = r.Field<int>("AbwArt");
                        if (r.Field<object>("PlausiRelevanteKrankheitstage") == null)
                            l.PlausiRelevanteKrankheitstage = -1;
                        else
                            l.PlausiRelevanteKrankheitstage = r.Field<int>("PlausiRelevanteKrankheitstage");
                        if (r.Field<object>("MassnahmenRelevanteKrankheitstage") == null)
                            l.MassnahmenRelevanteKrankheitstage = -1;
                        else
                            l.MassnahmenRelevanteKrankheitstage = r.Field<int>("MassnahmenRelevanteKrankheitstage");
                        if (r.Field<object>("MassnahmenStatus") == null)
                            l.MassnahmenStatus = -1;
                        else
                            l.MassnahmenStatus = r.Field<int>("MassnahmenStatus");
                        if (r.Field<object>("PlausiStatus") == null)
                            l.PlausiStatus = -1;
                        else
                            l.PlausiStatus = r.Field<int>("PlausiStatus");
                        if (r.Field<object>("LfdNr") == null)
                            l.LfdNr = -1;
                        else
                            l.LfdNr = r.Field<int>("LfdNr");
                        lehrerList.Add(l);
                    }
                    return lehrerList;
                }
            }

            /// <summary>
            /// Converts the single row with this id using the same mapping and -1 rule as
            /// FindByLehrerstammdatum. The row must exist, since q is read without a null check.
            /// </summary>
            Lehrerkrankheitstag ILehrerkrankheitstagManager.Find(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter().FillById(c.Lehrerkrankheitstage, id);
                    var q = c.Lehrerkrankheitstage.FindById(id);
                    var l = new Lehrerkrankheitstag();
                    l.Id = q.Field<int>("Id");
                    l.Schulnummer = q.Field<int>("Schulnummer");
                    l.LehrerId = q.Field<int>("LehrerId");
                    if (q.Field<object>("AbwTage") == null)
                        l.AbwTage = -1;
                    else
                        l.AbwTage = q.Field<int>("AbwTage");
                    l.DatumBeginn = q.Field<DateTime>("DatumBeginn");
                    l.DatumEnde = q.Field<DateTime>("DatumEnde");
                    l.AbwArt = q.Field<int>("AbwArt");
                    if (q.Field<object>("PlausiRelevanteKrankheitstage") == null)
                        l.PlausiRelevanteKrankheitstage = -1;
                    else
                        l.PlausiRelevanteKrankheitstage = q.Field<int>("PlausiRelevanteKrankheitstage");
                    if (q.Field<object>("MassnahmenRelevanteKrankheitstage") == null)
                        l.MassnahmenRelevanteKrankheitstage = -1;
                    else
                        l.MassnahmenRelevanteKrankheitstage = q.Field<int>("MassnahmenRelevanteKrankheitstage");
                    if (q.Field<object>("MassnahmenStatus") == null)
                        l.MassnahmenStatus = -1;
                    else
                        l.MassnahmenStatus = q.Field<int>("MassnahmenStatus");
                    if (q.Field<object>("PlausiStatus") == null)
                        l.PlausiStatus = -1;
                    else
                        l.PlausiStatus = q.Field<int>("PlausiStatus");
                    if (q.Field<object>("LfdNr") == null)
                        l.LfdNr = -1;
                    else
                        l.LfdNr = q.Field<int>("LfdNr");
                    return l;
                }
            }

            /// <summary>
            /// Fills the whole table, then builds entities from GetData's rows with the same
            /// mapping and -1 rule as the other readers in this class.
            /// </summary>
            List<Lehrerkrankheitstag> ILehrerkrankheitstagManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.LehrerkrankheitstageTableAdapter();
                    a.Fill(c.Lehrerkrankheitstage);
                    var lehrerList = new List<Lehrerkrankheitstag>();
                    foreach (var r in a.GetData())
                    {
                        var l = new Lehrerkrankheitstag();
                        l.Id = r.Field<int>("Id");
                        l.Schulnummer = r.Field<int>("Schulnummer");
                        l.LehrerId = r.Field<int>("LehrerId");
                        if (r.Field<object>("AbwTage") == null)
                            l.AbwTage = -1;
                        else
                            l.AbwTage = r.Field<int>("AbwTage");
                        l.DatumBeginn = r.Field<DateTime>("DatumBeginn");
                        l.DatumEnde = r.Field<DateTime>("DatumEnde");
                        l.AbwArt = r.Field<int>("AbwArt");
                        if (r.Field<object>("PlausiRelevanteKrankheitstage") == null)
                            l.PlausiRelevanteKrankheitstage = -1;
                        else
                            l.PlausiRelevanteKrankheitstage = r.Field<int>("PlausiRelevanteKrankheitstage");
                        if (r.Field<object>("MassnahmenRelevanteKrankheitstage") == null)
                            l.MassnahmenRelevanteKrankheitstage = -1;
                        else
                            l.MassnahmenRelevanteKrankheitstage = r.Field<int>("MassnahmenRelevanteKrankheitstage");
                        if (r.Field<object>("MassnahmenStatus") == null)
                            l.MassnahmenStatus = -1;
                        else
                            l.MassnahmenStatus = r.Field<int>("MassnahmenStatus");
                        if (r.Field<object>("PlausiStatus") == null)
                            l.PlausiStatus = -1;
                        else
                            l.PlausiStatus = r.Field<int>("PlausiStatus");
                        if (r.Field<object>("LfdNr") == null)
                            l.LfdNr = -1;
                        else
                            l.LfdNr = r.Field<int>("LfdNr");
                        lehrerList.Add(l);
                    }
                    return lehrerList;
                }
            }
        }
        #endregion LehrerkrankheitstagManager

        #region WochenarbeitstagManager
        /// <summary>
        /// Reads and writes Wochenarbeitstage rows. Each row holds a date range, a PlausiStatus and
        /// one bool in each of the columns Mo, Di, Mi, Do, Fr and Sa.
        /// </summary>
        private class WochenarbeitstagManager : IWochenarbeitstagManager
        {
            /// <summary>
            /// The parameter don feeds the Do column. The insert and id handling otherwise match
            /// the other Add methods, with -1 when GetScopeId yields no value.
            /// </summary>
            int IWochenarbeitstagManager.Add(int schulnummer, int lehrerId, DateTime datumBeginn, DateTime datumEnde, bool mo, bool di, bool mi, bool don, bool fr, bool sa, int plausiStatus)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();
                    var dr = c.Wochenarbeitstage.NewWochenarbeitstageRow();
                    dr.Schulnummer = schulnummer;
                    dr.LehrerId = lehrerId;
                    dr.DatumBeginn = datumBeginn;
                    dr.DatumEnde = datumEnde;
                    dr.Mo = mo;
                    dr.Di = di;
                    dr.Mi = mi;
                    dr.Do = don;
                    dr.Fr = fr;
                    dr.Sa = sa;
                    dr.PlausiStatus = plausiStatus;
                    c.Wochenarbeitstage.AddWochenarbeitstageRow(dr);
                    a.Update(c.Wochenarbeitstage);
                    var newId = a.GetScopeId();
                    if (!newId.HasValue) return -1;
                    return newId.Value;
                }
            }

            /// <summary>
            /// Inserts a whole list with one DataSet and one Update call. It returns nothing, so
            /// the ids of the new rows are not reported.
            /// </summary>
            void IWochenarbeitstagManager.AddList(List<Wochenarbeitstag> wochenarbeitstagList)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();

                    // Rows are added in ascending DatumBeginn order, so Update sends the inserts
                    // in that order regardless of the list's order. OrderBy is stable, so items
                    // with equal DatumBeginn keep their list order.
                    foreach (var wochenarbeitstag in wochenarbeitstagList.OrderBy(w => w.DatumBeginn))
                    {
                        var dr = c.Wochenarbeitstage.NewWochenarbeitstageRow();
                        // Schulnummer, the two dates, the six day flags and PlausiStatus are
                        // nullables read with .Value. An unset one throws before Update has run,
                        // so no row of the list is written.
                        dr.Schulnummer = wochenarbeitstag.Schulnummer.Value;
                        dr.LehrerId = wochenarbeitstag.LehrerId;
                        dr.DatumBeginn = wochenarbeitstag.DatumBeginn.Value;
                        dr.DatumEnde = wochenarbeitstag.DatumEnde.Value;
                        dr.Mo = wochenarbeitstag.Mo.Value;
                        dr.Di = wochenarbeitstag.Di.Value;
                        dr.Mi = wochenarbeitstag.Mi.Value;
                        dr.Do = wochenarbeitstag.Do.Value;
                        dr.Fr = wochenarbeitstag.Fr.Value;
                        dr.Sa = wochenarbeitstag.Sa.Value;
                        dr.PlausiStatus = wochenarbeitstag.PlausiStatus.Value;
                        c.Wochenarbeitstage.AddWochenarbeitstageRow(dr);
                    }
                    a.Update(c.Wochenarbeitstage);
                }
            }

            /// <summary>
            /// Load, mark Deleted, then Update. The row with this id must be present.
            /// </summary>
            void IWochenarbeitstagManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();
                    a.FillById(c.Wochenarbeitstage, id);
                    c.Wochenarbeitstage.FindById(id).Delete();
                    a.Update(c.Wochenarbeitstage);
                }
            }

            /// <summary>
            /// Deletes many rows with one Update. If a listed Id is not in the table, FindById
            /// gives null and the loop throws before Update runs, so nothing is deleted.
            /// </summary>
            void IWochenarbeitstagManager.DeleteList(List<Wochenarbeitstag> wochenarbeitstagList)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();
                    // The whole table is loaded so that FindById can reach any listed Id.
                    a.Fill(c.Wochenarbeitstage);
                    foreach (var wochenarbeitstag in wochenarbeitstagList)
                    {
                        c.Wochenarbeitstage.FindById(wochenarbeitstag.Id).Delete();
                    }
                    a.Update(c.Wochenarbeitstage);
                }
            }

            /// <summary>
            /// Rewrites all columns except Id and LehrerId. The parameter don carries the Do value.
            /// </summary>
            void IWochenarbeitstagManager.Update(int id, int schulnummer, DateTime datumBeginn, DateTime datumEnde, bool mo, bool di, bool mi, bool don, bool fr, bool sa, int plausiStatus)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();
                    a.FillById(c.Wochenarbeitstage, id);
                    var k = c.Wochenarbeitstage.FindById(id);
                    k.Schulnummer = schulnummer;
                    k.DatumBeginn = datumBeginn;
                    k.DatumEnde = datumEnde;
                    k.Mo = mo;
                    k.Di = di;
                    k.Mi = mi;
                    k.Do = don;
                    k.Fr = fr;
                    k.Sa = sa;
                    k.PlausiStatus = plausiStatus;
                    a.Update(c.Wochenarbeitstage);
                }
            }

            /// <summary>
            /// Returns the rows of one LehrerId, each converted by Helper.ConvertToEntity. The rows
            /// come from GetDataByLehrerId, not from the table filled into c.
            /// </summary>
            List<Wochenarbeitstag> IWochenarbeitstagManager.FindByLehrerstammdatum(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter();
                    a.FillByLehrerId(c.Wochenarbeitstage, lehrerId);
                    var wochenarbeitstagRows = a.GetDataByLehrerId(lehrerId).AsQueryable<OBMELIADataSet.WochenarbeitstageRow>();
                    var wochenarbeitstagList = new List<Wochenarbeitstag>();
                    foreach (var r in wochenarbeitstagRows)
                    {
                        wochenarbeitstagList.Add(Helper.ConvertToEntity<Wochenarbeitstag>(r));
                    }
                    return wochenarbeitstagList;
                }
            }

            /// <summary>
            /// Loads one row by id and passes FindById's result to Helper.ConvertToEntity without a
            /// null check.
            /// </summary>
            Wochenarbeitstag IWochenarbeitstagManager.Find(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter().FillById(c.Wochenarbeitstage, id);
                    return Helper.ConvertToEntity<Wochenarbeitstag>(c.Wochenarbeitstage.FindById(id));
                }
            }

            /// <summary>
            /// Maps each row by hand. Unlike FindByLehrerstammdatum, it enumerates the filled table
            /// c.Wochenarbeitstage itself rather than a second query result.
            /// </summary>
            List<Wochenarbeitstag> IWochenarbeitstagManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter().Fill(c.Wochenarbeitstage);
                    var wochenarbeitstaglist = new List<Wochenarbeitstag>();
                    foreach (var r in c.Wochenarbeitstage)
                    {
                        var w = new Wochenarbeitstag();
                        w.Id = r.Id;
                        w.Schulnummer = r.Schulnummer;
                        w.LehrerId = r.LehrerId;
                        w.DatumBeginn = r.DatumBeginn;
                        w.DatumEnde = r.DatumEnde;
                        w.Mo = r.Mo;
                        w.Di = r.Di;
                        w.Mi = r.Mi;
                        w.Do = r.Do;
                        w.Fr = r.Fr;
                        w.Sa = r.Sa;
                        w.PlausiStatus = r.PlausiStatus;
                        wochenarbeitstaglist.Add(w);
                    }
                    return wochenarbeitstaglist;
                }
            }

        /// <summary>
        /// Forwards the adapter's scalar query for this lehrerId and neuerBeginn and returns its
        /// nullable DateTime unchanged. The DataSet c is created, but the query does not use it.
        /// </summary>
        DateTime? IWochenarbeitstagManager.ScalarQueryLetztesVorherigesDatum(int lehrerId, DateTime neuerBeginn)
        {
            using (var c = new OBMELIADataSet())
            {
                return new OBMELIADataSetTableAdapters.WochenarbeitstageTableAdapter().ScalarQueryLetztesVorherigesDatum(lehrerId, neuerBeginn);
            }
        }
    }
    #endregion WochenarbeitstagManager

    #region BenutzerManager
    /// <summary>
    /// Reads and writes Benutzer rows. Kennwort values pass through unchanged in both directions.
    /// </summary>
    private class BenutzerManager : IBenutzerManager
        {
            /// <summary>
            /// Unlike the Add methods that call GetScopeId, this returns dr.Id as read from the row
            /// after Update.
            /// </summary>
            int IBenutzerManager.Add(string benutzerkennung, string nachname, string vorname, DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.BenutzerTableAdapter();
                    var dr = c.Benutzer.NewBenutzerRow();
                    dr.Benutzerkennung = benutzerkennung;
                    dr.Nachname = nachname;
                    dr.Vorname = vorname;
                    dr.LetztesLogin = letztesLogin;
                    dr.Kennwort = kennwort;
                    dr.AnzahlAnmeldungen = anzahlAnmeldungen;
                    dr.MussAendernPWD = mussAendernPWD;
                    dr.BenutzerAktiv = benutzerAktiv;
                    c.Benutzer.AddBenutzerRow(dr);
                    a.Update(c.Benutzer);
                    return dr.Id;
                }
            }

            void IBenutzerManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.BenutzerTableAdapter();
                    a.FillById(c.Benutzer, id);
                    c.Benutzer.FindById(id).Delete();
                    a.Update(c.Benutzer);
                }
            }

            /// <summary>
            /// Rewrites every column except Id from the arguments. The row with this id must be
            /// present.
            /// </summary>
            void IBenutzerManager.Update(int id, string benutzerkennung, string nachname, string vorname, DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.BenutzerTableAdapter();
                    a.FillById(c.Benutzer, id);
                    var k = c.Benutzer.FindById(id);
                    k.Benutzerkennung = benutzerkennung;
                    k.Nachname = nachname;
                    k.Vorname = vorname;
                    k.LetztesLogin = letztesLogin;
                    k.Kennwort = kennwort;
                    k.AnzahlAnmeldungen = anzahlAnmeldungen;
                    k.MussAendernPWD = mussAendernPWD;
                    k.BenutzerAktiv = benutzerAktiv;
                    a.Update(c.Benutzer);
                }
            }

            Benutzer IBenutzerManager.Find(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.BenutzerTableAdapter().FillById(c.Benutzer, id);
                    return Helper.ConvertToEntity<Benutzer>(c.Benutzer.FindById(id));
                }
            }

            /// <summary>
            /// Looks up a user by Benutzerkennung and returns null when no row matches. With
            /// several matches, only the first returned row is used.
            /// </summary>
            Benutzer IBenutzerManager.FindKennung(string benutzerkennung)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.BenutzerTableAdapter();
                    a.FillByKennung(c.Benutzer, benutzerkennung);
                    // The entity is read from GetDataByKennung's own table, a second query for the
                    // same key. The rows that FillByKennung put into c are not read.
                    var r = a.GetDataByKennung(benutzerkennung).FirstOrDefault();
                    if (r == null) return null;
                    return new Benutzer
                    {
                        Id = r.Id,
                        Benutzerkennung = r.Benutzerkennung,
                        Nachname = r.Nachname,
                        Vorname = r.Vorname,
                        LetztesLogin = r.LetztesLogin,
                        Kennwort = r.Kennwort,
                        AnzahlAnmeldungen = r.AnzahlAnmeldungen,
                        MussAendernPWD = r.MussAendernPWD,
                        BenutzerAktiv = r.BenutzerAktiv
                    }
                    ;
                }
            }

            /// <summary>
            /// Fills the table and lets Helper.ToList build the entities.
            /// </summary>
            List<Benutzer> IBenutzerManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.BenutzerTableAdapter().Fill(c.Benutzer);
                    var l = Helper.ToList<Benutzer>(c.Benutzer);
                    return l;
                }
            }
        }
        #endregion BenutzerManager

        #region EinstellungManager
        /// <summary>
        /// Reads and writes Einstellungen rows. When rows are read, ScaleFactor is clamped to a
        /// fixed range.
        /// </summary>
        private class EinstellungManager : IEinstellungManager
        {
            /// <summary>
            /// Inserts one settings row and returns dr.Id read after Update, as BenutzerManager.Add
            /// does.
            /// </summary>
            int IEinstellungManager.Add(string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin, DateTime erhebungszeitraumEnde, DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor, bool automatischeSicherung, bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.EinstellungenTableAdapter();
                    var dr = c.Einstellungen.NewEinstellungenRow();
                    dr.Kennwort = kennwort;
                    dr.AnzahlAnmeldungen = anzahlAnmeldungen;
                    dr.ErhebungszeitraumBegin = erhebungszeitraumBegin;
                    dr.ErhebungszeitraumEnde = erhebungszeitraumEnde;
                    dr.ErhebungsStichtag = erhebungsStichtag;
                    dr.Debug = debug;
                    dr.SchulNummer = schulNummer;
                    dr.ScaleFactor = scaleFactor;
                    dr.AutomatischeSicherung = automatischeSicherung;
                    dr.StdMontag = stdMontag;
                    dr.StdDienstag = stdDienstag;
                    dr.StdMittwoch = stdMittwoch;
                    dr.StdDonnerstag = stdDonnerstag;
                    dr.StdFreitag = stdFreitag;
                    dr.StdSamstag = stdSamstag;
                    dr.BEMabTage = bEMabTage;
                    dr.DBVersion = dBVersion;
                    dr.Schulauflösung = schulauflösung;
                    dr.Probeerhebung = probeerhebung;
                    dr.StatistikNichtAktualisieren = statistikNichtAktualisieren;
                    c.Einstellungen.AddEinstellungenRow(dr);
                    a.Update(c.Einstellungen);
                    return dr.Id;
                }
            }

            /// <summary>
            /// Overwrites every column of the row with this id. The row must be present.
            /// </summary>
            void IEinstellungManager.Update(int id, string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin, DateTime erhebungszeitraumEnde, DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor, bool automatischeSicherung, bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.EinstellungenTableAdapter();
                    a.FillById(c.Einstellungen, id);
                    var k = c.Einstellungen.FindById(id);
                    k.Kennwort = kennwort;
                    k.AnzahlAnmeldungen = anzahlAnmeldungen;
                    k.ErhebungszeitraumBegin = erhebungszeitraumBegin;
                    k.ErhebungszeitraumEnde = erhebungszeitraumEnde;
                    k.ErhebungsStichtag = erhebungsStichtag;
                    k.Debug = debug;
                    k.SchulNummer = schulNummer;
                    k.ScaleFactor = scaleFactor;
                    k.AutomatischeSicherung = automatischeSicherung;
                    k.StdMontag = stdMontag;
                    k.StdDienstag = stdDienstag;
                    k.StdMittwoch = stdMittwoch;
                    k.StdDonnerstag = stdDonnerstag;
                    k.StdFreitag = stdFreitag;
                    k.StdSamstag = stdSamstag;
                    k.BEMabTage = bEMabTage;
                    k.DBVersion = dBVersion;
                    k.Schulauflösung = schulauflösung;
                    k.Probeerhebung = probeerhebung;
                    k.StatistikNichtAktualisieren = statistikNichtAktualisieren;
                    a.Update(c.Einstellungen);
                }
            }

            /// <summary>
            /// Returns every Einstellungen row as an entity, copying fields one by one. ScaleFactor
            /// is the only field that is adjusted on the way out.
            /// </summary>
            List<Einstellung> IEinstellungManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.EinstellungenTableAdapter();
                    a.Fill(c.Einstellungen);
                    var einstellungslist = new List<Einstellung>();
                    foreach (var r in a.GetData())
                    {
                        var e = new Einstellung();
                        e.Id = r.Id;
                        e.Kennwort = r.Kennwort;
                        e.AnzahlAnmeldungen = r.AnzahlAnmeldungen;
                        e.ErhebungszeitraumBegin = r.ErhebungszeitraumBegin;
                        e.ErhebungszeitraumEnde = r.ErhebungszeitraumEnde;
                        e.ErhebungsStichtag = r.ErhebungsStichtag;
                        e.Debug = r.Debug;
                        e.SchulNummer = r.SchulNummer;
                        // ScaleFactor is clamped to the range 0.5 to 2: a stored 0.3 becomes 0.5,
                        // 2.5 becomes 2, and 1.25 passes through. The stored value itself is not
                        // changed, so the next Update writes whatever the caller passes.
                        if (r.ScaleFactor < 0.5)
                            e.ScaleFactor = 0.5;
                        else if (r.ScaleFactor > 2)
                            e.ScaleFactor = 2;
                        else
                            e.ScaleFactor = r.ScaleFactor;
                        e.AutomatischeSicherung = r.AutomatischeSicherung;
                        e.StdMontag = r.StdMontag;
                        e.StdDienstag = r.StdDienstag;
                        e.StdMittwoch = r.StdMittwoch;
                        e.StdDonnerstag = r.StdDonnerstag;
                        e.StdFreitag = r.StdFreitag;
                        e.StdSamstag = r.StdSamstag;
                        e.BEMabTage = r.BEMabTage;
                        e.DBVersion = r.DBVersion;
                        e.Schulauflösung = r.Schulauflösung;
                        e.Probeerhebung = r.Probeerhebung;
                        e.StatistikNichtAktualisieren = r.StatistikNichtAktualisieren;
                        einstellungslist.Add(e);
                    }
                    return einstellungslist;
                }
            }
        }
        #endregion EinstellungManager

        #region ImportManager
        /// <summary>
        /// Handles existing Importe rows only: update, delete, list and find, with no insert here.
        /// In this table the key and its lookup are spelled ID and FindByID.
        /// </summary>
        private class ImportManager : IImportManager
        {
            /// <summary>
            /// Rewrites Importdatum, Importtabelle and Geprüft of the row with this id. The row
            /// must be present.
            /// </summary>
            void IImportManager.Update(int id, DateTime importdatum, int importtabelle, bool geprüft)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.ImporteTableAdapter();
                    a.FillById(c.Importe, id);
                    var k = c.Importe.FindByID(id);
                    k.Importdatum = importdatum;
                    k.Importtabelle = importtabelle;
                    k.Geprüft = geprüft;
                    a.Update(c.Importe);
                }
            }

            void IImportManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.ImporteTableAdapter();
                    a.FillById(c.Importe, id);
                    c.Importe.FindByID(id).Delete();
                    a.Update(c.Importe);
                }
            }

            /// <summary>
            /// Maps each row by hand. The row's ID column feeds the entity's Id.
            /// </summary>
            List<Import> IImportManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.ImporteTableAdapter();
                    a.Fill(c.Importe);
                    var importItems = new List<Import>();
                    foreach (var r in a.GetData())
                    {
                        var i = new Import();
                        i.Id = r.ID;
                        i.Importdatum = r.Importdatum;
                        i.Importtabelle = r.Importtabelle;
                        i.Geprüft = r.Geprüft;
                        importItems.Add(i);
                    }
                    return importItems;
                }
            }

            /// <summary>
            /// Loads one row by id and passes FindByID's result to Helper.ConvertToEntity without a
            /// null check.
            /// </summary>
            Import IImportManager.Find(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.ImporteTableAdapter().FillById(c.Importe, id);
                    return Helper.ConvertToEntity<Import>(c.Importe.FindByID(id));
                }
            }
        }
        #endregion ImportManager

        #region SchuleManager
        /// <summary>
        /// Read-only access to Schulen. It offers three lookups with different handling of a
        /// missing row.
        /// </summary>
        private class SchuleManager : ISchuleManager
        {
            /// <summary>
            /// Copies every Schulen row into a Schule.
            /// </summary>
            List<Schule> ISchuleManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SchulenTableAdapter();
                    a.Fill(c.Schulen);
                    var schulList = new List<Schule>();
                    foreach (var r in a.GetData())
                    {
                        var i = new Schule();
                        i.Schulnummer = r.Schulnummer;
                        i.SchulName1 = r.SchulName1;
                        i.SchulName2 = r.SchulName2;
                        i.SchulName3 = r.SchulName3;
                        i.Straße = r.Straße;
                        i.PLZ = r.PLZ;
                        i.Ort = r.Ort;
                        i.SCF021 = r.SCF021;
                        i.SCF008 = r.SCF008;
                        i.SCK005 = r.SCK005;
                        // Three entity names differ from the row columns: SCK007F takes SCK007SF,
                        // SCK062 takes SCK0062, and SCK063 takes SCK0063. The two mapping blocks
                        // below copy the same pairs.
                        i.SCK007F = r.SCK007SF;
                        i.SCK062 = r.SCK0062;
                        i.SCK063 = r.SCK0063;
                        schulList.Add(i);
                    }
                    return schulList;
                }
            }

            /// <summary>
            /// Returns the school with this Schulnummer, or null when none is found.
            /// </summary>
            Schule ISchuleManager.Find(int schulnummer)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SchulenTableAdapter();
                    a.FillBy(c.Schulen, schulnummer);
                    // Reads from GetDataBySchulnummer's own table, a second query; the FillBy
                    // result in c is not read. With several rows, only the first is used.
                    var r = a.GetDataBySchulnummer(schulnummer).FirstOrDefault();
                    var schule = new Schule();
                    if (r != null)
                    {
                        schule.Schulnummer = r.Schulnummer;
                        schule.SchulName1 = r.SchulName1;
                        schule.SchulName2 = r.SchulName2;
                        schule.SchulName3 = r.SchulName3;
                        schule.Straße = r.Straße;
                        schule.PLZ = r.PLZ;
                        schule.Ort = r.Ort;
                        schule.SCF021 = r.SCF021;
                        schule.SCF008 = r.SCF008;
                        schule.SCK005 = r.SCK005;
                        schule.SCK007F = r.SCK007SF;
                        schule.SCK062 = r.SCK0062;
                        schule.SCK063 = r.SCK0063;
                    }
                    else
                    {
                        // No match yields null rather than an empty Schule, so callers have to
                        // check the result.
                        schule = null;
                    }
                    return schule;
                }
            }

            /// <summary>
            /// Public. Looks up a school by SCK007 and copies the first match.
            /// </summary>
            public Schule FindBySCK007(int SCK007)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SchulenTableAdapter();
                    // Fill loads the whole Schulen table into c, but c is then not read; the
                    // lookup uses GetDataBySCK007. There is no null branch as in Find, so a
                    // matching row has to exist.
                    a.Fill(c.Schulen);
                    var r = a.GetDataBySCK007(SCK007).FirstOrDefault();
                    return new Schule
                    {
                        Schulnummer = r.Schulnummer,
                        SchulName1 = r.SchulName1,
                        SchulName2 = r.SchulName2,
                        SchulName3 = r.SchulName3,
                        Straße = r.Straße,
                        PLZ = r.PLZ,
                        Ort = r.Ort,
                        SCF021 = r.SCF021,
                        SCF008 = r.SCF008,
                        SCK005 = r.SCK005,
                        SCK007F = r.SCK007SF,
                        SCK062 = r.SCK0062,
                        SCK063 = r.SCK0063
                    };
                }
            }
        }
        #endregion SchuleManager

        #region FerienzeiträumeManager
        /// <summary>
        /// Reads and writes FerienZeitRaeume rows. FindByZeitraum additionally drops rows without a
        /// description or with a FreizeitArt of zero or less.
        /// </summary>
        private class FerienZeitraumManager : IFerienZeitraumManager
        {
            /// <summary>
            /// Inserts one row and returns dr.Id read after Update.
            /// </summary>
            int IFerienZeitraumManager.Add(int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeTableAdapter();
                    var d = c.FerienZeitRaeume.NewFerienZeitRaeumeRow();
                    d.Schulnummer = schulnummer;
                    d.Beginn = beginn;
                    d.Ende = ende;
                    d.FreizeitArt = freizeitArt;
                    d.ID_Tabs = iD_Tabs;
                    d.Beschreibung = beschreibung;
                    c.FerienZeitRaeume.AddFerienZeitRaeumeRow(d);
                    a.Update(c.FerienZeitRaeume);
                    return d.Id;
                }
            }

            /// <summary>
            /// Overwrites all columns except Id. Returns 0 once the write has finished, whatever
            /// was changed.
            /// </summary>
            int IFerienZeitraumManager.Update(int id, int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeTableAdapter();
                    a.FillById(c.FerienZeitRaeume, id);
                    var k = c.FerienZeitRaeume.FindById(id);
                    k.Schulnummer = schulnummer;
                    k.Beginn = beginn;
                    k.Ende = ende;
                    k.FreizeitArt = freizeitArt;
                    k.ID_Tabs = iD_Tabs;
                    k.Beschreibung = beschreibung;
                    a.Update(c.FerienZeitRaeume);
                }
                return 0;
            }

            /// <summary>
            /// Load, mark Deleted, then Update. The row with this id must be present.
            /// </summary>
            void IFerienZeitraumManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeTableAdapter();
                    a.FillById(c.FerienZeitRaeume, id);
                    c.FerienZeitRaeume.FindById(id).Delete();
                    a.Update(c.FerienZeitRaeume);
                }
            }

            /// <summary>
            /// Copies every row, with no filtering.
            /// </summary>
            List<FerienZeitRaum> IFerienZeitraumManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeTableAdapter();
                    a.Fill(c.FerienZeitRaeume);
                    var ferienzeitraumList = new List<FerienZeitRaum>();
                    foreach (var r in a.GetData())
                    {
                        var i = new FerienZeitRaum();
                        i.Id = r.Id;
                        i.Schulnummer = r.Schulnummer;
                        i.Beginn = r.Beginn;
                        i.Ende = r.Ende;
                        i.FreizeitArt = r.FreizeitArt;
                        i.Beschreibung = r.Beschreibung;
                        i.ID_Tabs = r.ID_Tabs;
                        ferienzeitraumList.Add(i);
                    }
                    return ferienzeitraumList;
                }
            }

            /// <summary>
            /// Passes beginn and ende to the adapter's range query. The rows come from
            /// GetDataByZeitraum, a second query, and are filtered before they are returned.
            /// </summary>
            List<FerienZeitRaum> IFerienZeitraumManager.FindByZeitraum(DateTime beginn, DateTime ende)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeTableAdapter();
                    a.FillByZeitraum(c.FerienZeitRaeume, beginn, ende);
                    var ferienzeitraumList = new List<FerienZeitRaum>();
                    foreach (var r in a.GetDataByZeitraum(beginn, ende))
                    {
                        // Only rows with a non-empty Beschreibung and a FreizeitArt above zero are
                        // kept. A row with an empty Beschreibung, or one with FreizeitArt 0, is
                        // skipped; a row with text and FreizeitArt 2 is returned.
                        if (!string.IsNullOrEmpty(r.Beschreibung) && r.FreizeitArt > 0)
                        {
                            var i = new FerienZeitRaum();
                            i.Id = r.Id;
                            i.Schulnummer = r.Schulnummer;
                            i.Beginn = r.Beginn;
                            i.Ende = r.Ende;
                            i.FreizeitArt = r.FreizeitArt;
                            i.Beschreibung = r.Beschreibung;
                            i.ID_Tabs = r.ID_Tabs;
                            ferienzeitraumList.Add(i);
                        }
                    }
                    return ferienzeitraumList;
                }
            }
        }
        #endregion FerienzeiträumeManager

        #region HistorieManager
        /// <summary>
        /// Writes and reads Historie rows. Add stamps each entry with the user and the time itself.
        /// </summary>
        private class HistorieManager : IHistorieManager
        {
            /// <summary>
            /// Appends one entry and returns 0 once it is written. The new row's id is not
            /// reported.
            /// </summary>
            int IHistorieManager.Add(string alterWert, string neuerWert, int aktion)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.HistorieTableAdapter();
                    var dr = c.Historie.NewHistorieRow();
                    // User comes from the static Historie.Benutzer, so whatever value it holds
                    // when Add runs is what gets stored.
                    dr.User = Historie.Benutzer;
                    // DateTime.Now gives local time including the time of day, taken when the row
                    // is built.
                    dr.Datum = DateTime.Now;
                    dr.AlterWert = alterWert;
                    dr.NeuerWert = neuerWert;
                    dr.Aktion = aktion;
                    c.Historie.AddHistorieRow(dr);
                    a.Update(c.Historie);
                    return 0;
                }
            }

            void IHistorieManager.Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.HistorieTableAdapter();
                    a.FillById(c.Historie, id);
                    c.Historie.FindById(id).Delete();
                    a.Update(c.Historie);
                }
            }

            /// <summary>
            /// Copies every Historie row, with User as stored. QueryManager.FindAllHistorie is the
            /// reader that joins User to Benutzer.
            /// </summary>
            List<Historie> IHistorieManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.HistorieTableAdapter();
                    a.Fill(c.Historie);
                    var historieList = new List<Historie>();
                    foreach (var r in a.GetData())
                    {
                        var h = new Historie();
                        h.Id = r.Id;
                        h.User = r.User;
                        h.Datum = r.Datum;
                        h.AlterWert = r.AlterWert;
                        h.NeuerWert = r.NeuerWert;
                        h.Aktion = r.Aktion;
                        historieList.Add(h);
                    }
                    return historieList;
                }
            }
        }
        #endregion HistorieManager

        #region FreizeitArtManager
        /// <summary>
        /// Read-only list of FreizeitArten rows.
        /// </summary>
        private class FreizeitArtManager : IFreizeitArtManager
        {
            List<FreizeitArt> IFreizeitArtManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FreizeitArtenTableAdapter();
                    var freizeitArtList = new List<FreizeitArt>();
                    // GetData queries the database directly; c is created but never filled or
                    // read.
                    foreach (var r in a.GetData())
                    {
                        var e = new FreizeitArt();
                        e.ID = r.ID;
                        e.Bezeichnung = r.Bezeichnung;
                        freizeitArtList.Add(e);
                    }
                    return freizeitArtList;
                }
            }
        }
        #endregion FreizeitArtManager

        #region FerienZeitRaumAllgemeinManager
        /// <summary>
        /// Read-only list of FerienZeitRaeumeAllgemein rows taken from GetData. The DataSet c is
        /// not used.
        /// </summary>
        private class FerienZeitRaumAllgemeinManager : IFerienZeitRaumAllgemeinManager
        {
            List<FerienZeitRaumAllgemein> IFerienZeitRaumAllgemeinManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.FerienZeitRaeumeAllgemeinTableAdapter();
                    var ferienzeitraumalgemeinList = new List<FerienZeitRaumAllgemein>();
                    foreach (var r in a.GetData())
                    {
                        var f = new FerienZeitRaumAllgemein();
                        f.ID = r.ID;
                        f.Beginn = r.Beginn;
                        f.Ende = r.Ende;
                        f.FreizeitArt = r.FreizeitArt;
                        f.Beschreibung = r.Beschreibung;
                        ferienzeitraumalgemeinList.Add(f);
                    }
                    return ferienzeitraumalgemeinList;
                }
            }
        }
        #endregion FerienZeitRaumAllgemeinManager

        #region KrankheitsgrundManager
        /// <summary>
        /// Read-only list of Krankheitsgruende rows ordered by Sort.
        /// </summary>
        private class KrankheitsgrundManager : IKrankheitsgrundManager
        {
            List<Krankheitsgrund> IKrankheitsgrundManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.KrankheitsgruendeTableAdapter();
                    a.Fill(c.Krankheitsgruende);
                    var krankheitsgrundlist = new List<Krankheitsgrund>();
                    // Rows are sorted by Sort in ascending order, in memory. OrderBy is stable, so
                    // rows with equal Sort keep the order GetData returned. The Fill into c is not
                    // read.
                    foreach (var r in a.GetData().OrderBy(k => k.Sort))
                    {
                        var k = new Krankheitsgrund();
                        k.ID = r.ID;
                        k.Sort = r.Sort;
                        k.Kennung = r.Kennung;
                        k.Klartext = r.Klartext;
                        k.Stat_Relevant = r.Stat_Relevant;
                        k.GM_Relevant = r.GM_Relevant;
                        k.BEM_Relevant = r.BEM_Relevant;
                        k.LFZ_Relevant = r.LFZ_Relevant;
                        k.RV_Kennungen = r.RV_Kennungen;
                        k.Gueltig = r.Gueltig;
                        k.Gueltig_ab = r.Gueltig_ab;
                        k.Gueltig_bis = r.Gueltig_bis;
                        krankheitsgrundlist.Add(k);
                    }
                    return krankheitsgrundlist;
                }
            }
        }
        #endregion KrankheitsgrundManager

        #region Maßnahmenart
        /// <summary>
        /// Read-only list of Maßnahmenarten rows copied from GetData.
        /// </summary>
        private class MaßnahmenartManager : IMaßnahmenartManager
        {
            List<Maßnahmenart> IMaßnahmenartManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmenartenTableAdapter();
                    a.Fill(c.Maßnahmenarten);
                    var maßnahmenartList = new List<Maßnahmenart>();
                    foreach (var r in a.GetData())
                    {
                        var m = new Maßnahmenart();
                        m.ID = r.ID;
                        m.Bezeichnung = r.Bezeichnung;
                        maßnahmenartList.Add(m);
                    }
                    return maßnahmenartList;
                }
            }
        }
        #endregion Maßnahmenart

        #region MaßnahmenübersichtManager
        /// <summary>
        /// Reads and writes Maßnahmenübersicht rows. Delete, Find, FindAll and Update are public
        /// members, while Add is an explicit interface implementation.
        /// </summary>
        private class MaßnahmenübersichtManager : IMaßnahmenübersichtManager
        {
            /// <summary>
            /// Inserts one row and returns the GetScopeId value, or -1 when it yields none.
            /// </summary>
            int IMaßnahmenübersichtManager.Add(int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmenübersichtTableAdapter();
                    var dr = c.Maßnahmenübersicht.NewMaßnahmenübersichtRow();
                    dr.Schulnummer = schulnummer;
                    dr.Lehrer = lehrer;
                    dr.Erledigt = erledigt;
                    dr.MaßnahmenArt = maßnahmenArt;
                    dr.GültigAb = gültigAb;
                    c.Maßnahmenübersicht.AddMaßnahmenübersichtRow(dr);
                    a.Update(c.Maßnahmenübersicht);
                    var newId = a.GetScopeId();
                    if (!newId.HasValue) return -1;
                    return newId.Value;
                }
            }

            /// <summary>
            /// Load, mark Deleted, then Update. The row with this id must be present.
            /// </summary>
            public void Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmenübersichtTableAdapter();
                    a.FillById(c.Maßnahmenübersicht, id);
                    c.Maßnahmenübersicht.FindById(id).Delete();
                    a.Update(c.Maßnahmenübersicht);
                }
            }

            /// <summary>
            /// Loads one row and passes FindById's result to Helper.ConvertToEntity without a null
            /// check.
            /// </summary>
            public Maßnahmenübersicht Find(int maßnahmenübersichtId)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.MaßnahmenübersichtTableAdapter().FillById(c.Maßnahmenübersicht, maßnahmenübersichtId);
                    return Helper.ConvertToEntity<Maßnahmenübersicht>(c.Maßnahmenübersicht.FindById(maßnahmenübersichtId));
                }
            }

            public List<Maßnahmenübersicht> FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmenübersichtTableAdapter();
                    a.Fill(c.Maßnahmenübersicht);
                    var maßnahmenübersichtList = new List<Maßnahmenübersicht>();
                    foreach (var r in a.GetData())
                    {
                        var m = new Maßnahmenübersicht();
                        m.Id = r.Id;
                        m.Schulnummer = r.Schulnummer;
                        m.Lehrer = r.Lehrer;
                        m.Erledigt = r.Erledigt;
                        m.MaßnahmenArt = r.MaßnahmenArt;
                        m.GültigAb = r.GültigAb;
                        maßnahmenübersichtList.Add(m);
                    }
                    return maßnahmenübersichtList;
                }
            }

            /// <summary>
            /// Overwrites every column except Id. The row must be present.
            /// </summary>
            public void Update(int id, int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmenübersichtTableAdapter();
                    a.FillById(c.Maßnahmenübersicht, id);
                    var r = c.Maßnahmenübersicht.FindById(id);
                    r.Schulnummer = schulnummer;
                    r.Lehrer = lehrer;
                    r.Erledigt = erledigt;
                    r.MaßnahmenArt = maßnahmenArt;
                    r.GültigAb = gültigAb;
                    a.Update(c.Maßnahmenübersicht);
                }
            }
        }
        #endregion MaßnahmenübersichtManager

        #region MaßnahmenübersichtMitLehrerdatenManager
        /// <summary>
        /// Read-only list built by Helper.ToList from the filled MaßnahmenübersichtMitLehrerdaten
        /// table.
        /// </summary>
        private class MaßnahmenübersichtMitLehrerdatenManager : IMaßnahmenübersichtMitLehrerdatenManager
        {
            List<MaßnahmenübersichtMitLehrerdaten> IMaßnahmenübersichtMitLehrerdatenManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.MaßnahmenübersichtMitLehrerdatenTableAdapter().Fill(c.MaßnahmenübersichtMitLehrerdaten);
                    var l = Helper.ToList<MaßnahmenübersichtMitLehrerdaten>(c.MaßnahmenübersichtMitLehrerdaten);
                    return l;
                }
            }
        }
        #endregion MaßnahmenübersichtMitLehrerdatenManager

        #region Maßnahmendetail Manager
        /// <summary>
        /// Reads and writes Maßnahmendetails rows, each linking a MaßnameId to a KrankheitstageId.
        /// The row column is spelled MaßnameId, while the entity field is MaßnahmeId.
        /// </summary>
        private class MaßnahmendetailsManager : IMaßnahmendetailsManager
        {
            /// <summary>
            /// Inserts one link row and returns 0; the new row's id is not reported. The parameter
            /// krankentageId feeds the KrankheitstageId column.
            /// </summary>
            int IMaßnahmendetailsManager.Add(int maßnahmeId, int krankentageId)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    var dr = c.Maßnahmendetails.NewMaßnahmendetailsRow();
                    dr.MaßnameId = maßnahmeId;
                    dr.KrankheitstageId = krankentageId;
                    c.Maßnahmendetails.AddMaßnahmendetailsRow(dr);
                    a.Update(c.Maßnahmendetails);
                    return 0;
                }
            }

            /// <summary>
            /// Deletes one link row by its own id. That row must be present.
            /// </summary>
            public void Delete(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    a.FillById(c.Maßnahmendetails, id);
                    c.Maßnahmendetails.FindById(id).Delete();
                    a.Update(c.Maßnahmendetails);
                }
            }

            /// <summary>
            /// Removes all link rows that FillByMaßnahmeId loads for this id. When it loads none,
            /// the loop is skipped and Update has nothing to send.
            /// </summary>
            public void DeleteMaßnahme(int maßnahmenId)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    a.FillByMaßnahmeId(c.Maßnahmendetails, maßnahmenId);
                    // The rows of c.Maßnahmendetails are marked as deleted, and the Update call
                    // writes them.
                    foreach (var r in c.Maßnahmendetails)
                    {
                        // For rows loaded from the database, Delete only changes the RowState and
                        // leaves the row in the collection. The foreach therefore keeps running
                        // without a collection-modified error.
                        r.Delete();
                    }
                    a.Update(c.Maßnahmendetails);
                }
            }

            Maßnahmendetails IMaßnahmendetailsManager.Find(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter().FillById(c.Maßnahmendetails, id);
                    return Helper.ConvertToEntity<Maßnahmendetails>(c.Maßnahmendetails.FindById(id));
                }
            }

            /// <summary>
            /// Copies only the two link columns; the entities carry no row id.
            /// </summary>
            List<Maßnahmendetails> IMaßnahmendetailsManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    a.Fill(c.Maßnahmendetails);
                    var maßnahmendetailsList = new List<Maßnahmendetails>();
                    foreach (var r in a.GetData())
                    {
                        var m = new Maßnahmendetails();
                        m.MaßnahmeId = r.MaßnameId;
                        m.KrankentageId = r.KrankheitstageId;
                        maßnahmendetailsList.Add(m);
                    }
                    return maßnahmendetailsList;
                }
            }

            /// <summary>
            /// Returns the link rows for one KrankheitstageId, read from GetDataByKrankheitstagId's
            /// own table rather than from c.
            /// </summary>
            List<Maßnahmendetails> IMaßnahmendetailsManager.FindKrankheitstageById(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    a.FillByKrankheitstagId(c.Maßnahmendetails, id);
                    var maßnahmendetailsList = new List<Maßnahmendetails>();
                    foreach (var r in a.GetDataByKrankheitstagId(id))
                    {
                        var m = new Maßnahmendetails();
                        m.MaßnahmeId = r.MaßnameId;
                        m.KrankentageId = r.KrankheitstageId;
                        maßnahmendetailsList.Add(m);
                    }
                    return maßnahmendetailsList;
                }
            }

            /// <summary>
            /// Returns the link rows for one MaßnameId, read from GetDataByMaßnahmeId's own table
            /// rather than from c.
            /// </summary>
            List<Maßnahmendetails> IMaßnahmendetailsManager.FindMaßnahmenById(int id)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.MaßnahmendetailsTableAdapter();
                    a.FillByMaßnahmeId(c.Maßnahmendetails, id);
                    var maßnahmendetailsList = new List<Maßnahmendetails>();
                    foreach (var r in a.GetDataByMaßnahmeId(id))
                    {
                        var m = new Maßnahmendetails();
                        m.MaßnahmeId = r.MaßnameId;
                        m.KrankentageId = r.KrankheitstageId;
                        maßnahmendetailsList.Add(m);
                    }
                    return maßnahmendetailsList;
                }
            }
        }
        #endregion Maßnahmendetails Manager

        #region RechtsVerhältnisManager
        /// <summary>
        /// Read-only list of RechtsVerhaeltnisse rows ordered by Sort.
        /// </summary>
        private class RechtsVerhaeltnisManager : IRechtsVerhaeltnisManager
        {
            List<RechtsVerhaeltnis> IRechtsVerhaeltnisManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.RechtsVerhaeltnisseTableAdapter();
                    a.Fill(c.RechtsVerhaeltnisse);
                    var rvList = new List<RechtsVerhaeltnis>();
                    // Sorts GetData's rows by Sort in ascending order, in memory. Ties keep the
                    // order in which the rows arrived.
                    foreach (var r in a.GetData().OrderBy(r => r.Sort))
                    {
                        var rv = new RechtsVerhaeltnis();
                        rv.ID = r.ID;
                        rv.Sort = r.Sort;
                        rv.Kennung = r.Kennung;
                        rv.Klartext = r.Klartext;
                        rv.Stat_Relevant = r.Stat_Relevant;
                        rv.GM_Relevant = r.GM_Relevant;
                        rv.BEM_Relevant = r.BEM_Relevant;
                        rv.LFZ_Relevant = r.LFZ_Relevant;
                        rv.Gueltig = r.Gueltig;
                        rv.Gueltig_ab = r.Gueltig_ab;
                        rv.Gueltig_bis = r.Gueltig_bis;
                        rvList.Add(rv);
                    }
                    return rvList;
                }
            }
        }
        #endregion RechtsVerhältnisManager

        #region Schulformschlüssel
        /// <summary>
        /// Read-only access to Schulformschluessel rows.
        /// </summary>
        private class SchulformschluesselManager : ISchulformschluesselManager
        {
            List<Schulformschluessel> ISchulformschluesselManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SchulformschluesselTableAdapter();
                    a.Fill(c.Schulformschluessel);
                    var formList = new List<Schulformschluessel>();
                    foreach (var r in a.GetData())
                    {
                        var f = new Schulformschluessel();
                        f.ID = r.ID;
                        f.SCHLUESSEL = r.SCHLUESSEL;
                        f.SCHULFORM = r.SCHULFORM;
                        formList.Add(f);
                    }
                    return formList;
                }
            }

            /// <summary>
            /// Returns a Schulformschluessel for the key, or null when FillBy loads no rows.
            /// </summary>
            Schulformschluessel ISchulformschluesselManager.FindBySchluessel(string schluessel)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SchulformschluesselTableAdapter();
                    a.FillBy(c.Schulformschluessel, schluessel);
                    Schulformschluessel f = null;
                    // Each row replaces f, so when several rows are loaded, the last one
                    // enumerated is returned.
                    foreach (var r in c.Schulformschluessel)
                    {
                        f = new Schulformschluessel();
                        f.ID = r.ID;
                        f.SCHLUESSEL = r.SCHLUESSEL;
                        f.SCHULFORM = r.SCHULFORM;
                    }
                    return f;
                }
            }
        }
        #endregion SchulformschluesselManager

        #region StastikManager
        /// <summary>
        /// Writes and reads Statistik rows. TagesSumme is a double in the entity and a decimal in
        /// the row.
        /// </summary>
        private class StatistikManager : IStatistikManager
        {
            /// <summary>
            /// Inserts one row and returns 0; the new row's id is not reported.
            /// </summary>
            int IStatistikManager.Add(int schulnummer, int gruppe, int spalte, int anzahlLehrer, double tagesSumme, int nettoTage, double quote)
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.StatistikTableAdapter();
                    var dr = c.Statistik.NewStatistikRow();
                    dr.Schulnummer = schulnummer;
                    dr.Gruppe = gruppe;
                    dr.Spalte = spalte;
                    dr.AnzahlLehrer = anzahlLehrer;
                    // The explicit cast to decimal throws OverflowException for NaN, infinities or
                    // values beyond the decimal range, so such a tagesSumme never reaches the
                    // table. An ordinary value such as 12.5 converts exactly.
                    dr.TagesSumme = (decimal)tagesSumme;
                    dr.NettoTage = nettoTage;
                    dr.Quote = quote;
                    c.Statistik.AddStatistikRow(dr);
                    a.Update(c.Statistik);
                    return 0;
                }
            }

            /// <summary>
            /// Runs the adapter's DeleteQuery directly against the database. No rows are loaded,
            /// and c is not used.
            /// </summary>
            void IStatistikManager.Delete()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.StatistikTableAdapter();
                    a.DeleteQuery();
                }
            }

            /// <summary>
            /// Copies every Statistik row; the entities carry no row id.
            /// </summary>
            List<Statistik> IStatistikManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.StatistikTableAdapter();
                    a.Fill(c.Statistik);

                    var statistikList = new List<Statistik>();
                    foreach (var r in a.GetData())
                    {
                        var s = new Statistik();
                        s.Schulnummer = r.Schulnummer;
                        s.Gruppe = r.Gruppe;
                        s.Spalte = r.Spalte;
                        s.AnzahlLehrer = r.AnzahlLehrer;
                        // Converting the decimal back to double can drop digits beyond double
                        // precision. A value that goes through Add and then FindAll can therefore
                        // differ in its last places.
                        s.TagesSumme = (double)r.TagesSumme;
                        s.NettoTage = r.NettoTage;
                        s.Quote = r.Quote;
                        statistikList.Add(s);
                    }
                    return statistikList;
                }
            }
        }
        #endregion StastikManager

        #region StatistikGruppenManager
        /// <summary>
        /// Read-only list of StatistikGruppen rows.
        /// </summary>
        private class StatistikGruppeManager : IStatistikGruppeManager
        {
            List<StatistikGruppe> IStatistikGruppeManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.StatistikGruppenTableAdapter();
                    a.Fill(c.StatistikGruppen);
                    var statistikGruppeList = new List<StatistikGruppe>();
                    foreach (var r in a.GetData())
                    {
                        var i = new StatistikGruppe();
                        i.ID = r.ID;
                        i.Bezeichnung = r.Bezeichnung;
                        statistikGruppeList.Add(i);
                    }
                    return statistikGruppeList;
                }
            }
        }
        #endregion StatistikGruppenManager

        #region StatistikSpaltenManager
        /// <summary>
        /// Read-only list of StatistikSpalten rows, including VonTage and BisTage.
        /// </summary>
        private class StatistikSpalteManager : IStatistikSpalteManager
        {
            List<StatistikSpalte> IStatistikSpalteManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.StatistikSpaltenTableAdapter();
                    a.Fill(c.StatistikSpalten);
                    var statistikSpalteList = new List<StatistikSpalte>();
                    foreach (var r in a.GetData())
                    {
                        var i = new StatistikSpalte();
                        i.ID = r.ID;
                        i.Bezeichnung = r.Bezeichnung;
                        i.VonTage = r.VonTage;
                        i.BisTage = r.BisTage;
                        statistikSpalteList.Add(i);
                    }
                    return statistikSpalteList;
                }
            }
        }
        #endregion StatistikSpaltenManager

        #region SummenbasisManager
        /// <summary>
        /// Read-only list of Summenbasis rows, one entity per row with no row id.
        /// </summary>
        private class SummenbasisManager : ISummenbasisManager
        {
            List<Summenbasis> ISummenbasisManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.SummenbasisTableAdapter();
                    a.Fill(c.Summenbasis);
                    var sumList = new List<Summenbasis>();
                    foreach (var r in a.GetData())
                    {
                        var i = new Summenbasis();
                        i.LehrerId = r.LehrerId;
                        i.Schulnummer = r.Schulnummer;
                        i.Geschlecht_Id = r.Geschlecht_Id;
                        i.RV_Id = r.RV_Id;
                        i.Geburtsdatum = r.Geburtsdatum;
                        i.LfdNr = r.LfdNr;
                        i.KTage = r.KTage;
                        sumList.Add(i);
                    }
                    return sumList;
                }
            }
        }
        #endregion SummenbasisManager

        #region BEMRelevantManager
        /// <summary>
        /// Reads BEMRelevant rows, which are keyed by LehrerId.
        /// </summary>
        private class BEMRelevantManager : IBEMRelevantManager
        {
            List<BEMRelevant> IBEMRelevantManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.BEMRelevantTableAdapter();
                    a.Fill(c.BEMRelevant);
                    var bemList = new List<BEMRelevant>();
                    foreach (var r in a.GetData())
                    {
                        var i = new BEMRelevant();
                        i.LehrerId = r.LehrerId;
                        i.BEMrelevanteTage = r.BEMrelevanteTage;
                        bemList.Add(i);
                    }
                    return bemList;
                }
            }

            /// <summary>
            /// Loads the row for lehrerId and passes FindByLehrerId's result to
            /// Helper.ConvertToEntity without a null check.
            /// </summary>
            BEMRelevant IBEMRelevantManager.Find(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.BEMRelevantTableAdapter().FillById(c.BEMRelevant, lehrerId);
                    return Helper.ConvertToEntity<BEMRelevant>(c.BEMRelevant.FindByLehrerId(lehrerId));
                }
            }

            /// <summary>
            /// Returns BEMrelevanteTage for lehrerId, or 0 when no row is found. A LehrerId whose
            /// row holds 15 gives 15, and one without a row gives 0. A result of 0 therefore does
            /// not show which of the two cases applied.
            /// </summary>
            int IBEMRelevantManager.GetTage(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.BEMRelevantTableAdapter().FillById(c.BEMRelevant, lehrerId);
                    var bem = c.BEMRelevant.FindByLehrerId(lehrerId);
                    if (bem == null) return 0; else return bem.BEMrelevanteTage;
                }
            }
        }
        #endregion BEMRelevantManager

        #region EFZRelevantManager
        /// <summary>
        /// Reads EFZRelevant rows keyed by LehrerId, built the same way as BEMRelevantManager.
        /// </summary>
        private class EFZRelevantManager : IEFZRelevantManager
        {
            List<EFZRelevant> IEFZRelevantManager.FindAll()
            {
                using (var c = new OBMELIADataSet())
                {
                    var a = new OBMELIADataSetTableAdapters.EFZRelevantTableAdapter();
                    a.Fill(c.EFZRelevant);
                    var efzList = new List<EFZRelevant>();
                    foreach (var r in a.GetData())
                    {
                        var b = new EFZRelevant();
                        b.LehrerId = r.LehrerId;
                        b.EFZrelevanteTage = r.EFZrelevanteTage;
                        efzList.Add(b);
                    }
                    return efzList;
                }
            }

            EFZRelevant IEFZRelevantManager.Find(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.EFZRelevantTableAdapter().FillById(c.EFZRelevant, lehrerId);
                    return Helper.ConvertToEntity<EFZRelevant>(c.EFZRelevant.FindByLehrerId(lehrerId));
                }
            }

            /// <summary>
            /// Returns EFZrelevanteTage for lehrerId, or 0 when no row is found. The local name bem
            /// holds the EFZRelevant row.
            /// </summary>
            int IEFZRelevantManager.GetTage(int lehrerId)
            {
                using (var c = new OBMELIADataSet())
                {
                    new OBMELIADataSetTableAdapters.EFZRelevantTableAdapter().FillById(c.EFZRelevant, lehrerId);
                    var bem = c.EFZRelevant.FindByLehrerId(lehrerId);
                    if (bem == null) return 0; else return bem.EFZrelevanteTage;
                }
            }
        }
        #endregion EFZRelevantManager

        #region Queries
        /// <summary>
        /// Runs fixed SQL over OleDb and reads the results by column position rather than by name.
        /// </summary>
        private class QueryManager : IQueryManager
        {
            /// <summary>
            /// Lists every Historie entry together with the Benutzerkennung, Nachname and Vorname
            /// of the Benutzer it points to. The Benutzerkennung goes into the entity's User field.
            /// </summary>
            List<QueryHistorie> IQueryManager.FindAllHistorie()
            {
                // The INNER JOIN drops Historie rows whose User has no matching Benutzer.Id. The
                // column order in this SELECT fixes the reader indexes 0 to 7 used below.
                string sqlString = "SELECT Historie.Id, Benutzer.Benutzerkennung, Historie.Datum, Historie.AlterWert, Historie.NeuerWert, Historie.Aktion, Benutzer.Nachname, Benutzer.Vorname FROM(Historie INNER JOIN Benutzer ON Historie.[User] = Benutzer.Id)";
                List<QueryHistorie> historieItems = new List<QueryHistorie>();
                // The connection string comes from QueryHistorie.Connection. The two queries below
                // read the OBMELIAConnectionString setting instead.
                using (OleDbConnection con = new OleDbConnection(QueryHistorie.Connection))
                using (OleDbCommand cmd = new OleDbCommand(sqlString, con))
                {
                    con.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        var h = new QueryHistorie();
                        // Id, Benutzerkennung, Datum and Aktion are cast directly, so a DBNull in
                        // any of them throws InvalidCastException. The other text columns go
                        // through ToString first, which turns a DBNull into an empty string.
                        h.Id = (int)reader[0];
                        h.User = (string)reader[1];
                        h.Datum = (DateTime)reader[2];
                        h.AlterWert = (string)reader[3].ToString();
                        h.NeuerWert = (string)reader[4].ToString();
                        h.Aktion = (int)reader[5];
                        h.Nachname = (string)reader[6].ToString();
                        h.Vorname = (string)reader[7].ToString();
                        historieItems.Add(h);
                    }
                }
                return historieItems;
            }

            /// <summary>
            /// Returns three counts, each labelled by the text in its Typ column, from three
            /// different row sources filtered by a day threshold.
            /// </summary>
            List<QueryOffeneMaßnahmen> IQueryManager.FindAllOffeneMaßnahmen()
            {
                List<QueryOffeneMaßnahmen> offeneMaßnahmenItems = new List<QueryOffeneMaßnahmen>();
                // Each SELECT is an aggregate without GROUP BY, so it yields exactly one row even
                // when the count is 0. The UNION therefore returns three rows, each with a
                // different Typ. For example, a source with 5 rows above 42 in its day column
                // gives Anzahl 5 under its label. UNION does not fix the row order, so Typ is what
                // identifies each row. The only ? marker is the date compared with
                // DatumEndeKrankheit.
                string sqlString = "SELECT Count(Id) AS Anzahl, \"BEM-Maßnahme(n)\" As Typ FROM abfBEMrelevanteTage WHERE ((abfBEMrelevanteTage.[BEBrelTage])>42) UNION SELECT Count(Id) AS Anzahl, \"Lohnfortzahlungsmaßnahme(n)\" As Typ FROM abfrEFZrelevanteTage WHERE ((abfrEFZrelevanteTage.[EFZrelTage])>42) UNION SELECT Count(Id) AS Anzahl, \"Gesundmeldung(en)\" As Typ FROM abfrGMrelevanteTageBisHeute WHERE  (((abfrGMrelevanteTageBisHeute.[GMrelTage])>42) AND (DatumEndeKrankheit<?));";

                string strConnection = Obmelia.Data.Properties.Settings.Default.OBMELIAConnectionString;
                using (OleDbConnection con = new OleDbConnection(strConnection))
                using (OleDbCommand cmd = new OleDbCommand(sqlString, con))
                {
                    // OleDb binds ? markers by position and ignores the parameter name, so an
                    // empty name is enough. DateTime.Today carries a midnight time, so only rows
                    // with DatumEndeKrankheit before today are counted.
                    cmd.Parameters.Add("", OleDbType.Date).Value = DateTime.Today;
                    con.Open();
                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        var q = new QueryOffeneMaßnahmen();
                        // Anzahl is unboxed straight to int, so the provider has to return the
                        // count as a 32-bit integer or the cast throws.
                        q.Anzahl = (int)reader[0];
                        q.Typ = reader[1].ToString();
                        offeneMaßnahmenItems.Add(q);
                    }
                }
                return offeneMaßnahmenItems;
            }

            /// <summary>
            /// Counts the Lehrerkrankheitstage rows of lehrerId, other than the row with this id,
            /// whose date range overlaps beginn to ende with both ends included.
            /// </summary>
            int IQueryManager.AnzahlÜberlappenderZeiträume(int id, int lehrerId, DateTime beginn, DateTime ende)
            {
                string strConnection = Obmelia.Data.Properties.Settings.Default.OBMELIAConnectionString;
                // Two ranges overlap when each starts no later than the other ends. Take an
                // existing row from the 3rd to the 7th. A range from the 7th to the 10th counts,
                // since 3 <= 10 and 7 >= 7. A range from the 8th to the 10th does not, since 7 >=
                // 8 fails.
                string sqlString = "SELECT Id FROM Lehrerkrankheitstage WHERE LehrerId=? AND Id<>? AND DatumBeginn<=? AND DatumEnde>=?;";
                int anzahl = 0;
                using (OleDbConnection con = new OleDbConnection(strConnection))
                using (OleDbCommand cmd = new OleDbCommand(sqlString, con))
                {
                    // Values are added in the order of the ? markers: LehrerId, then the Id to
                    // exclude, then ende for DatumBeginn<=? and beginn for DatumEnde>=?. Swapping
                    // ende and beginn would change which ranges are counted.
                    cmd.Parameters.Add("", OleDbType.Integer).Value = lehrerId;
                    cmd.Parameters.Add("", OleDbType.Integer).Value = id;
                    cmd.Parameters.Add("", OleDbType.Date).Value = ende;
                    cmd.Parameters.Add("", OleDbType.Date).Value = beginn;
                    con.Open();
                    var reader = cmd.ExecuteReader();
                    // Rows are counted by reading them one at a time; only their number is used,
                    // not their Id values.
                    while (reader.Read())
                    {
                        anzahl++;
                    }
                }
                return anzahl;
            }
        }
        #endregion Queries
    }
    #endregion DataSetManager
}
