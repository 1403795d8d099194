using System;
using System.Linq;
using Obmelia.Data;
using Obmelia.Data.OBMELIADataSetTableAdapters;


namespace Obmelia.Business.Common
{
    public class Helper
    {
        /// <summary>
        /// Bestimmt den Kopf für die Historie der Krankmeldungen
        /// </summary>
        /// <param name="lehrerId">Lehrerstammdaten.Id</param>
        /// <param name="eintrag">Historientext</param>
        /// <returns>Quasi "Kürzel XY: Historientext"</returns>
        public static string GetHistorientext(int lehrerId, string eintrag)
        {
            // Returned as-is if the short-code lookup throws; an unknown id yields "Kürzel ?: …"
            // rather than this text.
            string ergebnis = "Lehrerkürzel wurde nicht gefunden.";
            try
            {
                ergebnis = "Kürzel " + Business.Catalogs.Bewegungsdatenkataloge.GetKuerzelVonId(lehrerId) + ": " + eintrag;
            }
            catch (Exception ex)
            {
                // Ohne Kürzel oder anderer Rückgaben
            }
            return ergebnis;
        }
    }

    public class Direkt
    {
        /// <summary>
        /// Gibt den Zfsl-Wert des Lehrers zurück, 0 wenn keiner ermittelt werden kann.
        /// </summary>
        /// <param name="lehrerId"></param>
        /// <returns></returns>
        public static int GetZfsl(int lehrerId)
        {
            using (OBMELIADataSet dataset = new OBMELIADataSet())
            {
                LehrerstammdatenTableAdapter manager = new LehrerstammdatenTableAdapter();

                // Id 0 returns 0 without querying the database.
                if (lehrerId == 0)
                {
                    return 0;
                }
                manager.FillById(dataset.Lehrerstammdaten, lehrerId);

                try
                {
                    // First throws when no row was loaded, which ends up as 0 through the catch.
                    return manager == null ? 0 : dataset.Lehrerstammdaten.First().Zfsl;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }
        }

        public static void SetZfsl(int lehrerId, int zfsl)
        {
            using (OBMELIADataSet dataset = new OBMELIADataSet())
            {
                LehrerstammdatenTableAdapter manager = new LehrerstammdatenTableAdapter();
                manager.FillById(dataset.Lehrerstammdaten, lehrerId);

                // With no row loaded, as for Id 0, there is nothing to save.
                if (dataset.Lehrerstammdaten.Rows.Count == 0)
                {
                    return;
                }

                // Only the first loaded row is changed, and Update writes it back through the same
                // adapter.
                dataset.Lehrerstammdaten.FirstOrDefault().Zfsl = zfsl;
                manager.Update(dataset.Lehrerstammdaten);
            }
        }

    }


}
