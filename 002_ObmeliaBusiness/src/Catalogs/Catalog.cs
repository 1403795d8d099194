/*
 * Holds three static lookups over teacher master records: abbreviation to id and name, id to
 * abbreviation, and id to RV_Id. Each public static method first creates an instance when the
 * instance field is null, and its constructor fills all three maps from LehrerstammdatumManager,
 * so the first call of any method loads the data. The Add and Remove methods then edit the maps in
 * place, Reset reloads them from the records, and lookups of unknown keys return fixed
 * placeholders instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Business.Catalogs
{
    internal class StammdatenKurz
    {
        public int LehrerId { get; set; }

        public string Lehrername { get; set; }
    }


    public class Bewegungsdatenkataloge
    {

        #region private

        /// <summary>
        /// Keys are compared with OrdinalIgnoreCase, so abbreviations that differ only in letter
        /// case share one entry. All three maps are static and shared by every caller.
        /// </summary>
        private static Dictionary<string, StammdatenKurz> _lehrerKuerzel = new Dictionary<string, StammdatenKurz>(StringComparer.OrdinalIgnoreCase);
        private static Dictionary<int, string> _lehrerId = new Dictionary<int, string>();
        private static Dictionary<int, int> _lehrerRV_Id = new Dictionary<int, int>();

        #endregion



        #region Public

        #region constructor

        public Bewegungsdatenkataloge()
        {
            InitialisierungKataloge();
        }

        #endregion


        /// <summary>
        /// Loads the full teacher record list and rebuilds all three maps; clearing first drops
        /// entries whose records no longer exist.
        /// </summary>
        private static void InitialisierungKataloge()
        {
            List<Lehrerstammdatum> stammdaten = new LehrerstammdatumManager().LehrerstammdatumList;

            _lehrerKuerzel.Clear();
            _lehrerId.Clear();
            _lehrerRV_Id.Clear();

            foreach (Lehrerstammdatum stammdatum in stammdaten)
            {
                //Dictionary erstellen zur Feststellung, ob Lehrer existiert
                //Dictionary erstellen zum Laden des Lehrernamens oder des Anamens zu einer ID (z.B. Vertretung mit Lehrernamen)
                var stammdatenKurz = new StammdatenKurz
                {
                    LehrerId = stammdatum.Id,
                    Lehrername = stammdatum.Lehrername
                };

                // Each Add has its own try block. A repeated or null key makes Add throw and the
                // empty catch ignores it, so the first record with that key keeps its entry while
                // the other maps still get theirs.
                try
                {
                    _lehrerKuerzel.Add(stammdatum.Kuerzel, stammdatenKurz);
                }
                catch (Exception ex)
                {
                }
                try
                {
                    _lehrerId.Add(stammdatum.Id, stammdatum.Kuerzel);
                }
                catch (Exception ex)
                { }
                try
                {
                    _lehrerRV_Id.Add(stammdatum.Id, stammdatum.RV_Id);
                }
                catch (Exception ex)
                { }
            }
        }


        #region Statische Methoden

        /// <summary>
        /// Writes only the abbreviation and id maps; the RV_Id goes in separately through AddRV_Id.
        /// A key that already exists keeps its old value, because the failing Add is ignored.
        /// </summary>
        public static void AddKuerzel(int lehrerId, string kuerzel, string name)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            var stammdatenKurz = new StammdatenKurz
            {
                LehrerId = lehrerId,
                Lehrername = name
            };

            try
            {
                _lehrerKuerzel.Add(kuerzel, stammdatenKurz);
            }
            catch (Exception ex) { }
            try
            {
                _lehrerId.Add(lehrerId, kuerzel);
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// The abbreviation is looked up before the id entry is removed, because that lookup needs
        /// the id map to still hold the entry.
        /// </summary>
        public static void RemoveKuerzel(int lehrerId)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            string kuerzel = GetKuerzelVonId(lehrerId);

            _lehrerKuerzel.Remove(kuerzel);
            _lehrerId.Remove(lehrerId);
        }

        public static void AddRV_Id(int lehrerId, int rV_Id)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            try
            {
                _lehrerRV_Id.Add(lehrerId, rV_Id);
            }
            catch (Exception ex) { }
        }

        public static void RemoveRV_Id(int lehrerId)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            _lehrerRV_Id.Remove(lehrerId);
        }


        public static void Reset()
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            InitialisierungKataloge();
        }


        /// <summary>
        /// Returns the stored name only when the abbreviation is known and belongs to a teacher
        /// other than lehrerId, and "-" otherwise. Example: if "AB" maps to id 5, then ("ab", 7)
        /// gives teacher 5's name, while ("AB", 5) or an unknown abbreviation gives "-".
        /// </summary>
        public static string GetNameVonKuerzel(string kuerzel, int lehrerId)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            StammdatenKurz stammdatenKurz;
            String result = "-";

            if (_lehrerKuerzel.TryGetValue(kuerzel, out stammdatenKurz) && stammdatenKurz != null && stammdatenKurz.LehrerId != lehrerId)
            {
                result = stammdatenKurz.Lehrername;
            }

            return result;
        }

        public static string GetKuerzelVonId(int lehrerId)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            string result = "";
            // TryGetValue sets result to null on a miss, so callers see "?" for an unknown id.
            if (!_lehrerId.TryGetValue(lehrerId, out result))
            {
                result = "?";
            }

            return result;
        }


        public static int GetRV_Id(int lehrerId)
        {
            if (instance == null)
            {
                instance = new Bewegungsdatenkataloge();
            }

            int result;

            // A teacher without an RV_Id entry yields 0.
            if (!_lehrerRV_Id.TryGetValue(lehrerId, out result))
            {
                result = 0;
            }

            return result;
        }

        #region instance anlegen

        /// <summary>
        /// Only tested for null to trigger the first load; none of its instance members are read.
        /// </summary>
        private static Bewegungsdatenkataloge instance = null;

        #endregion

        #endregion

        #endregion
    }
}
