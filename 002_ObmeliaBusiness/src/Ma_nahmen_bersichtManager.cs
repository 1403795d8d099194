using System;
using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Zugriff auf die Maßnahmen (Gesundmeldung, BEM, LFZ/EFZ) und ihre Übersicht mit Lehrerdaten.
    /// </summary>
    public class MaßnahmenübersichtManager
    {
        private static MaßnahmenübersichtManager _instance;

        /// <summary>
        /// Liste aller Maßnahmen.
        /// </summary>
        public IEnumerable<Maßnahmenübersicht> MaßnahmenübersichtList
        {
            get
            {
                var maßnahmenübersichtList = new List<Maßnahmenübersicht>();
                foreach (var m in new FactoryManager().GetMaßnahmenübersichtManager().FindAll())
                {
                    maßnahmenübersichtList.Add(ToMaßnahmenübersicht(m));
                }
                return maßnahmenübersichtList;
            }
        }

        /// <summary>
        /// Liste aller Maßnahmen mit Lehrername, Kürzel und den Bezeichnungen von Maßnahmenart und
        /// Rechtsverhältnis für die Maßnahmenübersicht.
        /// </summary>
        public List<MaßnahmenübersichtMitLehrerdaten> MaßnahmenübersichtMitLehrerdatenList
        {
            get
            {
                var maßnahmenList = new List<MaßnahmenübersichtMitLehrerdaten>();
                foreach (var m in new FactoryManager().GetMaßnahmenübersichtMitLehrerdatenManager().FindAll())
                {
                    maßnahmenList.Add(new MaßnahmenübersichtMitLehrerdaten(m.Id, m.Schulnummer, m.Lehrer, m.Erledigt, m.MaßnahmenArt, m.GültigAb,
                        m.Lehrername, m.Kuerzel, m.Geburtsdatum, m.Geschlecht_Id, m.RV_Id, m.BezeichnungMaßnahmenart, m.BezeichnungRechtsverhältnis));
                }
                return maßnahmenList;
            }
        }

        /// <summary>
        /// Lazy singleton; not synchronised, so two threads could each create an instance.
        /// </summary>
        public static MaßnahmenübersichtManager Instance()
        {
            return _instance ?? (_instance = new MaßnahmenübersichtManager());
        }

        /// <returns>Die ID der neuen Maßnahme.</returns>
        public int AddMaßnahmenübersicht(int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb)
        {
            return new FactoryManager().GetMaßnahmenübersichtManager().Add(schulnummer, lehrer, erledigt, maßnahmenArt, gültigAb);
        }

        /// <summary>
        /// Rückgabe einer Maßnahme.
        /// </summary>
        /// <returns>Maßnahme oder null, falls kein Ergebnis.</returns>
        public Maßnahmenübersicht GetMaßnahmenübersicht(int id)
        {
            var m = new FactoryManager().GetMaßnahmenübersichtManager().Find(id);
            return m == null ? null : ToMaßnahmenübersicht(m);
        }

        public void UpdateMaßnahmenübersicht(Maßnahmenübersicht m)
        {
            new FactoryManager().GetMaßnahmenübersichtManager().Update(m.Id, m.Schulnummer, m.Lehrer, m.Erledigt, m.MaßnahmenArt, m.GültigAb);
        }

        /// <summary>
        /// Löscht die Maßnahme mit ihren Details, damit die zugeordneten Krankmeldungen wieder frei
        /// werden.
        /// </summary>
        public void DeleteMaßnahmenübersicht(int id)
        {
            FactoryManager fac = new FactoryManager();
            fac.GetMaßnahmendetailsManager().DeleteMaßnahme(id);
            fac.GetMaßnahmenübersichtManager().Delete(id);
        }

        private static Maßnahmenübersicht ToMaßnahmenübersicht(Data.Maßnahmenübersicht m)
        {
            return new Maßnahmenübersicht(m.Id, m.Schulnummer, m.Lehrer, m.Erledigt, m.MaßnahmenArt, m.GültigAb);
        }
    }
}
