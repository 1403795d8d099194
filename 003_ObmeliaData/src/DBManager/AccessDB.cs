using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Obmelia.Data.DBManager
{
    public class AccessDB
    {
		public static string AccessOleDbConnectionStringFormat = "Data Source={0};Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password='DB_PASSWORD_PLACEHOLDER';";
		public static string AccessOleDbConnectionStringReadFormat = "Data Source={0};Provider=Microsoft.Jet.OLEDB.4.0;Mode=Read;Jet OLEDB:Database Password='DB_PASSWORD_PLACEHOLDER';";

		public static int CompactAccessDB(string datenbankpfad)
		{
			// Zieldateien festlegen
			var dbpfad = Path.Combine(datenbankpfad, "OBMELIA.mdb");
			if (IsFileinUse(dbpfad))
			{
				// Return code 4 means the database is open elsewhere; 0 means success.
				return 4;
			}
			var komprimiertePfad = Path.Combine(datenbankpfad, "OBMELIA_Temp.mdb");

			// JetEngine Komponente intialisieren
			var objJro = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
			try
			{
				// Komprimieren
				var param = new Object[] { string.Format(AccessOleDbConnectionStringFormat, dbpfad), string.Format(AccessOleDbConnectionStringFormat, komprimiertePfad) };
				// CompactDatabase writes the compacted copy to the second path and needs the target
				// not to exist, so a leftover temp file from an earlier run is removed first.
				File.Delete(komprimiertePfad);
				objJro.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, objJro, param);

				// Original löschen und komprimierte Datei in Datenbankpfad verschieben
				File.Delete(dbpfad);
				// Delete must come before Move, since File.Move throws if the target already exists.
				File.Move(komprimiertePfad, dbpfad);
			}
			finally
			{
				//JET-Objekt wieder freigeben
				Marshal.ReleaseComObject(objJro);
			}
			return 0;
		}

		protected static bool IsFileinUse(string filename)
		{
			FileStream fs = null;
			var fi = new FileInfo(filename);
			try
			{
				// An exclusive ReadWrite open fails with an IOException while another process
				// holds the file, which is what marks it as in use.
				fs = fi.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
				// Zugriff beendet...
			}
			// Bei Ausnahme im Dateizugriff (Datei in Benutzung)...
			catch (IOException)
			{
				return true;
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
			return false;
		}

    }
}
