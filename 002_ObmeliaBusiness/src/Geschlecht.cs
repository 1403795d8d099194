/*
 * Pairs an Id with a Bezeichnung for Geschlecht; the private constructor leaves the two-argument
 * one as the only way to build it from outside.
 */
namespace Obmelia.Business
{
    using System.Collections.Generic;

    public class Geschlecht
    {
        public int Id { get; set; }

        public string Bezeichnung { get; set; }

        private Geschlecht()
        {
        }

        public Geschlecht(int id, string bezeichnung)
        {
            Id = id;
            Bezeichnung = bezeichnung;
        }

        /// <summary>
        /// Builds a new three-item list on each call, with Ids 0, 1 and 2, so callers may change it
        /// without affecting other callers.
        /// </summary>
        public static List<Geschlecht> GetGenders()
        {
            return new List<Geschlecht>
                       {new Geschlecht(0, "nicht angegeben"), new Geschlecht(1, "männlich"), new Geschlecht(2, "weiblich")
                       };
        }
    }
}
