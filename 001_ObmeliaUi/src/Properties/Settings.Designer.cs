namespace Obmelia.Ui.Properties
{
    /// <summary>
    /// Benutzereinstellungen des Programms (user.config) und die beiden Verbindungszeichenfolgen,
    /// die GlobaleEinstellungen beim Start setzt.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        /// <summary>
        /// True bis die Einstellungen einer früheren Programmversion übernommen sind.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired
        {
            get
            {
                return ((bool)(this["UpgradeRequired"]));
            }
            set
            {
                this["UpgradeRequired"] = value;
            }
        }

        /// <summary>
        /// Kennung des zuletzt angemeldeten Benutzers.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Benutzerkennung
        {
            get
            {
                return ((string)(this["Benutzerkennung"]));
            }
            set
            {
                this["Benutzerkennung"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Löschabfrage
        {
            get
            {
                return ((bool)(this["Löschabfrage"]));
            }
            set
            {
                this["Löschabfrage"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ProgrammPfad
        {
            get
            {
                return ((string)(this["ProgrammPfad"]));
            }
            set
            {
                this["ProgrammPfad"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DatenbankPfad
        {
            get
            {
                return ((string)(this["DatenbankPfad"]));
            }
            set
            {
                this["DatenbankPfad"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DokumentPfad
        {
            get
            {
                return ((string)(this["DokumentPfad"]));
            }
            set
            {
                this["DokumentPfad"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DokumentvorlagenPfad
        {
            get
            {
                return ((string)(this["DokumentvorlagenPfad"]));
            }
            set
            {
                this["DokumentvorlagenPfad"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int PrintModus
        {
            get
            {
                return ((int)(this["PrintModus"]));
            }
            set
            {
                this["PrintModus"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UseSubfolder
        {
            get
            {
                return ((bool)(this["UseSubfolder"]));
            }
            set
            {
                this["UseSubfolder"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double ScaleFactor
        {
            get
            {
                return ((double)(this["ScaleFactor"]));
            }
            set
            {
                this["ScaleFactor"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Kontinuitätsprüfung
        {
            get
            {
                return ((bool)(this["Kontinuitätsprüfung"]));
            }
            set
            {
                this["Kontinuitätsprüfung"] = value;
            }
        }

        /// <summary>
        /// Wird beim Start von GlobaleEinstellungen.ModifyConnectionStrings auf die OBMELIA.mdb im
        /// Datenbankpfad gesetzt.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=|DataDirectory|\\OBMELIA.mdb;Provider=Microsoft.Jet.OLEDB.4.0;")]
        public string OBMELIAConnectionString
        {
            get
            {
                return ((string)(this["OBMELIAConnectionString"]));
            }
        }

        /// <summary>
        /// Wird beim Start von GlobaleEinstellungen.ModifyGpctabsConnectionStrings gesetzt.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=|DataDirectory|\\GPCTABS.mdb;Provider=Microsoft.Jet.OLEDB.4.0;Mode=Read;")]
        public string GPCTABSConnectionString
        {
            get
            {
                return ((string)(this["GPCTABSConnectionString"]));
            }
        }
    }
}
