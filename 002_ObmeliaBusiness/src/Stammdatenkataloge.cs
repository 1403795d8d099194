/*
 * Caches lookup catalogues (Rechtsverhältnisse, Abwesenheitsarten, Maßnahmenarten, FreizeitArten,
 * Geschlecht, erledigt and Aktion values) in static collections. The first call to any getter
 * except GetGeschlecht constructs an instance. Its constructor loads the database-backed
 * catalogues through their managers and appends the fixed entries. After that, getters answer from
 * the static collections. The list getters hand out the shared list objects, so a caller that
 * changes a returned list changes it for every later caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obmelia.Data;

namespace Obmelia.Business
{
    public class Stammdatenkataloge
    {
        /// <summary>
        /// These map ID to Klartext or Bezeichnung for the single-value lookups. They hold only
        /// loaded rows, not the fixed entries the lists get.
        /// </summary>
        private static Dictionary<int, string> _rechtsverhältnisse = new Dictionary<int,string>();
        private static Dictionary<int, string> _abwesenheitsarten = new Dictionary<int, string>();
        private static Dictionary<int, string> _freizeitArten = new Dictionary<int, string>();
        private static List<RechtsVerhaeltnis> _rechtsverhältnisList = new List<RechtsVerhaeltnis>();
        private static List<Krankheitsgrund> _abwesenheitsartList = new List<Krankheitsgrund>();
        private static List<Geschlecht> _geschlechtList = new List<Geschlecht>();
        private static List<KomboWerte> _erledigtList = new List<KomboWerte>();
        private static List<Maßnahmenart> _maßnahmenartList = new List<Maßnahmenart>();
        private static List<KomboWerte> _aktionList = new List<KomboWerte>();
        private static List<FreizeitArt> _freizeitArtList = new List<FreizeitArt>();
        
        /// <summary>
        /// Set on first use and serves only as the loaded marker, since all data lives in the
        /// static fields.
        /// </summary>
        static Stammdatenkataloge instance = null;

        /// <summary>
        /// Construct only once: the constructor appends to the static collections without clearing
        /// them, and Dictionary.Add throws ArgumentException for a key already present.
        /// </summary>
        public Stammdatenkataloge()
        {
            InitialisierungKataloge();
        }

        private void InitialisierungKataloge()
        {
            foreach (RechtsVerhaeltnis r in new RechtsVerhaeltnisManager().RechtsVerhaeltnisseList)
            {
                // A duplicate ID in the source data throws here and stops loading of the remaining
                // catalogues.
                _rechtsverhältnisse.Add(r.ID, r.Klartext);
                _rechtsverhältnisList.Add(new RechtsVerhaeltnis(r.ID, r.Sort, r.Kennung, r.Klartext, r.Stat_Relevant, r.GM_Relevant,
                    r.BEM_Relevant, r.LFZ_Relevant, r.Gueltig, r.Gueltig_ab, r.Gueltig_bis));
            }
            foreach (Krankheitsgrund k in new KrankheitsgrundManager().KrankheitsgruendeList)
            {
                _abwesenheitsarten.Add(k.ID, k.Klartext);
                _abwesenheitsartList.Add(new Krankheitsgrund(k.ID,k.Sort, k.Kennung, k.Klartext, k.Stat_Relevant, k.GM_Relevant, 
                    k.BEM_Relevant, k.LFZ_Relevant, k.RV_Kennungen, k.Gueltig, k.Gueltig_ab, k.Gueltig_bis));
            }
            List<Maßnahmenart> ma = new MaßnahmenartManager().MaßnahmenartList;
            // The -1 'Alle' entry is inserted before the loaded rows, so it is the first list
            // item.
            _maßnahmenartList.Add(new Maßnahmenart(-1, "Alle"));
            foreach (Maßnahmenart m in ma)
            {
                _maßnahmenartList.Add(new Maßnahmenart(m.ID, m.Bezeichnung));
            }
            _aktionList.Add(new KomboWerte(-1, "Alle"));
            _aktionList.Add(new KomboWerte(1, "Hinzugefügt"));
            _aktionList.Add(new KomboWerte(2, "Geändert"));
            _aktionList.Add(new KomboWerte(3, "Gelöscht"));

            List<FreizeitArt> fZ = new FreizeitArtManager().FreizeitArtList;
            // The 0 'Ohne Angabe' entry goes only into the list, so GetFreizeitArt(0) returns
            // 'ungültig' unless the loaded data has an ID 0.
            _freizeitArtList.Add(new FreizeitArt(0, "Ohne Angabe"));
            foreach (FreizeitArt f in fZ)
            {
                _freizeitArten.Add(f.ID, f.Bezeichnung);
                _freizeitArtList.Add(new FreizeitArt(f.ID, f.Bezeichnung));
            }

            _geschlechtList.Add(new Geschlecht(0, "nicht angegeben"));
            _geschlechtList.Add(new Geschlecht(3, "männlich"));
            _geschlechtList.Add(new Geschlecht(4, "weiblich"));

            _erledigtList.Add(new KomboWerte(-1, "Alle"));
            _erledigtList.Add(new KomboWerte(1, "Erledigt"));
            _erledigtList.Add(new KomboWerte(2, "Nicht Erledigt"));
        }

        public static string GetRechtsverhältnis(int id)
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            string ergebnis = "";
            // TryGetValue sets ergebnis to null on a miss, so it is reset here and unknown IDs
            // yield 'ungültig'.
            if (!_rechtsverhältnisse.TryGetValue(id, out ergebnis))
            {
                ergebnis = "ungültig";
            }
            return ergebnis;
        }

        public static string GetAbwesenheitsart(int id)
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            string ergebnis = "";
            if (!_abwesenheitsarten.TryGetValue(id, out ergebnis))
            {
                ergebnis = "ungültig";
            }
            return ergebnis;
        }
        public static string GetFreizeitArt(int id)
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            string ergebnis = "";
            if (!_freizeitArten.TryGetValue(id, out ergebnis))
            {
                ergebnis = "ungültig";
            }
            return ergebnis;
        }

        /// <summary>
        /// Answers from a switch without loading the catalogues; its values match the fixed entries
        /// in _geschlechtList.
        /// </summary>
        public static string GetGeschlecht(int id)
        {
            switch (id)
            {
                case 0:
                    return "nicht angegeben";
                case 3:
                    return "männlich";
                case 4:
                    return "weiblich";
                default:
                    return "ungültig";
            }
           
        }

        public static List<RechtsVerhaeltnis> GetRechtsverhältnisList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _rechtsverhältnisList;
        }

        public static List<Krankheitsgrund> GetAbwesenheitsartList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _abwesenheitsartList;
        }

        public static List<Krankheitsgrund> GetAbwesenheitsartList(int id)
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            List<Krankheitsgrund> rgList = new List<Krankheitsgrund>();
            // Looked up only to test whether id is a known Rechtsverhältnis. An unknown id returns
            // the whole cached list, unsorted and not copied.
            string rv = Stammdatenkataloge.GetRechtsverhältnis(id);
            if (rv == "ungültig")
            {
                return _abwesenheitsartList;
            }
                
            // IDs are unique because a duplicate would have thrown during loading, so exactly one
            // row matches and Max only extracts that row's Kennung.
            string relevanz = _rechtsverhältnisList.Where(r => r.ID == id).Select(r => r.Kennung).Max();
            // Contains is a substring test: with Kennung 'B', an RV_Kennungen text 'A,B' matches,
            // and '#' matches for every Rechtsverhältnis. Results are ordered by Sort.
            List<Krankheitsgrund> orga = _abwesenheitsartList.Where(k => k.RV_Kennungen.Contains(relevanz) 
                            || k.RV_Kennungen == "#").OrderBy(k => k.Sort).ToList();
            foreach (Krankheitsgrund k in orga)
            {
                // Each match is copied, so callers get new objects here, unlike the unfiltered
                // branch.
                Krankheitsgrund gk = new Krankheitsgrund(k.ID, k.Sort, k.Kennung, k.Klartext, k.Stat_Relevant, k.GM_Relevant,
                    k.BEM_Relevant, k.LFZ_Relevant, k.RV_Kennungen, k.Gueltig, k.Gueltig_ab, k.Gueltig_bis);
                rgList.Add(gk);
            }
            return rgList;
        }

        public static List<Geschlecht> GetGeschlechtList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _geschlechtList;
        }

        public static List<KomboWerte> GetErledigtList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _erledigtList;
        }

        public static List<Maßnahmenart> GetMaßnahmenartList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _maßnahmenartList;
        }

        public static List<KomboWerte> GetAktionList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _aktionList;
        }

        public static List<FreizeitArt> GetFreizeitArtList()
        {
            if (instance == null)
            {
                instance = new Stammdatenkataloge();
            }
            return _freizeitArtList;
        }
    }
}
