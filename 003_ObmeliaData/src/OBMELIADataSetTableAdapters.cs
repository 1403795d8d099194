/*
 * Table adapters that read and write the tables and stored queries of the OBMELIADataSet over OLE
 * DB. The generic base class holds the table name, the SELECT text, the sort order and which of
 * the two connection strings to use. Derived adapters pass only those values and add filtered Fill
 * and GetData variants that append a WHERE condition with positional parameters. Each call opens
 * and closes its own connection. The only state kept between calls is the identity value of the
 * most recent INSERT, which Update records and GetScopeId hands back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using Obmelia.Data.Properties;

namespace Obmelia.Data.OBMELIADataSetTableAdapters
{
    #region Basisklasse

    /// <summary>
    /// Liest und schreibt eine Tabelle des OBMELIADataSet. Die Verbindung kommt bei jedem Aufruf
    /// aus Properties.Settings.Default (GPCTABS.mdb oder OBMELIA.mdb). Update baut INSERT, UPDATE
    /// und DELETE mit ?-Parametern aus den Spalten der Tabelle; nach einem INSERT wird der neue
    /// Zählerwert mit SELECT @@IDENTITY auf derselben Verbindung gelesen, in die Zeile geschrieben
    /// und für GetScopeId gemerkt.
    /// </summary>
    public abstract class TabellenAdapter<TTable> : Component where TTable : DataTable, new()
    {
        /// <summary>
        /// Names the table that Update writes to with INSERT, UPDATE and DELETE; the SELECT text in
        /// abfrage may read from joins or stored queries instead.
        /// </summary>
        private readonly string tabelle;
        /// <summary>
        /// The SELECT text without WHERE or ORDER BY; FillWo appends both, so a query passed in
        /// must not contain either clause itself.
        /// </summary>
        private readonly string abfrage;
        private readonly string sortierung;
        /// <summary>
        /// Chooses the connection string: true for GPCTABSConnectionString, false for
        /// OBMELIAConnectionString.
        /// </summary>
        private readonly bool gpctabs;
        /// <summary>
        /// Written only by the RowUpdated handler in Update and overwritten by every insert on this
        /// instance; it is not reset between Update calls.
        /// </summary>
        private int? letzteId;

        protected TabellenAdapter(string tabelle, string abfrage, string sortierung, bool gpctabs)
        {
            this.tabelle = tabelle;
            // With no query given, the whole table is read, for example "SELECT * FROM
            // [Benutzer]".
            this.abfrage = abfrage ?? "SELECT * FROM [" + tabelle + "]";
            this.sortierung = sortierung;
            this.gpctabs = gpctabs;
            // Defaults to true, so each Fill replaces the table's rows instead of adding to them.
            ClearBeforeFill = true;
        }

        /// <summary>
        /// Leert die Tabelle vor dem Füllen.
        /// </summary>
        public bool ClearBeforeFill { get; set; }

        /// <summary>
        /// Der Zählerwert des letzten INSERT dieses Adapters, null wenn keiner geschrieben wurde.
        /// </summary>
        protected int? LetzteId
        {
            get { return letzteId; }
        }

        protected OleDbConnection Verbindung()
        {
            // Builds a new, unopened connection on every call, reading the setting each time, so
            // no connection outlives a single Fill, Skalar, Ausfuehren or Update.
            return new OleDbConnection(gpctabs ? Settings.Default.GPCTABSConnectionString : Settings.Default.OBMELIAConnectionString);
        }

        private static OleDbCommand Befehl(OleDbConnection verbindung, string sql, object[] werte)
        {
            // OLE DB binds ? markers by position, so the order of werte must match the order of
            // the ? markers in sql; the parameters carry no names.
            var befehl = new OleDbCommand(sql, verbindung);
            foreach (var wert in werte)
            {
                // A null value becomes DBNull.Value; a condition such as "Benutzerkennung = ?"
                // then compares with NULL and matches no row.
                befehl.Parameters.Add(new OleDbParameter { Value = wert ?? DBNull.Value });
            }
            return befehl;
        }

        /// <summary>
        /// Füllt die Tabelle mit der Abfrage, eingeschränkt durch die Bedingung (mit ?-Parametern).
        /// </summary>
        protected int FillWo(TTable table, string bedingung, params object[] werte)
        {
            // Example: FillByLehrerId on the Lehrerkrankheitstage adapter with 5 builds "SELECT *
            // FROM [Lehrerkrankheitstage] WHERE LehrerId = ? ORDER BY DatumBeginn" and binds 5 to
            // the marker.
            var sql = abfrage + (bedingung == null ? "" : " WHERE " + bedingung) + (sortierung == null ? "" : " ORDER BY " + sortierung);
            // The connection is left closed here; OleDbDataAdapter.Fill opens a closed connection
            // itself and closes it again afterwards.
            using (var verbindung = Verbindung())
            using (var adapter = new OleDbDataAdapter(Befehl(verbindung, sql, werte)))
            {
                // When ClearBeforeFill is false, rows are added to what is already there;
                // DataAdapter.Fill then refreshes rows whose primary key already exists instead of
                // duplicating them.
                if (ClearBeforeFill) table.Clear();
                // Returns the number of rows Fill added or refreshed, which is 0 when the
                // condition matches nothing.
                return adapter.Fill(table);
            }
        }

        /// <summary>
        /// Same query as FillWo, but into a new table of type TTable, so ClearBeforeFill has no
        /// effect on the result.
        /// </summary>
        protected TTable DatenWo(string bedingung, params object[] werte)
        {
            var table = new TTable();
            FillWo(table, bedingung, werte);
            return table;
        }

        protected object Skalar(string sql, params object[] werte)
        {
            using (var verbindung = Verbindung())
            using (var befehl = Befehl(verbindung, sql, werte))
            {
                // ExecuteScalar needs an open connection, unlike the adapter-based Fill.
                verbindung.Open();
                // Returns the first column of the first row, null when there is no row, and
                // DBNull.Value when the value is NULL, as with Max over no rows.
                return befehl.ExecuteScalar();
            }
        }

        protected int Ausfuehren(string sql, params object[] werte)
        {
            using (var verbindung = Verbindung())
            using (var befehl = Befehl(verbindung, sql, werte))
            {
                verbindung.Open();
                // Returns the number of rows the statement affected.
                return befehl.ExecuteNonQuery();
            }
        }

        public virtual int Fill(TTable table)
        {
            // A null condition leaves out the WHERE clause, so every row of the query is read in
            // the adapter's sort order.
            return FillWo(table, null);
        }

        public virtual TTable GetData()
        {
            return DatenWo(null);
        }

        /// <summary>
        /// Schreibt neue, geänderte und gelöschte Zeilen in die Datenbank (Schlüssel: der
        /// Primärschlüssel der Tabelle; ohne ihn nur INSERT).
        /// </summary>
        public virtual int Update(TTable table)
        {
            // UPDATE and DELETE need exactly one key column; with no primary key or a composite
            // one, schluessel stays null and only the INSERT command is built.
            var schluessel = table.PrimaryKey.Length == 1 ? table.PrimaryKey[0] : null;
            // Auto-increment columns are left out because the database assigns their values; when
            // the key is such a column it is therefore absent from spalten and werte alike.
            var spalten = table.Columns.Cast<DataColumn>().Where(s => !s.AutoIncrement).ToList();
            // The key is excluded from the SET list, so an UPDATE never writes the key column
            // itself.
            var werte = spalten.Where(s => s != schluessel).ToList();
            using (var verbindung = Verbindung())
            using (var adapter = new OleDbDataAdapter())
            {
                // Example: with columns Id (auto-increment key), LehrerId and DatumBeginn this
                // yields "INSERT INTO [T] ([LehrerId], [DatumBeginn]) VALUES (?, ?)".
                adapter.InsertCommand = new OleDbCommand("INSERT INTO [" + tabelle + "] (" + string.Join(", ", spalten.Select(s => "[" + s.ColumnName + "]"))
                    + ") VALUES (" + string.Join(", ", spalten.Select(s => "?")) + ")", verbindung);
                // Each parameter reads the Current value of its column by SourceColumn, in the
                // same order as the column list.
                Parameter(adapter.InsertCommand, spalten, DataRowVersion.Current);
                if (schluessel != null)
                {
                    // For the same columns this yields "UPDATE [T] SET [LehrerId] = ?,
                    // [DatumBeginn] = ? WHERE [Id] = ?"; the parameters are added in that order
                    // below.
                    adapter.UpdateCommand = new OleDbCommand("UPDATE [" + tabelle + "] SET " + string.Join(", ", werte.Select(s => "[" + s.ColumnName + "] = ?"))
                        + " WHERE [" + schluessel.ColumnName + "] = ?", verbindung);
                    Parameter(adapter.UpdateCommand, werte, DataRowVersion.Current);
                    // The key is bound with its Original version, so a row whose key was changed
                    // in memory is still found under its stored value.
                    Parameter(adapter.UpdateCommand, new[] { schluessel }, DataRowVersion.Original);
                    // DELETE matches on the Original key alone; no other column is compared.
                    adapter.DeleteCommand = new OleDbCommand("DELETE FROM [" + tabelle + "] WHERE [" + schluessel.ColumnName + "] = ?", verbindung);
                    // Without a single key column the adapter has no UpdateCommand or
                    // DeleteCommand, so modified or deleted rows in the table make adapter.Update
                    // throw.
                    Parameter(adapter.DeleteCommand, new[] { schluessel }, DataRowVersion.Original);
                }
                // The identity value is read back only when the single key column is
                // auto-increment, because only then does the database assign the key.
                if (schluessel != null && schluessel.AutoIncrement)
                {
                    adapter.RowUpdated += (sender, e) =>
                    {
                        // Ignores UPDATE and DELETE as well as inserts whose status is not
                        // Continue, so an insert that failed or was skipped does not change
                        // letzteId.
                        if (e.StatementType != StatementType.Insert || e.Status != UpdateStatus.Continue) return;
                        // @@IDENTITY is tracked per connection, so it must run on the connection
                        // that just executed the INSERT; that connection is still open while
                        // adapter.Update runs.
                        using (var identity = new OleDbCommand("SELECT @@IDENTITY", e.Command.Connection))
                        {
                            letzteId = Convert.ToInt32(identity.ExecuteScalar());
                        }
                        // Puts the database's key into the row in place of the value the DataTable
                        // generated locally, so child rows and later updates use the stored key.
                        e.Row[schluessel] = letzteId.Value;
                    };
                }
                // adapter.Update opens and closes the connection itself and returns the number of
                // rows it wrote successfully.
                return adapter.Update(table);
            }
        }

        private static void Parameter(OleDbCommand befehl, IEnumerable<DataColumn> spalten, DataRowVersion version)
        {
            foreach (var spalte in spalten)
            {
                // The empty name suits positional ? markers; size 0 leaves the length to the
                // provider, and SourceColumn ties each parameter to the column whose value it
                // takes per row.
                befehl.Parameters.Add(new OleDbParameter("", Typ(spalte.DataType), 0, spalte.ColumnName) { SourceVersion = version });
            }
        }

        /// <summary>
        /// Maps a column's .NET type to the OLE DB parameter type: DateTime to Date, decimal to
        /// Currency, string to VarWChar.
        /// </summary>
        private static OleDbType Typ(Type typ)
        {
            if (typ == typeof(DateTime)) return OleDbType.Date;
            if (typ == typeof(bool)) return OleDbType.Boolean;
            if (typ == typeof(double)) return OleDbType.Double;
            if (typ == typeof(decimal)) return OleDbType.Currency;
            if (typ == typeof(byte)) return OleDbType.UnsignedTinyInt;
            if (typ == typeof(string)) return OleDbType.VarWChar;
            // Every type not listed above, including int, short and long, is sent as Integer.
            return OleDbType.Integer;
        }
    }

    #endregion

    #region Adapter OBMELIA.mdb

    public class LehrerstammdatenTableAdapter : TabellenAdapter<OBMELIADataSet.LehrerstammdatenDataTable>
    {
        /// <summary>
        /// A null query and sort order read all columns of Lehrerstammdaten unsorted from the
        /// OBMELIA connection.
        /// </summary>
        public LehrerstammdatenTableAdapter() : base("Lehrerstammdaten", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.LehrerstammdatenDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        /// <summary>
        /// Die Lehrkraft mit der Id; mit der Id 0 alle Lehrkräfte.
        /// </summary>
        public int FillByLehrerIdExt(OBMELIADataSet.LehrerstammdatenDataTable table, int id, int id2)
        {
            // The condition is true for a row when Id equals id, or for every row when id2 is 0;
            // for example (7, 7) returns only Id 7, while (0, 0) returns all teachers.
            return FillWo(table, "Id = ? OR ? = 0", id, id2);
        }

        public int? GetScopeId()
        {
            // Stays null until this instance has inserted at least one row through Update; after
            // an Update with several new rows it holds the key of the last insert.
            return LetzteId;
        }
    }

    public class LehrerkrankheitstageTableAdapter : TabellenAdapter<OBMELIADataSet.LehrerkrankheitstageDataTable>
    {
        /// <summary>
        /// Rows come back ordered by DatumBeginn, earliest first.
        /// </summary>
        public LehrerkrankheitstageTableAdapter() : base("Lehrerkrankheitstage", null, "DatumBeginn", false)
        {
        }

        public int FillById(OBMELIADataSet.LehrerkrankheitstageDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        public int FillByLehrerId(OBMELIADataSet.LehrerkrankheitstageDataTable table, int lehrerId)
        {
            return FillWo(table, "LehrerId = ?", lehrerId);
        }

        public OBMELIADataSet.LehrerkrankheitstageDataTable GetDataByLehrerId(int lehrerId)
        {
            return DatenWo("LehrerId = ?", lehrerId);
        }

        public int? GetScopeId()
        {
            return LetzteId;
        }
    }

    public class WochenarbeitstageTableAdapter : TabellenAdapter<OBMELIADataSet.WochenarbeitstageDataTable>
    {
        public WochenarbeitstageTableAdapter() : base("Wochenarbeitstage", null, "DatumBeginn", false)
        {
        }

        public int FillById(OBMELIADataSet.WochenarbeitstageDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        public int FillByLehrerId(OBMELIADataSet.WochenarbeitstageDataTable table, int lehrerId)
        {
            return FillWo(table, "LehrerId = ?", lehrerId);
        }

        public OBMELIADataSet.WochenarbeitstageDataTable GetDataByLehrerId(int lehrerId)
        {
            return DatenWo("LehrerId = ?", lehrerId);
        }

        public int? GetScopeId()
        {
            return LetzteId;
        }

        /// <summary>
        /// Das späteste Ende der Zeiträume der Lehrkraft vor dem neuen Beginn; null, wenn es keinen gibt.
        /// </summary>
        public DateTime? ScalarQueryLetztesVorherigesDatum(int lehrerId, DateTime neuerBeginn)
        {
            // The comparison is strict, so a period ending on the same day as neuerBeginn is
            // excluded; with no earlier period Max yields NULL.
            var wert = Skalar("SELECT Max(DatumEnde) FROM Wochenarbeitstage WHERE LehrerId = ? AND DatumEnde < ?", lehrerId, neuerBeginn);
            // Covers both a missing row and the NULL result of Max over no matching rows.
            if (wert == null || wert == DBNull.Value) return null;
            return Convert.ToDateTime(wert);
        }
    }

    public class BenutzerTableAdapter : TabellenAdapter<OBMELIADataSet.BenutzerDataTable>
    {
        public BenutzerTableAdapter() : base("Benutzer", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.BenutzerDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        public int FillByKennung(OBMELIADataSet.BenutzerDataTable table, string benutzerkennung)
        {
            // Matches the whole Benutzerkennung value exactly through a parameter, so the text is
            // never placed into the SQL string.
            return FillWo(table, "Benutzerkennung = ?", benutzerkennung);
        }

        public OBMELIADataSet.BenutzerDataTable GetDataByKennung(string benutzerkennung)
        {
            return DatenWo("Benutzerkennung = ?", benutzerkennung);
        }
    }

    public class EinstellungenTableAdapter : TabellenAdapter<OBMELIADataSet.EinstellungenDataTable>
    {
        public EinstellungenTableAdapter() : base("Einstellungen", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.EinstellungenDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }
    }

    public class ImporteTableAdapter : TabellenAdapter<OBMELIADataSet.ImporteDataTable>
    {
        public ImporteTableAdapter() : base("Importe", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.ImporteDataTable table, int id)
        {
            return FillWo(table, "ID = ?", id);
        }
    }

    public class FerienZeitRaeumeTableAdapter : TabellenAdapter<OBMELIADataSet.FerienZeitRaeumeDataTable>
    {
        /// <summary>
        /// Periods are read sorted by their Beginn column.
        /// </summary>
        public FerienZeitRaeumeTableAdapter() : base("FerienZeitRaeume", null, "Beginn", false)
        {
        }

        public int FillById(OBMELIADataSet.FerienZeitRaeumeDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        /// <summary>
        /// Die Zeiträume, die in [beginn, ende] hineinreichen.
        /// </summary>
        public int FillByZeitraum(OBMELIADataSet.FerienZeitRaeumeDataTable table, DateTime beginn, DateTime ende)
        {
            // A period is included when it ends no earlier than beginn and starts no later than
            // ende, so periods that merely touch a boundary day also count.
            return FillWo(table, "Ende >= ? AND Beginn <= ?", beginn, ende);
        }

        public OBMELIADataSet.FerienZeitRaeumeDataTable GetDataByZeitraum(DateTime beginn, DateTime ende)
        {
            return DatenWo("Ende >= ? AND Beginn <= ?", beginn, ende);
        }
    }

    public class HistorieTableAdapter : TabellenAdapter<OBMELIADataSet.HistorieDataTable>
    {
        public HistorieTableAdapter() : base("Historie", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.HistorieDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }
    }

    public class FreizeitArtenTableAdapter : TabellenAdapter<OBMELIADataSet.FreizeitArtenDataTable>
    {
        public FreizeitArtenTableAdapter() : base("FreizeitArten", null, "ID", false)
        {
        }
    }

    public class KrankheitsgruendeTableAdapter : TabellenAdapter<OBMELIADataSet.KrankheitsgruendeDataTable>
    {
        public KrankheitsgruendeTableAdapter() : base("Krankheitsgruende", null, null, false)
        {
        }
    }

    public class MaßnahmenartenTableAdapter : TabellenAdapter<OBMELIADataSet.MaßnahmenartenDataTable>
    {
        public MaßnahmenartenTableAdapter() : base("Maßnahmenarten", null, "ID", false)
        {
        }
    }

    public class MaßnahmenübersichtTableAdapter : TabellenAdapter<OBMELIADataSet.MaßnahmenübersichtDataTable>
    {
        public MaßnahmenübersichtTableAdapter() : base("Maßnahmenübersicht", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.MaßnahmenübersichtDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        public int? GetScopeId()
        {
            return LetzteId;
        }
    }

    /// <summary>
    /// Die Maßnahmen mit den Daten der Lehrkraft, der Bezeichnung der Maßnahmenart und dem
    /// Klartext des Rechtsverhältnisses.
    /// </summary>
    public class MaßnahmenübersichtMitLehrerdatenTableAdapter : TabellenAdapter<OBMELIADataSet.MaßnahmenübersichtMitLehrerdatenDataTable>
    {
        /// <summary>
        /// The INNER JOIN leaves out measures without a matching teacher, while the LEFT JOINs keep
        /// measures whose type or legal relationship is missing, with those columns NULL. Access
        /// needs the nested parentheses when it chains several joins.
        /// </summary>
        public MaßnahmenübersichtMitLehrerdatenTableAdapter() : base("Maßnahmenübersicht",
            "SELECT Maßnahmenübersicht.Id, Maßnahmenübersicht.Schulnummer, Maßnahmenübersicht.Lehrer, Maßnahmenübersicht.Erledigt, "
            + "Maßnahmenübersicht.MaßnahmenArt, Maßnahmenübersicht.GültigAb, Lehrerstammdaten.Lehrername, Lehrerstammdaten.Kuerzel, "
            + "Lehrerstammdaten.Geburtsdatum, Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, "
            + "Maßnahmenarten.Bezeichnung AS BezeichnungMaßnahmenart, RechtsVerhaeltnisse.Klartext AS BezeichnungRechtsverhältnis "
            + "FROM ((Maßnahmenübersicht INNER JOIN Lehrerstammdaten ON Maßnahmenübersicht.Lehrer = Lehrerstammdaten.Id) "
            + "LEFT JOIN Maßnahmenarten ON Maßnahmenübersicht.MaßnahmenArt = Maßnahmenarten.ID) "
            + "LEFT JOIN RechtsVerhaeltnisse ON Lehrerstammdaten.RV_Id = RechtsVerhaeltnisse.ID",
            "Maßnahmenübersicht.GültigAb", false)
        {
        }
    }

    public class MaßnahmendetailsTableAdapter : TabellenAdapter<OBMELIADataSet.MaßnahmendetailsDataTable>
    {
        public MaßnahmendetailsTableAdapter() : base("Maßnahmendetails", null, null, false)
        {
        }

        public int FillById(OBMELIADataSet.MaßnahmendetailsDataTable table, int id)
        {
            return FillWo(table, "Id = ?", id);
        }

        public int FillByMaßnahmeId(OBMELIADataSet.MaßnahmendetailsDataTable table, int maßnahmeId)
        {
            // The column name MaßnameId is the one used in the database table and must stay
            // spelled this way.
            return FillWo(table, "MaßnameId = ?", maßnahmeId);
        }

        public OBMELIADataSet.MaßnahmendetailsDataTable GetDataByMaßnahmeId(int maßnahmeId)
        {
            return DatenWo("MaßnameId = ?", maßnahmeId);
        }

        public int FillByKrankheitstagId(OBMELIADataSet.MaßnahmendetailsDataTable table, int krankheitstagId)
        {
            return FillWo(table, "KrankheitstageId = ?", krankheitstagId);
        }

        public OBMELIADataSet.MaßnahmendetailsDataTable GetDataByKrankheitstagId(int krankheitstagId)
        {
            return DatenWo("KrankheitstageId = ?", krankheitstagId);
        }
    }

    public class RechtsVerhaeltnisseTableAdapter : TabellenAdapter<OBMELIADataSet.RechtsVerhaeltnisseDataTable>
    {
        public RechtsVerhaeltnisseTableAdapter() : base("RechtsVerhaeltnisse", null, null, false)
        {
        }
    }

    public class StatistikTableAdapter : TabellenAdapter<OBMELIADataSet.StatistikDataTable>
    {
        /// <summary>
        /// Sorted by Gruppe first, then Spalte within each group.
        /// </summary>
        public StatistikTableAdapter() : base("Statistik", null, "Gruppe, Spalte", false)
        {
        }

        /// <summary>
        /// Löscht alle Zeilen der Statistik.
        /// </summary>
        public int DeleteQuery()
        {
            // Deletes every row unconditionally and returns how many were removed.
            return Ausfuehren("DELETE FROM Statistik");
        }
    }

    public class StatistikGruppenTableAdapter : TabellenAdapter<OBMELIADataSet.StatistikGruppenDataTable>
    {
        public StatistikGruppenTableAdapter() : base("StatistikGruppen", null, "ID", false)
        {
        }
    }

    public class StatistikSpaltenTableAdapter : TabellenAdapter<OBMELIADataSet.StatistikSpaltenDataTable>
    {
        public StatistikSpaltenTableAdapter() : base("StatistikSpalten", null, "ID", false)
        {
        }
    }

    public class SummenbasisTableAdapter : TabellenAdapter<OBMELIADataSet.SummenbasisDataTable>
    {
        /// <summary>
        /// LfdNr and KTage come back as 0 instead of NULL, so the typed columns can be read without
        /// null checks.
        /// </summary>
        public SummenbasisTableAdapter() : base("abfrSummenbasis",
            "SELECT LehrerId, Schulnummer, Geschlecht_Id, RV_Id, Geburtsdatum, IIf(abfrSummenbasis.LfdNr Is Null, 0, abfrSummenbasis.LfdNr) AS LfdNr, "
            + "IIf(abfrSummenbasis.KTage Is Null, 0, abfrSummenbasis.KTage) AS KTage FROM abfrSummenbasis", null, false)
        {
        }
    }

    public class BEMRelevantTableAdapter : TabellenAdapter<OBMELIADataSet.BEMRelevantDataTable>
    {
        /// <summary>
        /// The query exposes the source column Id under the name LehrerId, and NULL day counts
        /// become 0.
        /// </summary>
        public BEMRelevantTableAdapter() : base("abfBEMrelevanteTage",
            "SELECT Id AS LehrerId, IIf(BEBrelTage Is Null, 0, BEBrelTage) AS BEMrelevanteTage FROM abfBEMrelevanteTage", null, false)
        {
        }

        public int FillById(OBMELIADataSet.BEMRelevantDataTable table, int lehrerId)
        {
            // WHERE filters on the source column Id; the alias LehrerId from the select list
            // cannot be used in a WHERE clause.
            return FillWo(table, "Id = ?", lehrerId);
        }
    }

    public class EFZRelevantTableAdapter : TabellenAdapter<OBMELIADataSet.EFZRelevantDataTable>
    {
        public EFZRelevantTableAdapter() : base("abfrEFZrelevanteTage",
            "SELECT Id AS LehrerId, IIf(EFZrelTage Is Null, 0, EFZrelTage) AS EFZrelevanteTage FROM abfrEFZrelevanteTage", null, false)
        {
        }

        public int FillById(OBMELIADataSet.EFZRelevantDataTable table, int lehrerId)
        {
            return FillWo(table, "Id = ?", lehrerId);
        }
    }

    /// <summary>
    /// Die Lehrkräfte mit ihren Kennzahlen: Anzahl, Tage und Plausibilitätsstatus (10 bzw. 100 bei
    /// einem Fehler) der Krankheitszeiträume und Wochenarbeitstage, Krank = 1 bei einer Krankheit
    /// am heutigen Tag, die relevanten Tage der Abfragen für BEM, EFZ und Gesundmeldung und die
    /// Anzahl der offenen Maßnahmen; jeder fehlende Wert als 0.
    /// </summary>
    public class LehrerstammdatumMitStatusTableAdapter : TabellenAdapter<OBMELIADataSet.LehrerstammdatumMitStatusDataTable>
    {
        /// <summary>
        /// Each subquery yields one row per teacher. Max(IIf(...)) acts as a flag, for example
        /// three sick periods of which one has PlausiStatus 2 give Status 10, and Krank is 1 when
        /// Date() at query time lies within any period. The LEFT JOINs keep teachers who have no
        /// rows in the subqueries, and IIf turns their NULLs into 0.
        /// </summary>
        public LehrerstammdatumMitStatusTableAdapter() : base("Lehrerstammdaten",
            "SELECT Lehrerstammdaten.Id, Lehrerstammdaten.Schulnummer, Lehrerstammdaten.Lehrername, Lehrerstammdaten.Kuerzel, "
            + "Lehrerstammdaten.Geburtsdatum, Lehrerstammdaten.Geschlecht_Id, Lehrerstammdaten.RV_Id, Lehrerstammdaten.Paktnr, "
            + "Lehrerstammdaten.PlausiFehler, Lehrerstammdaten.HatGesundMeldung, Lehrerstammdaten.HatBEM, Lehrerstammdaten.HatFortzahlung, "
            + "Lehrerstammdaten.NettoUnterichtstage, Lehrerstammdaten.Stichtagsalter, Lehrerstammdaten.Personalnummer, "
            + "IIf(K.Status Is Null, 0, K.Status) AS PLStatusLehrerkrankheitstag, IIf(W.Status Is Null, 0, W.Status) AS PLStatusWochenarbeitstag, "
            + "IIf(K.Gesamttage Is Null, 0, K.Gesamttage) AS KrankGesamttage, IIf(K.Arbeitstage Is Null, 0, K.Arbeitstage) AS PlausiRelevanteKrankheitstage, "
            + "IIf(K.Anzahl Is Null, 0, K.Anzahl) AS AnzahlKrankheitstage, IIf(W.Anzahl Is Null, 0, W.Anzahl) AS AnzahlWochenarbeitstage, "
            + "IIf(abfBEMrelevanteTage.BEBrelTage Is Null, 0, abfBEMrelevanteTage.BEBrelTage) AS BEMrelevanteTage, "
            + "IIf(abfrEFZrelevanteTage.EFZrelTage Is Null, 0, abfrEFZrelevanteTage.EFZrelTage) AS EFZrelevanteTage, "
            + "IIf(abfrGMrelevanteTage.GMrelTage Is Null, 0, abfrGMrelevanteTage.GMrelTage) AS GMrelevanteTage, "
            + "IIf(K.Krank Is Null, 0, K.Krank) AS Krank, IIf(abfrOffeneMaßnahmen.AnzahlOM Is Null, 0, abfrOffeneMaßnahmen.AnzahlOM) AS AnzahlOM, "
            + "IIf(abfrGMrelevanteTageBisHeute.GMrelTage Is Null, 0, abfrGMrelevanteTageBisHeute.GMrelTage) AS GMrelevanteTageBisHeute "
            + "FROM ((((((Lehrerstammdaten "
            + "LEFT JOIN (SELECT LehrerId, Count(Id) AS Anzahl, Sum(AbwTage) AS Gesamttage, Sum(PlausiRelevanteKrankheitstage) AS Arbeitstage, "
            + "Max(IIf(PlausiStatus > 0, 10, 0)) AS Status, Max(IIf(DatumBeginn <= Date() And DatumEnde >= Date(), 1, 0)) AS Krank "
            + "FROM Lehrerkrankheitstage GROUP BY LehrerId) AS K ON Lehrerstammdaten.Id = K.LehrerId) "
            + "LEFT JOIN (SELECT LehrerId, Count(Id) AS Anzahl, Max(IIf(PlausiStatus > 0, 100, 0)) AS Status "
            + "FROM Wochenarbeitstage GROUP BY LehrerId) AS W ON Lehrerstammdaten.Id = W.LehrerId) "
            + "LEFT JOIN abfBEMrelevanteTage ON Lehrerstammdaten.Id = abfBEMrelevanteTage.Id) "
            + "LEFT JOIN abfrEFZrelevanteTage ON Lehrerstammdaten.Id = abfrEFZrelevanteTage.Id) "
            + "LEFT JOIN abfrGMrelevanteTage ON Lehrerstammdaten.Id = abfrGMrelevanteTage.Id) "
            + "LEFT JOIN abfrGMrelevanteTageBisHeute ON Lehrerstammdaten.Id = abfrGMrelevanteTageBisHeute.Id) "
            + "LEFT JOIN abfrOffeneMaßnahmen ON Lehrerstammdaten.Id = abfrOffeneMaßnahmen.Id",
            "Lehrerstammdaten.Lehrername", false)
        {
        }

        public int FillStatusById(OBMELIADataSet.LehrerstammdatumMitStatusDataTable table, int id)
        {
            // The table prefix is required because several of the joined queries also have an Id
            // column.
            return FillWo(table, "Lehrerstammdaten.Id = ?", id);
        }

        public OBMELIADataSet.LehrerstammdatumMitStatusDataTable GetStatusDataById(int id)
        {
            return DatenWo("Lehrerstammdaten.Id = ?", id);
        }
    }

    #endregion

    #region Adapter GPCTABS.mdb

    public class SchulenTableAdapter : TabellenAdapter<OBMELIADataSet.SchulenDataTable>
    {
        /// <summary>
        /// true selects the GPCTABS connection; schools are sorted by Schulnummer.
        /// </summary>
        public SchulenTableAdapter() : base("Schulen", null, "Schulnummer", true)
        {
        }

        public int FillBy(OBMELIADataSet.SchulenDataTable table, int schulnummer)
        {
            return FillWo(table, "Schulnummer = ?", schulnummer);
        }

        public OBMELIADataSet.SchulenDataTable GetDataBySchulnummer(int schulnummer)
        {
            return DatenWo("Schulnummer = ?", schulnummer);
        }

        /// <summary>
        /// Die Schule oder Aufsichtsbehörde mit der Schulnummer (600000 + SCK0063 bzw. 600000 + SCK0062 * 100).
        /// </summary>
        public OBMELIADataSet.SchulenDataTable GetDataBySCK007(int schulnummer)
        {
            // Runs the same query as GetDataBySchulnummer; the caller passes the number that is
            // already derived.
            return DatenWo("Schulnummer = ?", schulnummer);
        }
    }

    public class SchulformschluesselTableAdapter : TabellenAdapter<OBMELIADataSet.SchulformschluesselDataTable>
    {
        public SchulformschluesselTableAdapter() : base("Schulformschluessel", null, "ID", true)
        {
        }

        public int FillBy(OBMELIADataSet.SchulformschluesselDataTable table, string schluessel)
        {
            // Filters on the text column SCHLUESSEL; the list itself is sorted by ID.
            return FillWo(table, "SCHLUESSEL = ?", schluessel);
        }
    }

    /// <summary>
    /// Der allgemeine Ferienkalender: die Tabelle FerienZeitRaeume in GPCTABS.mdb.
    /// </summary>
    public class FerienZeitRaeumeAllgemeinTableAdapter : TabellenAdapter<OBMELIADataSet.FerienZeitRaeumeAllgemeinDataTable>
    {
        /// <summary>
        /// Reads a table with the same name as the one used by FerienZeitRaeumeTableAdapter, but
        /// through the GPCTABS connection and with only these five columns.
        /// </summary>
        public FerienZeitRaeumeAllgemeinTableAdapter() : base("FerienZeitRaeume",
            "SELECT ID, Beginn, Ende, FreizeitArt, Beschreibung FROM FerienZeitRaeume", "Beginn", true)
        {
        }
    }

    #endregion
}
