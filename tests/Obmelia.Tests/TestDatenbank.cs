/*
 * Gives each test a database of its own. The constructor copies the template and GPCTABS.mdb from
 * the test output folder into a new temp folder and points the static connection settings at the
 * copies. Later data-layer calls use these copies until the next instance replaces the settings.
 */
using System;
using System.IO;
using Obmelia.Data;
using Obmelia.Data.DBManager;

namespace Obmelia.Tests
{
    /// <summary>
    /// Eine eigene Kopie der Vorlage (OBMELIA.mdb) und von GPCTABS.mdb in einem temporären Ordner.
    /// QueryHistorie.Connection zeigt auf die Kopie; Dispose löscht den Ordner wieder.
    /// </summary>
    public sealed class TestDatenbank : IDisposable
    {
        public TestDatenbank()
        {
            // The "N" GUID format gives 32 hex digits without hyphens, so each instance gets a new
            // folder.
            Ordner = Path.Combine(Path.GetTempPath(), "ObmeliaTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Ordner);
            var obmelia = Path.Combine(Ordner, "OBMELIA.mdb");
            var gpctabs = Path.Combine(Ordner, "GPCTABS.mdb");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "OBMELIA.mdb.Vorlage"), obmelia);
            File.Copy(Path.Combine(AppContext.BaseDirectory, "GPCTABS.mdb"), gpctabs);

            OBMELIAConnectionString = string.Format(AccessDB.AccessOleDbConnectionStringFormat, obmelia);
            // GPCTABS gets the separate read format string, while OBMELIA gets the plain one.
            GPCTABSConnectionString = string.Format(AccessDB.AccessOleDbConnectionStringReadFormat, gpctabs);
            QueryHistorie.Connection = OBMELIAConnectionString;
            Obmelia.Data.Properties.Settings.Default["OBMELIAConnectionString"] = OBMELIAConnectionString;
            Obmelia.Data.Properties.Settings.Default["GPCTABSConnectionString"] = GPCTABSConnectionString;
        }

        public string Ordner { get; private set; }

        public string OBMELIAConnectionString { get; private set; }

        public string GPCTABSConnectionString { get; private set; }

        public void Dispose()
        {
            try
            {
                // An IOException, such as from a file still in use, is swallowed, and the folder
                // then stays in the temp directory.
                Directory.Delete(Ordner, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
