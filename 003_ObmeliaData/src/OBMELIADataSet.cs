/*
 * Defines an in-memory DataSet with one typed table per database table or query, each derived from
 * the generic bases Tabelle<TRow> and Zeile. The constructor creates every table once, stores it
 * in its property and registers it in Tables, so both routes reach the same object. Tabelle builds
 * the columns from name/type pairs and sets the primary key; where the table keeps its own
 * counter, it also sets up provisional negative ids. Zeile.Wert<T> turns a boxed cell into the
 * property type. Each table overrides NewRowFromBuilder so that every row it creates is of its own
 * row class, which the casts in New…Row and Suche rely on.
 */
using System;
using System.Data;

namespace Obmelia.Data
{
    /// <summary>
    /// Die typisierte Sicht auf die Tabellen und Abfragen von OBMELIA.mdb und GPCTABS.mdb. Jede
    /// Tabelle ist ein TypedTableBase ihrer Zeilen; gefüllt und gespeichert werden sie von den
    /// Adaptern in OBMELIADataSetTableAdapters.
    /// </summary>
    public class OBMELIADataSet : DataSet
    {
        #region Konstruktor

        /// <summary>
        /// Creates the tables in a fixed order: Tables[0] is Lehrerstammdaten and Tables[24] is
        /// LehrerstammdatumMitStatus, so any access by index depends on this order. Each TableName
        /// comes from the table's own constructor. DataSet rejects a second table with a name
        /// already in use, so a new table needs a distinct name.
        /// </summary>
        public OBMELIADataSet()
        {
            // DataSet uses this name as the root element when it writes or reads its contents as
            // XML.
            DataSetName = "OBMELIADataSet";
            // The assignment inside Tables.Add yields the new table, so the property and the
            // collection hold the same instance. The private setter keeps outside code from
            // replacing the property while the old table stays registered.
            Tables.Add(Lehrerstammdaten = new LehrerstammdatenDataTable());
            Tables.Add(Lehrerkrankheitstage = new LehrerkrankheitstageDataTable());
            Tables.Add(Wochenarbeitstage = new WochenarbeitstageDataTable());
            Tables.Add(Benutzer = new BenutzerDataTable());
            Tables.Add(Einstellungen = new EinstellungenDataTable());
            Tables.Add(Importe = new ImporteDataTable());
            Tables.Add(Schulen = new SchulenDataTable());
            // The school's own periods use the TableName FerienZeitRaeume, and the general
            // calendar below gets FerienZeitRaeumeAllgemein. Two tables in one DataSet cannot
            // share a name.
            Tables.Add(FerienZeitRaeume = new FerienZeitRaeumeDataTable());
            Tables.Add(Historie = new HistorieDataTable());
            Tables.Add(FreizeitArten = new FreizeitArtenDataTable());
            Tables.Add(FerienZeitRaeumeAllgemein = new FerienZeitRaeumeAllgemeinDataTable());
            Tables.Add(Krankheitsgruende = new KrankheitsgruendeDataTable());
            Tables.Add(Maßnahmenarten = new MaßnahmenartenDataTable());
            Tables.Add(Maßnahmenübersicht = new MaßnahmenübersichtDataTable());
            Tables.Add(MaßnahmenübersichtMitLehrerdaten = new MaßnahmenübersichtMitLehrerdatenDataTable());
            Tables.Add(Maßnahmendetails = new MaßnahmendetailsDataTable());
            Tables.Add(RechtsVerhaeltnisse = new RechtsVerhaeltnisseDataTable());
            Tables.Add(Schulformschluessel = new SchulformschluesselDataTable());
            Tables.Add(Statistik = new StatistikDataTable());
            Tables.Add(StatistikGruppen = new StatistikGruppenDataTable());
            Tables.Add(StatistikSpalten = new StatistikSpaltenDataTable());
            // Summenbasis is the only table registered without a primary key. It accepts duplicate
            // rows and cannot be searched with Rows.Find.
            Tables.Add(Summenbasis = new SummenbasisDataTable());
            // BEMRelevant and EFZRelevant are keyed by LehrerId, so each can hold at most one row
            // per teacher.
            Tables.Add(BEMRelevant = new BEMRelevantDataTable());
            Tables.Add(EFZRelevant = new EFZRelevantDataTable());
            Tables.Add(LehrerstammdatumMitStatus = new LehrerstammdatumMitStatusDataTable());
        }

        #endregion

        #region Tabellen

        /// <summary>
        /// Stammdaten der Lehrkräfte.
        /// </summary>
        public LehrerstammdatenDataTable Lehrerstammdaten { get; private set; }

        /// <summary>
        /// Krankheitszeiträume der Lehrkräfte.
        /// </summary>
        public LehrerkrankheitstageDataTable Lehrerkrankheitstage { get; private set; }

        /// <summary>
        /// Zeiträume der Wochenarbeitstage der Lehrkräfte.
        /// </summary>
        public WochenarbeitstageDataTable Wochenarbeitstage { get; private set; }

        /// <summary>
        /// Benutzer des Programms.
        /// </summary>
        public BenutzerDataTable Benutzer { get; private set; }

        /// <summary>
        /// Einstellungen des Programms (eine Zeile).
        /// </summary>
        public EinstellungenDataTable Einstellungen { get; private set; }

        /// <summary>
        /// Importe aus dem Schulverwaltungsprogramm.
        /// </summary>
        public ImporteDataTable Importe { get; private set; }

        /// <summary>
        /// Schulen (GPCTABS.mdb).
        /// </summary>
        public SchulenDataTable Schulen { get; private set; }

        /// <summary>
        /// Ferien und freie Tage der Schule.
        /// </summary>
        public FerienZeitRaeumeDataTable FerienZeitRaeume { get; private set; }

        /// <summary>
        /// Änderungshistorie.
        /// </summary>
        public HistorieDataTable Historie { get; private set; }

        /// <summary>
        /// Arten der freien Zeiten.
        /// </summary>
        public FreizeitArtenDataTable FreizeitArten { get; private set; }

        /// <summary>
        /// Allgemeiner Ferienkalender (Tabelle FerienZeitRaeume in GPCTABS.mdb).
        /// </summary>
        public FerienZeitRaeumeAllgemeinDataTable FerienZeitRaeumeAllgemein { get; private set; }

        /// <summary>
        /// Krankheitsgründe.
        /// </summary>
        public KrankheitsgruendeDataTable Krankheitsgruende { get; private set; }

        /// <summary>
        /// Arten der Maßnahmen.
        /// </summary>
        public MaßnahmenartenDataTable Maßnahmenarten { get; private set; }

        /// <summary>
        /// Maßnahmen zu den Lehrkräften.
        /// </summary>
        public MaßnahmenübersichtDataTable Maßnahmenübersicht { get; private set; }

        /// <summary>
        /// Maßnahmen mit den Daten der Lehrkraft und den Bezeichnungen.
        /// </summary>
        public MaßnahmenübersichtMitLehrerdatenDataTable MaßnahmenübersichtMitLehrerdaten { get; private set; }

        /// <summary>
        /// Verknüpfung der Maßnahmen mit den Krankheitszeiträumen.
        /// </summary>
        public MaßnahmendetailsDataTable Maßnahmendetails { get; private set; }

        /// <summary>
        /// Rechtsverhältnisse.
        /// </summary>
        public RechtsVerhaeltnisseDataTable RechtsVerhaeltnisse { get; private set; }

        /// <summary>
        /// Schulformschlüssel (GPCTABS.mdb).
        /// </summary>
        public SchulformschluesselDataTable Schulformschluessel { get; private set; }

        /// <summary>
        /// Zellen der Statistiktabelle.
        /// </summary>
        public StatistikDataTable Statistik { get; private set; }

        /// <summary>
        /// Zeilen (Gruppen) der Statistiktabelle.
        /// </summary>
        public StatistikGruppenDataTable StatistikGruppen { get; private set; }

        /// <summary>
        /// Spalten der Statistiktabelle.
        /// </summary>
        public StatistikSpaltenDataTable StatistikSpalten { get; private set; }

        /// <summary>
        /// Grundlage der Statistiksummen (Abfrage abfrSummenbasis).
        /// </summary>
        public SummenbasisDataTable Summenbasis { get; private set; }

        /// <summary>
        /// BEM-relevante Tage je Lehrkraft (Abfrage abfBEMrelevanteTage).
        /// </summary>
        public BEMRelevantDataTable BEMRelevant { get; private set; }

