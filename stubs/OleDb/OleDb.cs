// Stand-in for the Jet engine: the System.Data.OleDb classes the program uses with the
// Microsoft.Jet.OLEDB.4.0 provider, which exists only on Windows. It opens the database file
// named by "Data Source" with Microsoft.Data.Sqlite (the program's .mdb files hold SQLite),
// runs the program's Access SQL through JetSql.Translate, and gives values back with the CLR
// types Jet gives, taken from each column's declared type. Provider and password are ignored.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Boolean = 11, Currency = 6, Date = 7, Double = 5, Integer = 3, UnsignedTinyInt = 17, VarWChar = 202
    }

    public sealed class OleDbConnection : DbConnection
    {
        private string connectionString = "";
        internal SqliteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database { get { return ""; } }
        public override string DataSource { get { return ReadKey("Data Source"); } }
        public override string ServerVersion { get { return "4.0"; } }
        public override ConnectionState State
        {
            get { return Inner != null && Inner.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        private string ReadKey(string key)
        {
            foreach (var part in connectionString.Split(';'))
            {
                var i = part.IndexOf('=');
                if (i > 0 && string.Equals(part.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return part.Substring(i + 1).Trim().Trim('\'', '"');
                }
            }
            return null;
        }

        public override void Open()
        {
            if (State == ConnectionState.Open) return;
            var file = DataSource;
            if (string.IsNullOrEmpty(file) || !IO.File.Exists(file))
            {
                throw new OleDbException("Die Datei '" + file + "' konnte nicht gefunden werden.");
            }
            // Only Mode=Read opens read-only. Any other Mode value, the Share Deny modes included,
            // opens read-write with no sharing rule, unlike Jet.
            var mode = string.Equals(ReadKey("Mode"), "Read", StringComparison.OrdinalIgnoreCase)
                ? SqliteOpenMode.ReadOnly : SqliteOpenMode.ReadWrite;
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Mode = mode, Pooling = false }.ToString());
            Inner.Open();
            JetSql.RegisterFunctions(Inner);
        }

        public override void Close()
        {
            if (Inner != null)
            {
                Inner.Dispose();
                Inner = null;
            }
        }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        /// <summary>
        /// Transactions are not supported here: BeginTransaction throws NotSupportedException,
        /// whereas System.Data.OleDb with Jet starts a transaction.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }

        protected override DbCommand CreateDbCommand() { return new OleDbCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbException : DbException
    {
        public OleDbException(string message) : base(message) { }
        public OleDbException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class OleDbCommand : DbCommand
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout starts at 0 and is never read here. System.Data.OleDb defaults it to 30
        /// seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// CommandType is never read, so every command runs as SQL text. Its default is 0, not
        /// CommandType.Text as in System.Data.OleDb.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OleDbConnection Connection { get; set; }
        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OleDbConnection)value; }
        }

        protected override DbTransaction DbTransaction { get; set; }

        public new OleDbParameterCollection Parameters { get { return parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// Cancel and Prepare do nothing here.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }

        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        private SqliteCommand Build()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader erfordert eine geöffnete Verbindung.");
            }
            var cmd = Connection.Inner.CreateCommand();
            int count;
            cmd.CommandText = JetSql.Translate(CommandText, out count);
            for (var i = 0; i < count; i++)
            {
                // Parameters bind by position as in OleDb, but a ? with no parameter gets NULL
                // here, where Jet fails for a missing value, and parameters beyond the ? count are
                // dropped. OleDbType, DbType and Size are ignored; the value's own CLR type
                // decides how ToDb stores it.
                object value = i < parameters.Count ? parameters[i].Value : null;
                cmd.Parameters.AddWithValue("@p" + i, JetSql.ToDb(value));
            }
            return cmd;
        }

        private static Exception Wrap(SqliteException ex)
        {
            return new OleDbException(ex.Message, ex);
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            try
            {
                var cmd = Build();
                return new OleDbDataReader(cmd.ExecuteReader(behavior), JetSql.DeclaredTypes(Connection.Inner, cmd.CommandText));
            }
            catch (SqliteException ex)
            {
                throw Wrap(ex);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                using (var cmd = Build())
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw Wrap(ex);
            }
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader())
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { }

        public OleDbParameter(string name, OleDbType type)
        {
            ParameterName = name;
            OleDbType = type;
        }

        public OleDbParameter(string name, OleDbType type, int size, string sourceColumn)
            : this(name, type)
        {
            Size = size;
            SourceColumn = sourceColumn;
        }

        /// <summary>
        /// OleDbType and DbType are independent here, whereas in System.Data.OleDb setting one sets
        /// the other.
        /// </summary>
        public OleDbType OleDbType { get; set; }
        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }

        /// <summary>
        /// ResetDbType does nothing here.
        /// </summary>
        public override void ResetDbType() { }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> list = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            var p = new OleDbParameter(name, type);
            list.Add(p);
            return p;
        }

        public OleDbParameter Add(OleDbParameter p)
        {
            list.Add(p);
            return p;
        }

        public OleDbParameter AddWithValue(string name, object value)
        {
            var p = new OleDbParameter { ParameterName = name, Value = value };
            list.Add(p);
            return p;
        }

        public new OleDbParameter this[int index]
        {
            get { return list[index]; }
            set { list[index] = value; }
        }

        public override int Count { get { return list.Count; } }
        public override object SyncRoot { get { return list; } }

        public override int Add(object value)
        {
            list.Add((OleDbParameter)value);
            return list.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var v in values) Add(v);
        }

        public override void Clear() { list.Clear(); }
        public override bool Contains(object value) { return list.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)list).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        public override int IndexOf(object value) { return list.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string parameterName) { return list.FindIndex(p => p.ParameterName == parameterName); }
        public override void Insert(int index, object value) { list.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { list.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { list.RemoveAt(IndexOf(parameterName)); }
        protected override DbParameter GetParameter(int index) { return list[index]; }
        protected override DbParameter GetParameter(string parameterName) { return list[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { list[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { list[IndexOf(parameterName)] = (OleDbParameter)value; }
    }

    public sealed class OleDbDataReader : DbDataReader
    {
        private readonly SqliteDataReader inner;
        private readonly string[] declaredTypes;

        internal OleDbDataReader(SqliteDataReader inner, string[] declaredTypes)
        {
            this.inner = inner;
            this.declaredTypes = declaredTypes;
        }

        /// <summary>
        /// The column's declared type; null for an expression (Count, MIN, Sum …), which has none.
        /// </summary>
        private Type Declared(int ordinal)
        {
            if (ordinal < declaredTypes.Length && declaredTypes[ordinal] == null) return null;
            return JetSql.ClrType(inner.GetDataTypeName(ordinal));
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool HasRows { get { return inner.HasRows; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }

        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override void Close() { inner.Close(); }
        public override string GetName(int ordinal) { return inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override Type GetFieldType(int ordinal)
        {
            var t = Declared(ordinal) ?? JetSql.ClrType(inner.GetDataTypeName(ordinal));
            return t ?? typeof(string);
        }

        public override object GetValue(int ordinal)
        {
            var declared = Declared(ordinal);
            if (declared == typeof(bool) && inner.IsDBNull(ordinal)) return false;
            if (inner.IsDBNull(ordinal)) return DBNull.Value;
            return JetSql.FromDb(inner.GetValue(ordinal), declared);
        }

        public override int GetValues(object[] values)
        {
            var n = Math.Min(values.Length, FieldCount);
            for (var i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override bool IsDBNull(int ordinal) { return GetValue(ordinal) == DBNull.Value; }
        /// <summary>
        /// These typed getters convert with Convert, so GetInt32 on a Double column or GetString on
        /// a number returns a converted value, where System.Data.OleDb throws InvalidCastException.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(GetValue(ordinal), CultureInfo.InvariantCulture); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public OleDbRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping) { }

        public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } }
    }

    public delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);

    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public event OleDbRowUpdatedEventHandler RowUpdated;

        public new OleDbCommand SelectCommand
        {
            get { return (OleDbCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return (OleDbCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return (OleDbCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new OleDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            var handler = RowUpdated;
            if (handler != null) handler(this, (OleDbRowUpdatedEventArgs)value);
        }
    }
}
