using System.Configuration;

namespace Obmelia.Data.Properties
{
    /// <summary>
    /// Die Einstellungen der Datenschicht: die Verbindungen zu OBMELIA.mdb und GPCTABS.mdb. Die
    /// Oberfläche setzt beide beim Start über den Indexer.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Die gemeinsame Instanz.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Verbindung zur Datenbank OBMELIA.mdb.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("")]
        public string OBMELIAConnectionString
        {
            get { return (string)this["OBMELIAConnectionString"]; }
        }

        /// <summary>
        /// Verbindung zur Schlüsseldatenbank GPCTABS.mdb (nur lesend).
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("")]
        public string GPCTABSConnectionString
        {
            get { return (string)this["GPCTABSConnectionString"]; }
        }
    }
}