        /// <summary>
        /// EFZ-relevante Tage je Lehrkraft (Abfrage abfrEFZrelevanteTage).
        /// </summary>
        public EFZRelevantDataTable EFZRelevant { get; private set; }

        /// <summary>
        /// Stammdaten der Lehrkräfte mit den Kennzahlen ihrer Zeiträume und Maßnahmen.
        /// </summary>
        public LehrerstammdatumMitStatusDataTable LehrerstammdatumMitStatus { get; private set; }

        #endregion

        #region Basisklassen

        /// <summary>
        /// Eine typisierte Tabelle: Spalten aus Name/Typ-Paaren, Schlüssel, Zähler mit negativen
        /// vorläufigen Werten, bis der Adapter beim Einfügen den Wert der Datenbank einträgt.
        /// </summary>
        public abstract class Tabelle<TRow> : TypedTableBase<TRow> where TRow : Zeile
        {
            /// <summary>
            /// Takes the table name, the name of the key column (or null for none), whether that
            /// key is a local counter, and the columns as alternating name and type. Example:
            /// ("Id", typeof(int), "Schulnummer", typeof(int)) gives i = 0 → Id as int and i = 2 →
            /// Schulnummer as int. An odd number of entries makes spalten[i + 1] run past the end
            /// and throw IndexOutOfRangeException. An entry in the wrong slot fails its cast with
            /// InvalidCastException.
            /// </summary>
            protected Tabelle(string name, string schluessel, bool zaehler, params object[] spalten)
            {
                TableName = name;
                // Steps by two so that each pass takes one name and the type after it. The columns
                // appear in the table in the order they are listed.
                for (var i = 0; i < spalten.Length; i += 2)
                {
                    // Columns.Add throws DuplicateNameException when a name is already in the
                    // table, so each name may appear only once in spalten.
                    Columns.Add((string)spalten[i], (Type)spalten[i + 1]);
                }
                // A null key name leaves the table without a primary key. Summenbasis is the only
                // table built that way.
                if (schluessel != null)
                {
                    // Looks the key up among the columns just added, so the key name must match
                    // one of the names in spalten.
                    var key = Columns[schluessel];
                    // Setting PrimaryKey makes the column unique and forbids DBNull in it, and it
                    // is what lets Rows.Find in Suche work. Adding a second row with the same key
                    // value makes Rows.Add throw ConstraintException.
                    PrimaryKey = new[] { key };
                    // Only this flag decides whether new rows get ids locally. Tables built with
                    // false, such as catalogs and query results, need the key set before Rows.Add,
                    // or the add fails with NoNullAllowedException.
                    if (zaehler)
                    {
                        key.AutoIncrement = true;
                        // With seed and step both -1, the rows created in a fresh table get -1, -2
                        // and -3, in that order.
                        key.AutoIncrementSeed = -1;
                        key.AutoIncrementStep = -1;
                    }
                }
            }

            /// <summary>
            /// Reports TRow to the DataTable base as the row class of this table. It works together
            /// with the NewRowFromBuilder override in each subclass.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }

            /// <summary>
            /// Finds a row by its primary key value, boxed and compared with the key column, which
            /// is int in every table that calls it. It returns null when no row has that key,
            /// because casting null to TRow gives null. On a table without a primary key, Rows.Find
            /// throws MissingPrimaryKeyException; every Find method built on Suche belongs to a
            /// table with a key.
            /// </summary>
            protected TRow Suche(int schluessel)
            {
                return (TRow)Rows.Find(schluessel);
            }
        }

        /// <summary>
        /// Eine typisierte Zeile. Ein DBNull in einer Wertspalte wirft StrongTypingException, ein
        /// DBNull in einer Textspalte liest sich als null.
        /// </summary>
        public abstract class Zeile : DataRow
        {
            /// <summary>
            /// Rows are never created directly. The table passes its DataRowBuilder through
            /// NewRowFromBuilder whenever it creates a row, and this constructor only hands the
            /// builder on to DataRow.
            /// </summary>
            protected Zeile(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Reads one cell by column name and returns it as T. Example: on a LehrerstammdatenRow
            /// whose Kuerzel cell is DBNull, Wert&lt;string&gt;("Kuerzel") returns null, while
            /// Wert&lt;int&gt;("PlausiFehler") on a DBNull cell throws. A Nullable&lt;T&gt; would
            /// also come back as null, because its default is null too.
            /// </summary>
            protected T Wert<T>(string spalte)
            {
                // The DataRow indexer by name throws ArgumentException when the table has no such
                // column. A misspelled name fails here instead of reading as DBNull.
                var wert = this[spalte];
                if (wert == DBNull.Value)
                {
                    // In generic code, default(T) == null holds only for reference types and
                    // Nullable<T>. That test decides between returning null and throwing.
                    if (default(T) == null) return default(T);
                    throw new StrongTypingException("Der Wert für Spalte \"" + spalte + "\" in Tabelle \"" + Table.TableName + "\" ist DBNull.", null);
                }
                // Unboxes the stored value, so T must be exactly the column's DataType; reading an
                // int cell as long, for example, throws InvalidCastException. Every property in
                // this class passes the same type its column was declared with.
                return (T)wert;
            }
        }

        #endregion

        #region Lehrerstammdaten

        /// <summary>
        /// Stammdaten der Lehrkräfte.
        /// </summary>
        public class LehrerstammdatenDataTable : Tabelle<LehrerstammdatenRow>
        {
            /// <summary>
            /// Id is the key and a local counter. The first fifteen columns carry the same names as
            /// the properties of Lehrerstammdatum, and Zfsl has no property there.
            /// Helper.ConvertToEntity skips columns without a writable property of the same name,
            /// so Zfsl is left out when rows of this table are converted there.
            /// </summary>
            public LehrerstammdatenDataTable()
                : base("Lehrerstammdaten", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Lehrername", typeof(string),
                    "Kuerzel", typeof(string), "Geburtsdatum", typeof(DateTime), "Geschlecht_Id", typeof(int),
                    "RV_Id", typeof(int), "Paktnr", typeof(string), "PlausiFehler", typeof(int),
                    "HatGesundMeldung", typeof(bool), "HatBEM", typeof(bool), "HatFortzahlung", typeof(bool),
                    "NettoUnterichtstage", typeof(int), "Stichtagsalter", typeof(byte),
                    "Personalnummer", typeof(string), "Zfsl", typeof(int))
            {
            }

            /// <summary>
            /// DataTable calls this whenever it creates a row, so every row of this table is a
            /// LehrerstammdatenRow. The casts in NewLehrerstammdatenRow and Suche depend on it.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LehrerstammdatenRow(builder);
            }

            public LehrerstammdatenRow NewLehrerstammdatenRow()
            {
                // NewRow returns a detached row with this table's columns. The row is not part of
                // Rows and cannot be found until AddLehrerstammdatenRow is called with it.
                return (LehrerstammdatenRow)NewRow();
            }

            public void AddLehrerstammdatenRow(LehrerstammdatenRow row)
            {
                // Rows.Add enforces the key: a row whose Id is already present throws
                // ConstraintException, and the row is not added.
                Rows.Add(row);
            }

            public LehrerstammdatenRow FindById(int id)
            {
                // Returns null when no row has this Id, so callers must check for null before
                // reading the row.
                return Suche(id);
            }
        }

