// Stand-in for GPCIO.exe, the import tool of the school administration program, which the
// import screen starts (ImportSchnittstelle.Datenimport). The real tool reads the school's data
// from the administration system and writes it into OBMELIA.mdb; that system is not here, so
// this stand-in imports no data. It reads the argument string as ImportSchnittstelle builds it
//   IO=Stamm; DV="<database folder>";BK=<user>;SY="<system folder>";SD="<GPCTABS folder>";TS;
// and records the run as the real tool does: one unchecked row for the kind named by IO in the
// table Importe of OBMELIA.mdb in the folder DV. Exit code 0 when the row is written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;

namespace GPCIO
{
    internal static class Program
    {
        /// <summary>
        /// Import kinds in the order of the program's ImportartEnums, whose value is stored in
        /// Importe.Importtabelle.
        /// </summary>
        private static readonly string[] Importarten = { "STAMM", "KRANKHEIT", "UNTERRICHT", "ABTEILUNG", "FERIEN", "GRUPPEN" };

        private static int Main(string[] args)
        {
            Dictionary<string, string> argumente = Lesen(string.Join(" ", args));

            string io;
            argumente.TryGetValue("IO", out io);
            int importtabelle = Array.IndexOf(Importarten, (io ?? "").ToUpperInvariant());
            if (importtabelle < 0)
            {
                Console.Error.WriteLine("GPCIO: unbekannte Importart \"" + io + "\".");
                return 1;
            }

            string dv;
            argumente.TryGetValue("DV", out dv);
            string datenbank = Path.Combine(dv ?? "", "OBMELIA.mdb");
            if (!File.Exists(datenbank))
            {
                Console.Error.WriteLine("GPCIO: Datenbank \"" + datenbank + "\" nicht gefunden.");
                return 2;
            }

            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = datenbank, Mode = SqliteOpenMode.ReadWrite, Pooling = false }.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = "INSERT INTO Importe (Importdatum, Importtabelle, Geprüft) VALUES (@importdatum, @importtabelle, @geprueft)";
                    command.Parameters.AddWithValue("@importdatum", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    command.Parameters.AddWithValue("@importtabelle", importtabelle);
                    command.Parameters.AddWithValue("@geprueft", 0);
                    command.ExecuteNonQuery();
                }
            }
            Console.WriteLine("GPCIO: Import " + Importarten[importtabelle] + " vermerkt (Stand-in, keine Daten importiert).");
            return 0;
        }

        /// <summary>
        /// Splits "KEY=value; KEY=\"value\";FLAG;" at the semicolons into keys and values; quotes
        /// around a value are dropped, a part without "=" is a flag with an empty value.
        /// </summary>
        private static Dictionary<string, string> Lesen(string argumente)
        {
            var ergebnis = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string teil in argumente.Split(';'))
            {
                string t = teil.Trim();
                if (t.Length == 0)
                {
                    continue;
                }
                int i = t.IndexOf('=');
                if (i < 0)
                {
                    ergebnis[t] = "";
                }
                else
                {
                    ergebnis[t.Substring(0, i).Trim()] = t.Substring(i + 1).Trim().Trim('"');
                }
            }
            return ergebnis;
        }
    }
}
