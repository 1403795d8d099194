/*
 * Reads schools from the data layer by number, by SCK007 or all at once, and copies each row into
 * a Schule. Every call creates its own FactoryManager and data manager. Nothing is cached, so
 * SchulenList queries again on each access.
 */
using System.Collections.Generic;

namespace Obmelia.Business
{
    public class SchuleManager
    {
        /// <summary>
        /// Liste aller Schulen.
        /// </summary>
        public List<Schule> SchulenList
        {
            get
            {
                return GetSchulenList();
            }
        }

        /// <summary>
        /// Rückgabe einer Schule.
        /// </summary>
        /// <param name="schulnummer">Primärschlüssel einer Schule.</param>
        /// <returns>Schule oder null, falls kein Ergebnis.</returns>
        public Schule GetSchule(int schulnummer)
        {
            // Find runs in the data layer; only the mapping to a business object happens here.
            var sm = new Obmelia.Data.FactoryManager().GetSchuleManager();

            var schuleData = sm.Find(schulnummer);

            Schule schule = null;

            // Only a non-null data row is mapped. Without this test a missing number would be
            // dereferenced; with it, callers get null and must check for it.
            if (schuleData != null)
            {
                // Arguments follow the Schule constructor order, with Straße before PLZ and Ort,
                // and SCK007F before SCK062 and SCK063.
                schule = new Schule(schuleData.Schulnummer, schuleData.SchulName1, schuleData.SchulName2, schuleData.SchulName3,
                                    schuleData.Straße, schuleData.PLZ, schuleData.Ort, schuleData.SCF008, schuleData.SCF021,
                                    schuleData.SCK005,schuleData.SCK007F,schuleData.SCK062, schuleData.SCK063);
            }

            return schule;
        }

        /// <summary>
        /// Zurückgeben einer Schule
        /// </summary>
        /// <returns>Geeft de school met de sck 007</returns>
        public Schule GetSchuleBySCK007(int SCK007)
        {
            var sm = new Obmelia.Data.FactoryManager().GetSchuleManager();

            // The int key is handed straight to the data layer, and the returned row is copied
            // field by field below.
            var schuleData = sm.FindBySCK007(SCK007);

            var school = new Schule(schuleData.Schulnummer, schuleData.SchulName1, schuleData.SchulName2,
                schuleData.SchulName3, schuleData.Straße, schuleData.PLZ, schuleData.Ort, schuleData.SCF008,
                schuleData.SCF021, schuleData.SCK005, schuleData.SCK007F, schuleData.SCK062, schuleData.SCK063);

            return school;
        }
        
        /// <summary>
        /// Builds one Schule per data row, in the data layer's order. An empty result gives an
        /// empty list.
        /// </summary>
        private List<Schule> GetSchulenList()
        {
            var schulenList = new List<Schule>();

            var sm = new Obmelia.Data.FactoryManager().GetSchuleManager();

            var schulen = sm.FindAll();

            foreach (var schuleData in schulen)
            {
                var schule = new Schule(schuleData.Schulnummer, schuleData.SchulName1, schuleData.SchulName2, schuleData.SchulName3,
                                        schuleData.Straße, schuleData.PLZ, schuleData.Ort, schuleData.SCF008, schuleData.SCF021,
                                        schuleData.SCK005,schuleData.SCK007F,schuleData.SCK062, schuleData.SCK063);
                schulenList.Add(schule);
            }

            return schulenList;
        }
    }
}