        public class LehrerstammdatenRow : Zeile
        {
            internal LehrerstammdatenRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Each property reads through Wert and writes its value straight into the cell. A
            /// setter can therefore never store DBNull, and the getter of a value column throws if
            /// the cell was loaded as DBNull.
            /// </summary>
            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public string Lehrername { get { return Wert<string>("Lehrername"); } set { this["Lehrername"] = value; } }
            public string Kuerzel { get { return Wert<string>("Kuerzel"); } set { this["Kuerzel"] = value; } }
            /// <summary>
            /// Lehrerstammdatum types Geburtsdatum as Nullable&lt;DateTime&gt;, but this getter
            /// returns a plain DateTime. A row without a birth date must be tested with
            /// IsNull("Geburtsdatum") before this property is read.
            /// </summary>
            public DateTime Geburtsdatum { get { return Wert<DateTime>("Geburtsdatum"); } set { this["Geburtsdatum"] = value; } }
            public int Geschlecht_Id { get { return Wert<int>("Geschlecht_Id"); } set { this["Geschlecht_Id"] = value; } }
            public int RV_Id { get { return Wert<int>("RV_Id"); } set { this["RV_Id"] = value; } }
            public string Paktnr { get { return Wert<string>("Paktnr"); } set { this["Paktnr"] = value; } }
            public int PlausiFehler { get { return Wert<int>("PlausiFehler"); } set { this["PlausiFehler"] = value; } }
            public bool HatGesundMeldung { get { return Wert<bool>("HatGesundMeldung"); } set { this["HatGesundMeldung"] = value; } }
            public bool HatBEM { get { return Wert<bool>("HatBEM"); } set { this["HatBEM"] = value; } }
            public bool HatFortzahlung { get { return Wert<bool>("HatFortzahlung"); } set { this["HatFortzahlung"] = value; } }
            public int NettoUnterichtstage { get { return Wert<int>("NettoUnterichtstage"); } set { this["NettoUnterichtstage"] = value; } }
            /// <summary>
            /// The column is typed byte, so it holds ages from 0 to 255 and reads back as byte.
            /// </summary>
            public byte Stichtagsalter { get { return Wert<byte>("Stichtagsalter"); } set { this["Stichtagsalter"] = value; } }
            public string Personalnummer { get { return Wert<string>("Personalnummer"); } set { this["Personalnummer"] = value; } }
            public int Zfsl { get { return Wert<int>("Zfsl"); } set { this["Zfsl"] = value; } }
        }

        #endregion

        #region Lehrerkrankheitstage

        /// <summary>
        /// Krankheitszeiträume der Lehrkräfte.
        /// </summary>
        public class LehrerkrankheitstageDataTable : Tabelle<LehrerkrankheitstageRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. LehrerId and AbwArt hold ids of other records, but
            /// this DataSet defines no relation or foreign-key constraint, so nothing here checks
            /// that they point to existing rows.
            /// </summary>
            public LehrerkrankheitstageDataTable()
                : base("Lehrerkrankheitstage", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "LehrerId", typeof(int), "AbwTage", typeof(int),
                    "DatumBeginn", typeof(DateTime), "DatumEnde", typeof(DateTime), "AbwArt", typeof(int),
                    "PlausiRelevanteKrankheitstage", typeof(int), "MassnahmenRelevanteKrankheitstage", typeof(int),
                    "MassnahmenStatus", typeof(int), "PlausiStatus", typeof(int), "LfdNr", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // Makes every row this table creates a LehrerkrankheitstageRow;
                // NewLehrerkrankheitstageRow and FindById cast on that basis.
                return new LehrerkrankheitstageRow(builder);
            }

            public LehrerkrankheitstageRow NewLehrerkrankheitstageRow()
            {
                return (LehrerkrankheitstageRow)NewRow();
            }

            public void AddLehrerkrankheitstageRow(LehrerkrankheitstageRow row)
            {
                // Throws ConstraintException when the Id is already present. A row from
                // NewLehrerkrankheitstageRow already carries a fresh negative Id.
                Rows.Add(row);
            }

            public LehrerkrankheitstageRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class LehrerkrankheitstageRow : Zeile
        {
            internal LehrerkrankheitstageRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            /// <summary>
            /// Lehrerkrankheitstag declares every column except Id and LfdNr as nullable, but all
            /// getters here return plain values. Any of those cells loaded as DBNull throws when
            /// its property is read.
            /// </summary>
            public int LehrerId { get { return Wert<int>("LehrerId"); } set { this["LehrerId"] = value; } }
            public int AbwTage { get { return Wert<int>("AbwTage"); } set { this["AbwTage"] = value; } }
            /// <summary>
            /// DatumBeginn and DatumEnde are independent cells, and nothing in this table requires
            /// DatumEnde to be on or after DatumBeginn.
            /// </summary>
            public DateTime DatumBeginn { get { return Wert<DateTime>("DatumBeginn"); } set { this["DatumBeginn"] = value; } }
            public DateTime DatumEnde { get { return Wert<DateTime>("DatumEnde"); } set { this["DatumEnde"] = value; } }
            public int AbwArt { get { return Wert<int>("AbwArt"); } set { this["AbwArt"] = value; } }
            public int PlausiRelevanteKrankheitstage { get { return Wert<int>("PlausiRelevanteKrankheitstage"); } set { this["PlausiRelevanteKrankheitstage"] = value; } }
            public int MassnahmenRelevanteKrankheitstage { get { return Wert<int>("MassnahmenRelevanteKrankheitstage"); } set { this["MassnahmenRelevanteKrankheitstage"] = value; } }
            public int MassnahmenStatus { get { return Wert<int>("MassnahmenStatus"); } set { this["MassnahmenStatus"] = value; } }
            public int PlausiStatus { get { return Wert<int>("PlausiStatus"); } set { this["PlausiStatus"] = value; } }
            public int LfdNr { get { return Wert<int>("LfdNr"); } set { this["LfdNr"] = value; } }
        }

        #endregion

        #region Wochenarbeitstage

        /// <summary>
        /// Zeiträume der Wochenarbeitstage der Lehrkräfte.
        /// </summary>
        public class WochenarbeitstageDataTable : Tabelle<WochenarbeitstageRow>
        {
            /// <summary>
            /// Six weekday flags run from Mo to Sa, and there is no Sunday column. Each row covers
            /// DatumBeginn to DatumEnde for one LehrerId. Id is the key and a local counter.
            /// </summary>
            public WochenarbeitstageDataTable()
                : base("Wochenarbeitstage", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "LehrerId", typeof(int),
                    "DatumBeginn", typeof(DateTime), "DatumEnde", typeof(DateTime), "Mo", typeof(bool),
                    "Di", typeof(bool), "Mi", typeof(bool), "Do", typeof(bool), "Fr", typeof(bool), "Sa", typeof(bool),
                    "PlausiStatus", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new WochenarbeitstageRow(builder);
            }

            public WochenarbeitstageRow NewWochenarbeitstageRow()
            {
                return (WochenarbeitstageRow)NewRow();
            }

            public void AddWochenarbeitstageRow(WochenarbeitstageRow row)
            {
                // Throws ConstraintException for an Id that is already in Rows; the new row is
                // left detached.
                Rows.Add(row);
            }

            public WochenarbeitstageRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class WochenarbeitstageRow : Zeile
        {
            internal WochenarbeitstageRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public int LehrerId { get { return Wert<int>("LehrerId"); } set { this["LehrerId"] = value; } }
            public DateTime DatumBeginn { get { return Wert<DateTime>("DatumBeginn"); } set { this["DatumBeginn"] = value; } }
            public DateTime DatumEnde { get { return Wert<DateTime>("DatumEnde"); } set { this["DatumEnde"] = value; } }
            /// <summary>
            /// Each weekday is a separate bool cell. Reading one that holds DBNull throws, so a
            /// loaded row needs all six flags filled before they are read.
            /// </summary>
            public bool Mo { get { return Wert<bool>("Mo"); } set { this["Mo"] = value; } }
            public bool Di { get { return Wert<bool>("Di"); } set { this["Di"] = value; } }
            public bool Mi { get { return Wert<bool>("Mi"); } set { this["Mi"] = value; } }
            public bool Do { get { return Wert<bool>("Do"); } set { this["Do"] = value; } }
            public bool Fr { get { return Wert<bool>("Fr"); } set { this["Fr"] = value; } }
            public bool Sa { get { return Wert<bool>("Sa"); } set { this["Sa"] = value; } }
            public int PlausiStatus { get { return Wert<int>("PlausiStatus"); } set { this["PlausiStatus"] = value; } }
        }

        #endregion

        #region Benutzer

        /// <summary>
        /// Benutzer des Programms.
        /// </summary>
        public class BenutzerDataTable : Tabelle<BenutzerRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. Benutzerkennung is a plain text column, and this
            /// table does not make it unique.
            /// </summary>
            public BenutzerDataTable()
                : base("Benutzer", "Id", true,
                    "Id", typeof(int), "Benutzerkennung", typeof(string), "Nachname", typeof(string),
                    "Vorname", typeof(string), "LetztesLogin", typeof(DateTime), "Kennwort", typeof(string),
                    "AnzahlAnmeldungen", typeof(int), "MussAendernPWD", typeof(bool), "BenutzerAktiv", typeof(bool))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BenutzerRow(builder);
            }

            public BenutzerRow NewBenutzerRow()
            {
                return (BenutzerRow)NewRow();
            }

            public void AddBenutzerRow(BenutzerRow row)
            {
                Rows.Add(row);
            }

