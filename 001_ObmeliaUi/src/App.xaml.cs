using System;
using System.Windows;
using System.Windows.Threading;
using Obmelia.Ui.Common;
using Obmelia.Ui.Service;
using Obmelia.Ui.Serviceinterface;
using Obmelia.Ui.ViewModels;
using Obmelia.Ui.Views;

namespace Obmelia.Ui
{
    /// <summary>
    /// Programmstart: Befehlszeile lesen, GlobaleEinstellungen aufbauen, Dialoge registrieren,
    /// Anmeldung, dann das Hauptfenster.
    /// </summary>
    public partial class App : Application
    {
        private UnityServiceLocator locator;

        /// <summary>
        /// Schalter der Befehlszeile, mit "=" oder ":" an den Wert gebunden, z. B.
        /// /DV=C:\OBMELIA\Daten /SD=C:\GPC /SY=C:\GPC\System /SN=123456 /KEY=... und die Schalter ohne
        /// Wert /TS /VDNK /EINGABEDIALOG /WEBHILFE. Ein fehlender Wert ist "".
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var datenbankpfad = GetArgument(e.Args, "DV");
            var systempfad = GetArgument(e.Args, "SY");
            var obmeliaTabs = GetArgument(e.Args, "SD");
            var eingabedialog = HasSwitch(e.Args, "EINGABEDIALOG");
            int schulnummer;
            int.TryParse(GetArgument(e.Args, "SN"), out schulnummer);
            var ts = HasSwitch(e.Args, "TS");
            var vdnk = HasSwitch(e.Args, "VDNK");
            var key = GetArgument(e.Args, "KEY");
            var webhilfe = HasSwitch(e.Args, "WEBHILFE");

            new GlobaleEinstellungen(datenbankpfad, systempfad, obmeliaTabs, eingabedialog, schulnummer, ts, vdnk,
                key, webhilfe);

            // GlobaleEinstellungen meldet Fehler mit Application.Current.Shutdown(), das nur einen
            // Auftrag in die Warteschlange stellt. Der weitere Start wird dahinter eingereiht und
            // läuft daher nicht mehr, wenn das Programm beendet wurde.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(Starten));
        }

        private void Starten()
        {
            if (Dispatcher.HasShutdownStarted)
            {
                return;
            }

            locator = new UnityServiceLocator();
            ServiceProvider.Instance = locator;
            // Für Fenster, die ihr ViewModel mit {Binding ..., Source={StaticResource Locator}} holen.
            Resources["Locator"] = locator;

            #region Registrierung der Dialoge

            // Start und Anmeldung
            ServiceProvider.Instance.Register<ILogOnDialog, LogOnDialog>();

            // Die Registrierungen der Bildschirme folgen hier.
            // -- Anfang Bildschirme --
            // Lehrerdaten und Fehlerliste
            ServiceProvider.Instance.Register<IEingabeDialog, EingabeDialog>();
            ServiceProvider.Instance.Register<IModalDialog, LehrerstammdatumDialog>();
            ServiceProvider.Instance.Register<IFehlerlisteDialog, FehlerlisteDialog>();
            // Import, Maßnahmen und Statistik
            ServiceProvider.Instance.Register<IImportDialog, ImportDialog>();
            ServiceProvider.Instance.Register<IMaßnahmenDialog, MaßnahmenDialog>();
            ServiceProvider.Instance.Register<IStatistiktabelleListDialog, StatistiktabelleListDialog>();
            // Benutzer und Kennwörter, Ferien, Einstellungen, Historie
            ServiceProvider.Instance.Register<IBenutzerListDialog, BenutzerListDialog>();
            ServiceProvider.Instance.Register<IBenutzerDialog, BenutzerDialog>();
            ServiceProvider.Instance.Register<IResetPasswordDialog, ResetPasswordDialog>();
            ServiceProvider.Instance.Register<IChangePasswordDialog, ChangePasswordDialog>();
            ServiceProvider.Instance.Register<IFerienZeitraumListDialog, FerienZeitraumListDialog>();
            ServiceProvider.Instance.Register<IFerienZeitraumDialog, FerienZeitraumDialog>();
            ServiceProvider.Instance.Register<IEinstellungDialog, EinstellungDialog>();
            ServiceProvider.Instance.Register<IHistorieDialog, HistorieDialog>();
            // -- Ende Bildschirme --

            #endregion

            var benutzer = new BenutzerViewModel();
            benutzer.Benutzerkennung = GlobaleEinstellungen.Benutzer;
            if (!benutzer.ShowLogOn())
            {
                Shutdown();
                return;
            }

            if (GlobaleEinstellungen.AutomatischeSicherung)
            {
                try
                {
                    Sicherung.DatenbankSichern();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }

            var startView = new StartView();
            MainWindow = startView;
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            startView.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (locator != null)
            {
                locator.Dispose();
            }
            base.OnExit(e);
        }

        /// <summary>
        /// Wert des Schalters /name=wert oder /name:wert; "" wenn der Schalter fehlt.
        /// </summary>
        private static string GetArgument(string[] args, string name)
        {
            foreach (var arg in args)
            {
                var schalter = "/" + name;
                if (arg.Length > schalter.Length
                    && arg.StartsWith(schalter, StringComparison.OrdinalIgnoreCase)
                    && (arg[schalter.Length] == '=' || arg[schalter.Length] == ':'))
                {
                    return arg.Substring(schalter.Length + 1).Trim('"');
                }
            }
            return "";
        }

        private static bool HasSwitch(string[] args, string name)
        {
            foreach (var arg in args)
            {
                if (string.Equals(arg, "/" + name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
