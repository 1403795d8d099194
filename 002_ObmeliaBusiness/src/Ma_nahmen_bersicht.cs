/*
 * Holds one measure record: school number, teacher id, done flag, measure kind id and the date it
 * applies from. It can be filled through the properties or in one step through the full
 * constructor.
 */
using System;

namespace Obmelia.Business
{
    public class Maßnahmenübersicht
    {
        public int Id { get; set; }

        public int Schulnummer { get; set; }

        public int Lehrer { get; set; }

        public Boolean Erledigt { get; set; }

        public int MaßnahmenArt { get; set; }

        public DateTime GültigAb { get; set; }

        public Maßnahmenübersicht()
        {

        }

        /// <summary>
        /// Copies each argument into its property without any check, so a zero id or a default
        /// DateTime is stored unchanged.
        /// </summary>
        public Maßnahmenübersicht(int id, int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb)
        {
            this.Id = id;
            this.Schulnummer = schulnummer;
            this.Lehrer = lehrer;
            this.Erledigt = erledigt;
            this.MaßnahmenArt = maßnahmenArt;
            this.GültigAb = gültigAb;
        }
    }
}