            public BenutzerRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class BenutzerRow : Zeile
        {
            internal BenutzerRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public string Benutzerkennung { get { return Wert<string>("Benutzerkennung"); } set { this["Benutzerkennung"] = value; } }
            public string Nachname { get { return Wert<string>("Nachname"); } set { this["Nachname"] = value; } }
            public string Vorname { get { return Wert<string>("Vorname"); } set { this["Vorname"] = value; } }
            /// <summary>
            /// LetztesLogin is a DateTime cell. Its getter throws when the cell holds DBNull, so
            /// test IsNull("LetztesLogin") first where the value may be missing.
            /// </summary>
            public DateTime LetztesLogin { get { return Wert<DateTime>("LetztesLogin"); } set { this["LetztesLogin"] = value; } }
            public string Kennwort { get { return Wert<string>("Kennwort"); } set { this["Kennwort"] = value; } }
            public int AnzahlAnmeldungen { get { return Wert<int>("AnzahlAnmeldungen"); } set { this["AnzahlAnmeldungen"] = value; } }
            public bool MussAendernPWD { get { return Wert<bool>("MussAendernPWD"); } set { this["MussAendernPWD"] = value; } }
            public bool BenutzerAktiv { get { return Wert<bool>("BenutzerAktiv"); } set { this["BenutzerAktiv"] = value; } }
        }

        #endregion

        #region Einstellungen

        /// <summary>
        /// Einstellungen des Programms (eine Zeile).
        /// </summary>
        public class EinstellungenDataTable : Tabelle<EinstellungenRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. StdMontag to StdSamstag are six bool flags from
            /// Monday to Saturday, the same span as the weekday columns of Wochenarbeitstage.
            /// </summary>
            public EinstellungenDataTable()
                : base("Einstellungen", "Id", true,
                    "Id", typeof(int), "Kennwort", typeof(string), "AnzahlAnmeldungen", typeof(int),
                    "ErhebungszeitraumBegin", typeof(DateTime), "ErhebungszeitraumEnde", typeof(DateTime),
                    "ErhebungsStichtag", typeof(DateTime), "Debug", typeof(bool), "SchulNummer", typeof(int),
                    "ScaleFactor", typeof(double), "AutomatischeSicherung", typeof(bool), "StdMontag", typeof(bool),
                    "StdDienstag", typeof(bool), "StdMittwoch", typeof(bool), "StdDonnerstag", typeof(bool),
                    "StdFreitag", typeof(bool), "StdSamstag", typeof(bool), "BEMabTage", typeof(int),
                    "DBVersion", typeof(double), "Schulauflösung", typeof(bool), "Probeerhebung", typeof(bool),
                    "StatistikNichtAktualisieren", typeof(bool))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EinstellungenRow(builder);
            }

            public EinstellungenRow NewEinstellungenRow()
            {
                return (EinstellungenRow)NewRow();
            }

            public void AddEinstellungenRow(EinstellungenRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Rows added locally get negative ids, so a lookup with a positive id finds only rows
            /// that were loaded with that id.
            /// </summary>
            public EinstellungenRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class EinstellungenRow : Zeile
        {
            internal EinstellungenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public string Kennwort { get { return Wert<string>("Kennwort"); } set { this["Kennwort"] = value; } }
            public int AnzahlAnmeldungen { get { return Wert<int>("AnzahlAnmeldungen"); } set { this["AnzahlAnmeldungen"] = value; } }
            public DateTime ErhebungszeitraumBegin { get { return Wert<DateTime>("ErhebungszeitraumBegin"); } set { this["ErhebungszeitraumBegin"] = value; } }
            public DateTime ErhebungszeitraumEnde { get { return Wert<DateTime>("ErhebungszeitraumEnde"); } set { this["ErhebungszeitraumEnde"] = value; } }
            public DateTime ErhebungsStichtag { get { return Wert<DateTime>("ErhebungsStichtag"); } set { this["ErhebungsStichtag"] = value; } }
            public bool Debug { get { return Wert<bool>("Debug"); } set { this["Debug"] = value; } }
            public int SchulNummer { get { return Wert<int>("SchulNummer"); } set { this["SchulNummer"] = value; } }
            /// <summary>
            /// ScaleFactor, and DBVersion below, are double cells. Wert unboxes them as double, so
            /// they must be read with double properties.
            /// </summary>
            public double ScaleFactor { get { return Wert<double>("ScaleFactor"); } set { this["ScaleFactor"] = value; } }
            public bool AutomatischeSicherung { get { return Wert<bool>("AutomatischeSicherung"); } set { this["AutomatischeSicherung"] = value; } }
            public bool StdMontag { get { return Wert<bool>("StdMontag"); } set { this["StdMontag"] = value; } }
            public bool StdDienstag { get { return Wert<bool>("StdDienstag"); } set { this["StdDienstag"] = value; } }
            public bool StdMittwoch { get { return Wert<bool>("StdMittwoch"); } set { this["StdMittwoch"] = value; } }
            public bool StdDonnerstag { get { return Wert<bool>("StdDonnerstag"); } set { this["StdDonnerstag"] = value; } }
            public bool StdFreitag { get { return Wert<bool>("StdFreitag"); } set { this["StdFreitag"] = value; } }
            public bool StdSamstag { get { return Wert<bool>("StdSamstag"); } set { this["StdSamstag"] = value; } }
            public int BEMabTage { get { return Wert<int>("BEMabTage"); } set { this["BEMabTage"] = value; } }
            public double DBVersion { get { return Wert<double>("DBVersion"); } set { this["DBVersion"] = value; } }
            public bool Schulauflösung { get { return Wert<bool>("Schulauflösung"); } set { this["Schulauflösung"] = value; } }
            public bool Probeerhebung { get { return Wert<bool>("Probeerhebung"); } set { this["Probeerhebung"] = value; } }
            public bool StatistikNichtAktualisieren { get { return Wert<bool>("StatistikNichtAktualisieren"); } set { this["StatistikNichtAktualisieren"] = value; } }
        }

        #endregion

        #region Importe

        /// <summary>
        /// Importe aus dem Schulverwaltungsprogramm.
        /// </summary>
        public class ImporteDataTable : Tabelle<ImporteRow>
        {
            /// <summary>
            /// The key column is spelled ID here, and FindByID follows that spelling. It is a local
            /// counter, so rows created in this table get negative ids.
            /// </summary>
            public ImporteDataTable()
                : base("Importe", "ID", true,
                    "ID", typeof(int), "Importdatum", typeof(DateTime), "Importtabelle", typeof(int),
                    "Geprüft", typeof(bool))
            {
            }

            /// <summary>
            /// Makes every row this table creates an ImporteRow. Because of this, FindByID can cast
            /// the result of Rows.Find.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ImporteRow(builder);
            }

            public ImporteRow FindByID(int id)
            {
                return Suche(id);
            }
        }

        public class ImporteRow : Zeile
        {
            internal ImporteRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public DateTime Importdatum { get { return Wert<DateTime>("Importdatum"); } set { this["Importdatum"] = value; } }
            public int Importtabelle { get { return Wert<int>("Importtabelle"); } set { this["Importtabelle"] = value; } }
            public bool Geprüft { get { return Wert<bool>("Geprüft"); } set { this["Geprüft"] = value; } }
        }

        #endregion

        #region Schulen

        /// <summary>
        /// Schulen (GPCTABS.mdb).
        /// </summary>
        public class SchulenDataTable : Tabelle<SchulenRow>
        {
            /// <summary>
            /// Keyed by Schulnummer without a counter, so a row must have its Schulnummer set
            /// before Rows.Add, which rejects a DBNull key. SCK0062 and SCK0063 are int; the other
            /// SC… columns are text.
            /// </summary>
            public SchulenDataTable()
                : base("Schulen", "Schulnummer", false,
                    "Schulnummer", typeof(int), "SchulName1", typeof(string), "SchulName2", typeof(string),
                    "SchulName3", typeof(string), "Straße", typeof(string), "PLZ", typeof(string),
                    "Ort", typeof(string), "SCF021", typeof(string), "SCF008", typeof(string),
                    "SCK005", typeof(string), "SCK007SF", typeof(string), "SCK0062", typeof(int),
                    "SCK0063", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SchulenRow(builder);
            }
        }

