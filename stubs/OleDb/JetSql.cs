// Part of the Jet stand-in (see OleDb.cs): turns the program's Access SQL into SQLite SQL,
// supplies the Access functions the SQL calls, and maps values between the two.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private static readonly Regex GermanDate = new Regex(@"^(\d{1,2})\.(\d{1,2})\.(\d{4})$");
        private static readonly Regex IsoDate = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}:\d{2}(\.\d+)?)?$");
        private static readonly Regex UpdateTable = new Regex(@"^\s*UPDATE\s+\[?(\w+)\]?\s", RegexOptions.IgnoreCase);

        /// <summary>
        /// Access SQL to SQLite SQL: positional ? to @p0.., Yes/No/True/False to 1/0,
        /// "…" strings to '…', 'dd.MM.yyyy' literals to stored dates, @@IDENTITY, and
        /// qualified columns in UPDATE statements. Text in strings and [brackets] stays.
        /// </summary>
        internal static string Translate(string sql, out int parameterCount)
        {
            var sb = new StringBuilder();
            parameterCount = 0;
            var i = 0;
            while (i < sql.Length)
            {
                var c = sql[i];
                if (c == '\'' || c == '"')
                {
                    var text = new StringBuilder();
                    var j = i + 1;
                    while (j < sql.Length)
                    {
                        if (sql[j] == c)
                        {
                            if (j + 1 < sql.Length && sql[j + 1] == c) { text.Append(c); j += 2; continue; }
                            break;
                        }
                        text.Append(sql[j]);
                        j++;
                    }
                    var value = text.ToString();
                    var m = GermanDate.Match(value);
                    if (m.Success)
                    {
                        value = new DateTime(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value)).ToString(DateFormat, CultureInfo.InvariantCulture);
                    }
                    sb.Append('\'').Append(value.Replace("'", "''")).Append('\'');
                    i = j + 1;
                }
                else if (c == '[')
                {
                    var j = sql.IndexOf(']', i);
                    if (j < 0) j = sql.Length - 1;
                    sb.Append(sql, i, j - i + 1);
                    i = j + 1;
                }
                else if (c == '?')
                {
                    sb.Append("@p").Append(parameterCount++);
                    i++;
                }
                else if (c == '@' && string.Compare(sql, i, "@@IDENTITY", 0, 10, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sb.Append("last_insert_rowid()");
                    i += 10;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    var j = i;
                    while (j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_')) j++;
                    var word = sql.Substring(i, j - i);
                    var prev = sb.Length > 0 ? sb[sb.Length - 1] : ' ';
                    var qualified = prev == '.' || (j < sql.Length && sql[j] == '.');
                    // Jet's True is -1, but here Yes and True become 1, the same value ToDb stores
                    // for true, so a literal -1 in SQL does not match a true value stored by this
                    // stub.
                    if (!qualified && (word.Equals("Yes", StringComparison.OrdinalIgnoreCase) || word.Equals("True", StringComparison.OrdinalIgnoreCase)))
                    {
                        sb.Append('1');
                    }
                    else if (!qualified && (word.Equals("No", StringComparison.OrdinalIgnoreCase) || word.Equals("False", StringComparison.OrdinalIgnoreCase)))
                    {
                        sb.Append('0');
                    }
                    else
                    {
                        sb.Append(word);
                    }
                    i = j;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            var result = sb.ToString();
            var u = UpdateTable.Match(result);
            if (u.Success)
            {
                // SQLite takes no qualified column in SET; in an UPDATE of one table the qualifier is redundant.
                var table = u.Groups[1].Value;
                result = result.Substring(0, u.Length) + Regex.Replace(result.Substring(u.Length), @"\[?\b" + Regex.Escape(table) + @"\]?\.", "", RegexOptions.IgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// The Access functions the program's SQL and views call.
        /// </summary>
        internal static void RegisterFunctions(SqliteConnection connection)
        {
            connection.CreateFunction("Now", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            connection.CreateFunction("Date", () => DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
            connection.CreateFunction("CDate", (object v) => v == null ? null : ToDate(v).ToString(DateFormat, CultureInfo.InvariantCulture));
            connection.CreateFunction("DateDiff", (string interval, object a, object b) =>
            {
                if (a == null || b == null) return (long?)null;
                var from = ToDate(a);
                var to = ToDate(b);
                switch (interval.ToLowerInvariant())
                {
                    // Only the "m" interval counts as Access does. Every other interval, "yyyy"
                    // and "ww" included, is counted in days here, where Access counts years or
                    // weeks.
                    case "m": return (to.Year * 12 + to.Month) - (from.Year * 12 + from.Month);
                    default: return (long)(to.Date - from.Date).TotalDays;
                }
            });
            connection.CreateFunction("DateAdd", (string interval, long n, object d) =>
            {
                if (d == null) return null;
                var date = ToDate(d);
                switch (interval.ToLowerInvariant())
                {
                    // Only "yyyy" adds years. Any other interval adds days here, whereas Access's
                    // DateAdd adds months for "m", weeks for "ww" and so on.
                    case "yyyy": date = date.AddYears((int)n); break;
                    default: date = date.AddDays(n); break;
                }
                return date.ToString(DateFormat, CultureInfo.InvariantCulture);
            });
        }

        private static DateTime ToDate(object v)
        {
            if (v is DateTime) return (DateTime)v;
            if (v is double) return DateTime.FromOADate((double)v);
            if (v is long) return DateTime.FromOADate((long)v);
            var s = v.ToString();
            var m = GermanDate.Match(s);
            if (m.Success) return new DateTime(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value));
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A parameter value as SQLite stores it: dates as sortable text, Yes/No as 1/0.
        /// </summary>
        internal static object ToDb(object value)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is decimal) return (double)(decimal)value;
            return value;
        }

        /// <summary>
        /// The declared type of each result column of the statement, null where a column is an
        /// expression. Microsoft.Data.Sqlite reports the stored value's class for those instead.
        /// </summary>
        internal static string[] DeclaredTypes(SqliteConnection connection, string sql)
        {
            SQLitePCL.sqlite3_stmt stmt;
            if (SQLitePCL.raw.sqlite3_prepare_v2(connection.Handle, sql, out stmt) != SQLitePCL.raw.SQLITE_OK || stmt == null || stmt.IsInvalid)
            {
                if (stmt != null) stmt.Dispose();
                return new string[0];
            }
            using (stmt)
            {
                var types = new string[SQLitePCL.raw.sqlite3_column_count(stmt)];
                for (var i = 0; i < types.Length; i++)
                {
                    types[i] = SQLitePCL.raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                }
                return types;
            }
        }

        /// <summary>
        /// Jet's CLR type for a declared column type; null where the column has none.
        /// </summary>
        internal static Type ClrType(string declared)
        {
            switch ((declared ?? "").ToUpperInvariant())
            {
                case "INTEGER": case "LONG": return typeof(int);
                case "BYTE": return typeof(byte);
                case "DOUBLE": case "REAL": return typeof(double);
                case "CURRENCY": return typeof(decimal);
                case "BIT": case "YESNO": return typeof(bool);
                case "DATETIME": return typeof(DateTime);
                case "TEXT": return typeof(string);
                default: return null;
            }
        }

        internal static object FromDb(object value, Type declared)
        {
            if (declared == typeof(int)) return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            if (declared == typeof(byte)) return Convert.ToByte(value, CultureInfo.InvariantCulture);
            if (declared == typeof(double)) return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (declared == typeof(decimal)) return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            if (declared == typeof(bool)) return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (declared == typeof(DateTime)) return ToDate(value);
            if (declared == typeof(string)) return value is string ? value : Convert.ToString(value, CultureInfo.InvariantCulture);
            // no declared type (an expression such as Count or MIN): Jet's Long, and dates as dates
            if (value is long) return (int)(long)value;
            var s = value as string;
            if (s != null && IsoDate.IsMatch(s)) return DateTime.Parse(s, CultureInfo.InvariantCulture);
            return value;
        }
    }
}