        public class SchulenRow : Zeile
        {
            internal SchulenRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Schulnummer is the key of this table, and its setter changes the key of an existing
            /// row.
            /// </summary>
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public string SchulName1 { get { return Wert<string>("SchulName1"); } set { this["SchulName1"] = value; } }
            public string SchulName2 { get { return Wert<string>("SchulName2"); } set { this["SchulName2"] = value; } }
            public string SchulName3 { get { return Wert<string>("SchulName3"); } set { this["SchulName3"] = value; } }
            public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = value; } }
            public string PLZ { get { return Wert<string>("PLZ"); } set { this["PLZ"] = value; } }
            public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = value; } }
            public string SCF021 { get { return Wert<string>("SCF021"); } set { this["SCF021"] = value; } }
            public string SCF008 { get { return Wert<string>("SCF008"); } set { this["SCF008"] = value; } }
            public string SCK005 { get { return Wert<string>("SCK005"); } set { this["SCK005"] = value; } }
            public string SCK007SF { get { return Wert<string>("SCK007SF"); } set { this["SCK007SF"] = value; } }
            public int SCK0062 { get { return Wert<int>("SCK0062"); } set { this["SCK0062"] = value; } }
            public int SCK0063 { get { return Wert<int>("SCK0063"); } set { this["SCK0063"] = value; } }
        }

        #endregion

        #region FerienZeitRaeume

        /// <summary>
        /// Ferien und freie Tage der Schule.
        /// </summary>
        public class FerienZeitRaeumeDataTable : Tabelle<FerienZeitRaeumeRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. Beginn and Ende are separate DateTime cells, and
            /// nothing here keeps Ende on or after Beginn.
            /// </summary>
            public FerienZeitRaeumeDataTable()
                : base("FerienZeitRaeume", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Beginn", typeof(DateTime),
                    "Ende", typeof(DateTime), "FreizeitArt", typeof(int), "ID_Tabs", typeof(int),
                    "Beschreibung", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FerienZeitRaeumeRow(builder);
            }

            public FerienZeitRaeumeRow NewFerienZeitRaeumeRow()
            {
                return (FerienZeitRaeumeRow)NewRow();
            }

            public void AddFerienZeitRaeumeRow(FerienZeitRaeumeRow row)
            {
                Rows.Add(row);
            }

            public FerienZeitRaeumeRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class FerienZeitRaeumeRow : Zeile
        {
            internal FerienZeitRaeumeRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            /// <summary>
            /// Beginn and Ende throw on read when DBNull.
            /// </summary>
            public DateTime Beginn { get { return Wert<DateTime>("Beginn"); } set { this["Beginn"] = value; } }
            public DateTime Ende { get { return Wert<DateTime>("Ende"); } set { this["Ende"] = value; } }
            public int FreizeitArt { get { return Wert<int>("FreizeitArt"); } set { this["FreizeitArt"] = value; } }
            public int ID_Tabs { get { return Wert<int>("ID_Tabs"); } set { this["ID_Tabs"] = value; } }
            public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = value; } }
        }

        #endregion

        #region Historie

        /// <summary>
        /// Änderungshistorie.
        /// </summary>
        public class HistorieDataTable : Tabelle<HistorieRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. The static Benutzer property of the data class
            /// Historie has no column here, while User holds the user id stored with each entry.
            /// </summary>
            public HistorieDataTable()
                : base("Historie", "Id", true,
                    "Id", typeof(int), "User", typeof(int), "Datum", typeof(DateTime), "AlterWert", typeof(string),
                    "NeuerWert", typeof(string), "Aktion", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new HistorieRow(builder);
            }

            public HistorieRow NewHistorieRow()
            {
                return (HistorieRow)NewRow();
            }

            public void AddHistorieRow(HistorieRow row)
            {
                Rows.Add(row);
            }

            public HistorieRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class HistorieRow : Zeile
        {
            internal HistorieRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int User { get { return Wert<int>("User"); } set { this["User"] = value; } }
            public DateTime Datum { get { return Wert<DateTime>("Datum"); } set { this["Datum"] = value; } }
            public string AlterWert { get { return Wert<string>("AlterWert"); } set { this["AlterWert"] = value; } }
            public string NeuerWert { get { return Wert<string>("NeuerWert"); } set { this["NeuerWert"] = value; } }
            /// <summary>
            /// Aktion is a plain int cell, and no constraint in this table limits which values it
            /// may hold.
            /// </summary>
            public int Aktion { get { return Wert<int>("Aktion"); } set { this["Aktion"] = value; } }
        }

        #endregion

        #region FreizeitArten

        /// <summary>
        /// Arten der freien Zeiten.
        /// </summary>
        public class FreizeitArtenDataTable : Tabelle<FreizeitArtenRow>
        {
            /// <summary>
            /// A catalog keyed by ID without a counter, so each row needs its ID before it is
            /// added.
            /// </summary>
            public FreizeitArtenDataTable()
                : base("FreizeitArten", "ID", false,
                    "ID", typeof(int), "Bezeichnung", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FreizeitArtenRow(builder);
            }
        }

        public class FreizeitArtenRow : Zeile
        {
            internal FreizeitArtenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = value; } }
        }

        #endregion

        #region FerienZeitRaeumeAllgemein

        /// <summary>
        /// Allgemeiner Ferienkalender (Tabelle FerienZeitRaeume in GPCTABS.mdb).
        /// </summary>
        public class FerienZeitRaeumeAllgemeinDataTable : Tabelle<FerienZeitRaeumeAllgemeinRow>
        {
            /// <summary>
            /// Has the same period columns as FerienZeitRaeume but without Schulnummer and ID_Tabs.
            /// It is keyed by ID without a counter, so ids come only from the loaded data or from
            /// explicit assignment.
            /// </summary>
            public FerienZeitRaeumeAllgemeinDataTable()
                : base("FerienZeitRaeumeAllgemein", "ID", false,
                    "ID", typeof(int), "Beginn", typeof(DateTime), "Ende", typeof(DateTime),
                    "FreizeitArt", typeof(int), "Beschreibung", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new FerienZeitRaeumeAllgemeinRow(builder);
            }
        }

        public class FerienZeitRaeumeAllgemeinRow : Zeile
        {
            internal FerienZeitRaeumeAllgemeinRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public DateTime Beginn { get { return Wert<DateTime>("Beginn"); } set { this["Beginn"] = value; } }
            public DateTime Ende { get { return Wert<DateTime>("Ende"); } set { this["Ende"] = value; } }
            public int FreizeitArt { get { return Wert<int>("FreizeitArt"); } set { this["FreizeitArt"] = value; } }
            public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = value; } }
        }

        #endregion

        #region Krankheitsgruende

        /// <summary>
        /// Krankheitsgründe.
        /// </summary>
        public class KrankheitsgruendeDataTable : Tabelle<KrankheitsgruendeRow>
        {
            /// <summary>
            /// Keyed by ID without a counter. GM_Relevant is an int here, while the other relevance
            /// flags, and GM_Relevant in RechtsVerhaeltnisse, are bool. RV_Kennungen is a single
            /// text cell.
            /// </summary>
            public KrankheitsgruendeDataTable()
                : base("Krankheitsgruende", "ID", false,
                    "ID", typeof(int), "Sort", typeof(int), "Kennung", typeof(string), "Klartext", typeof(string),
                    "Stat_Relevant", typeof(bool), "GM_Relevant", typeof(int), "BEM_Relevant", typeof(bool),
                    "LFZ_Relevant", typeof(bool), "RV_Kennungen", typeof(string), "Gueltig", typeof(bool),
                    "Gueltig_ab", typeof(DateTime), "Gueltig_bis", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new KrankheitsgruendeRow(builder);
            }
        }

        public class KrankheitsgruendeRow : Zeile
        {
            internal KrankheitsgruendeRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public int Sort { get { return Wert<int>("Sort"); } set { this["Sort"] = value; } }
            public string Kennung { get { return Wert<string>("Kennung"); } set { this["Kennung"] = value; } }
            public string Klartext { get { return Wert<string>("Klartext"); } set { this["Klartext"] = value; } }
            public bool Stat_Relevant { get { return Wert<bool>("Stat_Relevant"); } set { this["Stat_Relevant"] = value; } }
            /// <summary>
            /// Unboxes as int. Treating this value like the bool flags next to it needs an explicit
            /// comparison.
            /// </summary>
            public int GM_Relevant { get { return Wert<int>("GM_Relevant"); } set { this["GM_Relevant"] = value; } }
            public bool BEM_Relevant { get { return Wert<bool>("BEM_Relevant"); } set { this["BEM_Relevant"] = value; } }
            public bool LFZ_Relevant { get { return Wert<bool>("LFZ_Relevant"); } set { this["LFZ_Relevant"] = value; } }
            public string RV_Kennungen { get { return Wert<string>("RV_Kennungen"); } set { this["RV_Kennungen"] = value; } }
            public bool Gueltig { get { return Wert<bool>("Gueltig"); } set { this["Gueltig"] = value; } }
            /// <summary>
            /// Both validity dates are non-nullable here. Test IsNull before reading a row whose
            /// range may be open on either side.
            /// </summary>
            public DateTime Gueltig_ab { get { return Wert<DateTime>("Gueltig_ab"); } set { this["Gueltig_ab"] = value; } }
            public DateTime Gueltig_bis { get { return Wert<DateTime>("Gueltig_bis"); } set { this["Gueltig_bis"] = value; } }
        }

        #endregion

        #region Maßnahmenarten

        /// <summary>
        /// Arten der Maßnahmen.
        /// </summary>
        public class MaßnahmenartenDataTable : Tabelle<MaßnahmenartenRow>
        {
            /// <summary>
            /// A catalog of ID and Bezeichnung without a counter. Its ids are whatever the loaded
            /// data or the caller supplies.
            /// </summary>
            public MaßnahmenartenDataTable()
                : base("Maßnahmenarten", "ID", false,
                    "ID", typeof(int), "Bezeichnung", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MaßnahmenartenRow(builder);
            }
        }

        public class MaßnahmenartenRow : Zeile
        {
            internal MaßnahmenartenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = value; } }
        }

        #endregion

        #region Maßnahmenübersicht

        /// <summary>
        /// Maßnahmen zu den Lehrkräften.
        /// </summary>
        public class MaßnahmenübersichtDataTable : Tabelle<MaßnahmenübersichtRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. The six columns match the properties of the data
            /// class Maßnahmenübersicht one to one, including the umlauts in MaßnahmenArt and
            /// GültigAb.
            /// </summary>
            public MaßnahmenübersichtDataTable()
                : base("Maßnahmenübersicht", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Lehrer", typeof(int), "Erledigt", typeof(bool),
                    "MaßnahmenArt", typeof(int), "GültigAb", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MaßnahmenübersichtRow(builder);
            }

            public MaßnahmenübersichtRow NewMaßnahmenübersichtRow()
            {
                return (MaßnahmenübersichtRow)NewRow();
            }

            public void AddMaßnahmenübersichtRow(MaßnahmenübersichtRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// Returns null when no row has this Id. Rows created locally and not yet given a
            /// database id are found only by their negative value.
            /// </summary>
            public MaßnahmenübersichtRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class MaßnahmenübersichtRow : Zeile
        {
            internal MaßnahmenübersichtRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public int Lehrer { get { return Wert<int>("Lehrer"); } set { this["Lehrer"] = value; } }
            public bool Erledigt { get { return Wert<bool>("Erledigt"); } set { this["Erledigt"] = value; } }
            /// <summary>
            /// Holds the id of a measure type as an int. It is not checked against Maßnahmenarten
            /// here, because no relation is defined.
            /// </summary>
            public int MaßnahmenArt { get { return Wert<int>("MaßnahmenArt"); } set { this["MaßnahmenArt"] = value; } }
            public DateTime GültigAb { get { return Wert<DateTime>("GültigAb"); } set { this["GültigAb"] = value; } }
        }

        #endregion

        #region MaßnahmenübersichtMitLehrerdaten

        /// <summary>
        /// Maßnahmen mit den Daten der Lehrkraft und den Bezeichnungen.
        /// </summary>
        public class MaßnahmenübersichtMitLehrerdatenDataTable : Tabelle<MaßnahmenübersichtMitLehrerdatenRow>
        {
            /// <summary>
            /// Keyed by Id without a counter. Its rows combine the Maßnahmenübersicht columns with
            /// the teacher's data and the two description texts, and the Id is taken as loaded.
            /// </summary>
            public MaßnahmenübersichtMitLehrerdatenDataTable()
                : base("MaßnahmenübersichtMitLehrerdaten", "Id", false,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Lehrer", typeof(int), "Erledigt", typeof(bool),
                    "MaßnahmenArt", typeof(int), "GültigAb", typeof(DateTime), "Lehrername", typeof(string),
                    "Kuerzel", typeof(string), "Geburtsdatum", typeof(DateTime), "Geschlecht_Id", typeof(int),
                    "RV_Id", typeof(int), "BezeichnungMaßnahmenart", typeof(string),
                    "BezeichnungRechtsverhältnis", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MaßnahmenübersichtMitLehrerdatenRow(builder);
            }
        }

        public class MaßnahmenübersichtMitLehrerdatenRow : Zeile
        {
            internal MaßnahmenübersichtMitLehrerdatenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public int Lehrer { get { return Wert<int>("Lehrer"); } set { this["Lehrer"] = value; } }
            public bool Erledigt { get { return Wert<bool>("Erledigt"); } set { this["Erledigt"] = value; } }
            public int MaßnahmenArt { get { return Wert<int>("MaßnahmenArt"); } set { this["MaßnahmenArt"] = value; } }
            public DateTime GültigAb { get { return Wert<DateTime>("GültigAb"); } set { this["GültigAb"] = value; } }
            public string Lehrername { get { return Wert<string>("Lehrername"); } set { this["Lehrername"] = value; } }
            public string Kuerzel { get { return Wert<string>("Kuerzel"); } set { this["Kuerzel"] = value; } }
            /// <summary>
            /// Geburtsdatum is non-nullable here, so a measure whose teacher has no birth date
            /// throws on read.
            /// </summary>
            public DateTime Geburtsdatum { get { return Wert<DateTime>("Geburtsdatum"); } set { this["Geburtsdatum"] = value; } }
            public int Geschlecht_Id { get { return Wert<int>("Geschlecht_Id"); } set { this["Geschlecht_Id"] = value; } }
            public int RV_Id { get { return Wert<int>("RV_Id"); } set { this["RV_Id"] = value; } }
            public string BezeichnungMaßnahmenart { get { return Wert<string>("BezeichnungMaßnahmenart"); } set { this["BezeichnungMaßnahmenart"] = value; } }
            public string BezeichnungRechtsverhältnis { get { return Wert<string>("BezeichnungRechtsverhältnis"); } set { this["BezeichnungRechtsverhältnis"] = value; } }
        }

        #endregion

        #region Maßnahmendetails

        /// <summary>
        /// Verknüpfung der Maßnahmen mit den Krankheitszeiträumen.
        /// </summary>
        public class MaßnahmendetailsDataTable : Tabelle<MaßnahmendetailsRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter; MaßnameId and KrankheitstageId hold the two linked
            /// ids. Only Id is unique, so Rows.Add accepts several rows with the same pair of ids.
            /// </summary>
            public MaßnahmendetailsDataTable()
                : base("Maßnahmendetails", "Id", true,
                    "Id", typeof(int), "MaßnameId", typeof(int), "KrankheitstageId", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new MaßnahmendetailsRow(builder);
            }

            public MaßnahmendetailsRow NewMaßnahmendetailsRow()
            {
                return (MaßnahmendetailsRow)NewRow();
            }

            /// <summary>
            /// Throws ConstraintException only for a duplicate Id. Duplicate links between the same
            /// measure and period pass.
            /// </summary>
            public void AddMaßnahmendetailsRow(MaßnahmendetailsRow row)
            {
                Rows.Add(row);
            }

            public MaßnahmendetailsRow FindById(int id)
            {
                return Suche(id);
            }
        }

        public class MaßnahmendetailsRow : Zeile
        {
            internal MaßnahmendetailsRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int MaßnameId { get { return Wert<int>("MaßnameId"); } set { this["MaßnameId"] = value; } }
            public int KrankheitstageId { get { return Wert<int>("KrankheitstageId"); } set { this["KrankheitstageId"] = value; } }
        }

        #endregion

        #region RechtsVerhaeltnisse

        /// <summary>
        /// Rechtsverhältnisse.
        /// </summary>
        public class RechtsVerhaeltnisseDataTable : Tabelle<RechtsVerhaeltnisseRow>
        {
            /// <summary>
            /// A catalog keyed by ID without a counter. All four relevance flags are bool here,
            /// unlike GM_Relevant in Krankheitsgruende.
            /// </summary>
            public RechtsVerhaeltnisseDataTable()
                : base("RechtsVerhaeltnisse", "ID", false,
                    "ID", typeof(int), "Sort", typeof(int), "Kennung", typeof(string), "Klartext", typeof(string),
                    "Stat_Relevant", typeof(bool), "GM_Relevant", typeof(bool), "BEM_Relevant", typeof(bool),
                    "LFZ_Relevant", typeof(bool), "Gueltig", typeof(bool), "Gueltig_ab", typeof(DateTime),
                    "Gueltig_bis", typeof(DateTime))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new RechtsVerhaeltnisseRow(builder);
            }
        }

        public class RechtsVerhaeltnisseRow : Zeile
        {
            internal RechtsVerhaeltnisseRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public int Sort { get { return Wert<int>("Sort"); } set { this["Sort"] = value; } }
            public string Kennung { get { return Wert<string>("Kennung"); } set { this["Kennung"] = value; } }
            public string Klartext { get { return Wert<string>("Klartext"); } set { this["Klartext"] = value; } }
            public bool Stat_Relevant { get { return Wert<bool>("Stat_Relevant"); } set { this["Stat_Relevant"] = value; } }
            /// <summary>
            /// Unboxes as bool; a DBNull cell throws.
            /// </summary>
            public bool GM_Relevant { get { return Wert<bool>("GM_Relevant"); } set { this["GM_Relevant"] = value; } }
            public bool BEM_Relevant { get { return Wert<bool>("BEM_Relevant"); } set { this["BEM_Relevant"] = value; } }
            public bool LFZ_Relevant { get { return Wert<bool>("LFZ_Relevant"); } set { this["LFZ_Relevant"] = value; } }
            public bool Gueltig { get { return Wert<bool>("Gueltig"); } set { this["Gueltig"] = value; } }
            public DateTime Gueltig_ab { get { return Wert<DateTime>("Gueltig_ab"); } set { this["Gueltig_ab"] = value; } }
            public DateTime Gueltig_bis { get { return Wert<DateTime>("Gueltig_bis"); } set { this["Gueltig_bis"] = value; } }
        }

        #endregion

        #region Schulformschluessel

        /// <summary>
        /// Schulformschlüssel (GPCTABS.mdb).
        /// </summary>
        public class SchulformschluesselDataTable : Tabelle<SchulformschluesselRow>
        {
            /// <summary>
            /// Keyed by ID without a counter. SCHLUESSEL and SCHULFORM are text columns, and
            /// SCHLUESSEL is not unique within this table, because only ID is the key.
            /// </summary>
            public SchulformschluesselDataTable()
                : base("Schulformschluessel", "ID", false,
                    "ID", typeof(int), "SCHLUESSEL", typeof(string), "SCHULFORM", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SchulformschluesselRow(builder);
            }
        }

        public class SchulformschluesselRow : Zeile
        {
            internal SchulformschluesselRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public string SCHLUESSEL { get { return Wert<string>("SCHLUESSEL"); } set { this["SCHLUESSEL"] = value; } }
            public string SCHULFORM { get { return Wert<string>("SCHULFORM"); } set { this["SCHULFORM"] = value; } }
        }

        #endregion

        #region Statistik

        /// <summary>
        /// Zellen der Statistiktabelle.
        /// </summary>
        public class StatistikDataTable : Tabelle<StatistikRow>
        {
            /// <summary>
            /// Keyed by Id with a local counter. Gruppe and Spalte are int cells, but no relation
            /// ties them to StatistikGruppen or StatistikSpalten, so several rows with the same
            /// Schulnummer, Gruppe and Spalte are all accepted.
            /// </summary>
            public StatistikDataTable()
                : base("Statistik", "Id", true,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Gruppe", typeof(int), "Spalte", typeof(int),
                    "AnzahlLehrer", typeof(int), "TagesSumme", typeof(decimal), "NettoTage", typeof(int),
                    "Quote", typeof(double))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StatistikRow(builder);
            }

            public StatistikRow NewStatistikRow()
            {
                return (StatistikRow)NewRow();
            }

            /// <summary>
            /// Only Id is checked on add. This table has no FindById, so rows are reached through
            /// Rows or Select.
            /// </summary>
            public void AddStatistikRow(StatistikRow row)
            {
                Rows.Add(row);
            }
        }

        public class StatistikRow : Zeile
        {
            internal StatistikRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public int Gruppe { get { return Wert<int>("Gruppe"); } set { this["Gruppe"] = value; } }
            public int Spalte { get { return Wert<int>("Spalte"); } set { this["Spalte"] = value; } }
            public int AnzahlLehrer { get { return Wert<int>("AnzahlLehrer"); } set { this["AnzahlLehrer"] = value; } }
            /// <summary>
            /// TagesSumme is decimal and Quote is double, and the getters unbox exactly these
            /// types. Mixing them in arithmetic needs an explicit conversion.
            /// </summary>
            public decimal TagesSumme { get { return Wert<decimal>("TagesSumme"); } set { this["TagesSumme"] = value; } }
            public int NettoTage { get { return Wert<int>("NettoTage"); } set { this["NettoTage"] = value; } }
            public double Quote { get { return Wert<double>("Quote"); } set { this["Quote"] = value; } }
        }

        #endregion

        #region StatistikGruppen

        /// <summary>
        /// Zeilen (Gruppen) der Statistiktabelle.
        /// </summary>
        public class StatistikGruppenDataTable : Tabelle<StatistikGruppenRow>
        {
            /// <summary>
            /// A catalog of row labels keyed by ID without a counter.
            /// </summary>
            public StatistikGruppenDataTable()
                : base("StatistikGruppen", "ID", false,
                    "ID", typeof(int), "Bezeichnung", typeof(string))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StatistikGruppenRow(builder);
            }
        }

        public class StatistikGruppenRow : Zeile
        {
            internal StatistikGruppenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = value; } }
        }

        #endregion

        #region StatistikSpalten

        /// <summary>
        /// Spalten der Statistiktabelle.
        /// </summary>
        public class StatistikSpaltenDataTable : Tabelle<StatistikSpaltenRow>
        {
            /// <summary>
            /// Keyed by ID without a counter. VonTage and BisTage are int bounds, and nothing here
            /// orders them or checks that VonTage ≤ BisTage.
            /// </summary>
            public StatistikSpaltenDataTable()
                : base("StatistikSpalten", "ID", false,
                    "ID", typeof(int), "Bezeichnung", typeof(string), "VonTage", typeof(int), "BisTage", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StatistikSpaltenRow(builder);
            }
        }

        public class StatistikSpaltenRow : Zeile
        {
            internal StatistikSpaltenRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int ID { get { return Wert<int>("ID"); } set { this["ID"] = value; } }
            public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = value; } }
            /// <summary>
            /// VonTage throws on read when DBNull.
            /// </summary>
            public int VonTage { get { return Wert<int>("VonTage"); } set { this["VonTage"] = value; } }
            public int BisTage { get { return Wert<int>("BisTage"); } set { this["BisTage"] = value; } }
        }

        #endregion

        #region Summenbasis

        /// <summary>
        /// Grundlage der Statistiksummen (Abfrage abfrSummenbasis).
        /// </summary>
        public class SummenbasisDataTable : Tabelle<SummenbasisRow>
        {
            /// <summary>
            /// Built with a null key, so it has no primary key, no counter and no Find method, and
            /// duplicate rows are accepted. Its rows are reached only through Rows or Select.
            /// </summary>
            public SummenbasisDataTable()
                : base("Summenbasis", null, false,
                    "LehrerId", typeof(int), "Schulnummer", typeof(int), "Geschlecht_Id", typeof(int),
                    "RV_Id", typeof(int), "Geburtsdatum", typeof(DateTime), "LfdNr", typeof(int), "KTage", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new SummenbasisRow(builder);
            }
        }

        public class SummenbasisRow : Zeile
        {
            internal SummenbasisRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// Setting LehrerId has no uniqueness check here, since this table has no key.
            /// </summary>
            public int LehrerId { get { return Wert<int>("LehrerId"); } set { this["LehrerId"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public int Geschlecht_Id { get { return Wert<int>("Geschlecht_Id"); } set { this["Geschlecht_Id"] = value; } }
            public int RV_Id { get { return Wert<int>("RV_Id"); } set { this["RV_Id"] = value; } }
            public DateTime Geburtsdatum { get { return Wert<DateTime>("Geburtsdatum"); } set { this["Geburtsdatum"] = value; } }
            public int LfdNr { get { return Wert<int>("LfdNr"); } set { this["LfdNr"] = value; } }
            public int KTage { get { return Wert<int>("KTage"); } set { this["KTage"] = value; } }
        }

        #endregion

        #region BEMRelevant

        /// <summary>
        /// BEM-relevante Tage je Lehrkraft (Abfrage abfBEMrelevanteTage).
        /// </summary>
        public class BEMRelevantDataTable : Tabelle<BEMRelevantRow>
        {
            /// <summary>
            /// Keyed by LehrerId without a counter, so it holds at most one row per teacher.
            /// </summary>
            public BEMRelevantDataTable()
                : base("BEMRelevant", "LehrerId", false,
                    "LehrerId", typeof(int), "BEMrelevanteTage", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BEMRelevantRow(builder);
            }

            /// <summary>
            /// Returns null for a teacher without a row, so a missing entry has to be handled apart
            /// from a count of zero days.
            /// </summary>
            public BEMRelevantRow FindByLehrerId(int lehrerId)
            {
                return Suche(lehrerId);
            }
        }

        public class BEMRelevantRow : Zeile
        {
            internal BEMRelevantRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int LehrerId { get { return Wert<int>("LehrerId"); } set { this["LehrerId"] = value; } }
            public int BEMrelevanteTage { get { return Wert<int>("BEMrelevanteTage"); } set { this["BEMrelevanteTage"] = value; } }
        }

        #endregion

        #region EFZRelevant

        /// <summary>
        /// EFZ-relevante Tage je Lehrkraft (Abfrage abfrEFZrelevanteTage).
        /// </summary>
        public class EFZRelevantDataTable : Tabelle<EFZRelevantRow>
        {
            /// <summary>
            /// Keyed by LehrerId without a counter, so it holds at most one row per teacher, as in
            /// BEMRelevant.
            /// </summary>
            public EFZRelevantDataTable()
                : base("EFZRelevant", "LehrerId", false,
                    "LehrerId", typeof(int), "EFZrelevanteTage", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new EFZRelevantRow(builder);
            }

            /// <summary>
            /// Returns null when the teacher has no row in this table.
            /// </summary>
            public EFZRelevantRow FindByLehrerId(int lehrerId)
            {
                return Suche(lehrerId);
            }
        }

        public class EFZRelevantRow : Zeile
        {
            internal EFZRelevantRow(DataRowBuilder rb) : base(rb)
            {
            }

            public int LehrerId { get { return Wert<int>("LehrerId"); } set { this["LehrerId"] = value; } }
            public int EFZrelevanteTage { get { return Wert<int>("EFZrelevanteTage"); } set { this["EFZrelevanteTage"] = value; } }
        }

        #endregion

        #region LehrerstammdatumMitStatus

        /// <summary>
        /// Stammdaten der Lehrkräfte mit den Kennzahlen ihrer Zeiträume und Maßnahmen.
        /// </summary>
        public class LehrerstammdatumMitStatusDataTable : Tabelle<LehrerstammdatumMitStatusRow>
        {
            /// <summary>
            /// Keyed by Id without a counter. The first fifteen columns repeat those of
            /// Lehrerstammdaten without Zfsl, and the rest hold counts and status values as int.
            /// </summary>
            public LehrerstammdatumMitStatusDataTable()
                : base("LehrerstammdatumMitStatus", "Id", false,
                    "Id", typeof(int), "Schulnummer", typeof(int), "Lehrername", typeof(string),
                    "Kuerzel", typeof(string), "Geburtsdatum", typeof(DateTime), "Geschlecht_Id", typeof(int),
                    "RV_Id", typeof(int), "Paktnr", typeof(string), "PlausiFehler", typeof(int),
                    "HatGesundMeldung", typeof(bool), "HatBEM", typeof(bool), "HatFortzahlung", typeof(bool),
                    "NettoUnterichtstage", typeof(int), "Stichtagsalter", typeof(byte),
                    "Personalnummer", typeof(string), "PLStatusLehrerkrankheitstag", typeof(int),
                    "PLStatusWochenarbeitstag", typeof(int), "KrankGesamttage", typeof(int),
                    "PlausiRelevanteKrankheitstage", typeof(int), "AnzahlKrankheitstage", typeof(int),
                    "AnzahlWochenarbeitstage", typeof(int), "BEMrelevanteTage", typeof(int),
                    "EFZrelevanteTage", typeof(int), "GMrelevanteTage", typeof(int), "Krank", typeof(int),
                    "AnzahlOM", typeof(int), "GMrelevanteTageBisHeute", typeof(int))
            {
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new LehrerstammdatumMitStatusRow(builder);
            }
        }

        public class LehrerstammdatumMitStatusRow : Zeile
        {
            internal LehrerstammdatumMitStatusRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// These properties read through Wert like all others, so any of the int figures loaded
            /// as DBNull throws on read.
            /// </summary>
            public int Id { get { return Wert<int>("Id"); } set { this["Id"] = value; } }
            public int Schulnummer { get { return Wert<int>("Schulnummer"); } set { this["Schulnummer"] = value; } }
            public string Lehrername { get { return Wert<string>("Lehrername"); } set { this["Lehrername"] = value; } }
            public string Kuerzel { get { return Wert<string>("Kuerzel"); } set { this["Kuerzel"] = value; } }
            public DateTime Geburtsdatum { get { return Wert<DateTime>("Geburtsdatum"); } set { this["Geburtsdatum"] = value; } }
            public int Geschlecht_Id { get { return Wert<int>("Geschlecht_Id"); } set { this["Geschlecht_Id"] = value; } }
            public int RV_Id { get { return Wert<int>("RV_Id"); } set { this["RV_Id"] = value; } }
            public string Paktnr { get { return Wert<string>("Paktnr"); } set { this["Paktnr"] = value; } }
            public int PlausiFehler { get { return Wert<int>("PlausiFehler"); } set { this["PlausiFehler"] = value; } }
            public bool HatGesundMeldung { get { return Wert<bool>("HatGesundMeldung"); } set { this["HatGesundMeldung"] = value; } }
            public bool HatBEM { get { return Wert<bool>("HatBEM"); } set { this["HatBEM"] = value; } }
            public bool HatFortzahlung { get { return Wert<bool>("HatFortzahlung"); } set { this["HatFortzahlung"] = value; } }
            public int NettoUnterichtstage { get { return Wert<int>("NettoUnterichtstage"); } set { this["NettoUnterichtstage"] = value; } }
            public byte Stichtagsalter { get { return Wert<byte>("Stichtagsalter"); } set { this["Stichtagsalter"] = value; } }
            public string Personalnummer { get { return Wert<string>("Personalnummer"); } set { this["Personalnummer"] = value; } }
            public int PLStatusLehrerkrankheitstag { get { return Wert<int>("PLStatusLehrerkrankheitstag"); } set { this["PLStatusLehrerkrankheitstag"] = value; } }
            public int PLStatusWochenarbeitstag { get { return Wert<int>("PLStatusWochenarbeitstag"); } set { this["PLStatusWochenarbeitstag"] = value; } }
            public int KrankGesamttage { get { return Wert<int>("KrankGesamttage"); } set { this["KrankGesamttage"] = value; } }
            public int PlausiRelevanteKrankheitstage { get { return Wert<int>("PlausiRelevanteKrankheitstage"); } set { this["PlausiRelevanteKrankheitstage"] = value; } }
            public int AnzahlKrankheitstage { get { return Wert<int>("AnzahlKrankheitstage"); } set { this["AnzahlKrankheitstage"] = value; } }
            public int AnzahlWochenarbeitstage { get { return Wert<int>("AnzahlWochenarbeitstage"); } set { this["AnzahlWochenarbeitstage"] = value; } }
            public int BEMrelevanteTage { get { return Wert<int>("BEMrelevanteTage"); } set { this["BEMrelevanteTage"] = value; } }
            public int EFZrelevanteTage { get { return Wert<int>("EFZrelevanteTage"); } set { this["EFZrelevanteTage"] = value; } }
            public int GMrelevanteTage { get { return Wert<int>("GMrelevanteTage"); } set { this["GMrelevanteTage"] = value; } }
            /// <summary>
            /// Krank is an int cell, not a bool; compare it with a number.
            /// </summary>
            public int Krank { get { return Wert<int>("Krank"); } set { this["Krank"] = value; } }
            public int AnzahlOM { get { return Wert<int>("AnzahlOM"); } set { this["AnzahlOM"] = value; } }
            /// <summary>
            /// GMrelevanteTageBisHeute is an int cell that reads and writes like the other counts.
            /// </summary>
            public int GMrelevanteTageBisHeute { get { return Wert<int>("GMrelevanteTageBisHeute"); } set { this["GMrelevanteTageBisHeute"] = value; } }
        }

        #endregion
    }
}
