/*
 * Carries a measure's own six fields, the teacher's name, short code, birth date and two ids, and
 * the plain-text labels for measure kind and legal relationship, all in one flat object. It holds
 * one joined row, so no extra lookups are needed to display it.
 */
using System;

namespace Obmelia.Business
{

    /* dient zur Zusammenführung
     * Lehrerübersicht
     * Rechtsverhältnis
     * Maßnahmenart
     * Maßnahmenübersicht */

    public class MaßnahmenübersichtMitLehrerdaten
    {
        // Maßnahmenübersicht
        public int Id { get; set; }

        public int Schulnummer { get; set; }

        public int Lehrer { get; set; }

        public Boolean Erledigt { get; set; }

        public int MaßnahmenArt { get; set; }

        public DateTime GültigAb { get; set; }
        
        // Lehrerübersicht

        public string Lehrername { get; set; }

        public string Kuerzel { get; set; }

        public DateTime Geburtsdatum { get; set; }

        /// <summary>
        /// Gender and legal relationship stay numeric ids here; only the legal relationship's label
        /// is also carried, in BezeichnungRechtsverhältnis.
        /// </summary>
        public int Geschlecht_Id { get; set; }

        public int RV_Id { get; set; }

        // Maßnahmenart und Rechtsverhältnis

        public string BezeichnungMaßnahmenart { get; set; }

        public string BezeichnungRechtsverhältnis { get; set; }

        /// <summary>
        /// The empty constructor lets callers fill the properties one by one, for example with an
        /// object initializer.
        /// </summary>
        public MaßnahmenübersichtMitLehrerdaten()
        {

        } 

        /// <summary>
        /// Takes the six measure values first, then five teacher values, then the two labels. Many
        /// of the parameters are int, so two swapped arguments still compile; follow the signature
        /// order.
        /// </summary>
        public MaßnahmenübersichtMitLehrerdaten(int id, int schulnummer, int lehrer, bool erledigt, int maßnahmenArt, DateTime gültigAb,string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string bezeichnungMaßnahmenart, string bezeichnungRechtsverhältnis)
        {
            this.Id = id;
            this.Schulnummer = schulnummer;
            this.Lehrer = lehrer;
            this.Erledigt = erledigt;
            this.MaßnahmenArt = maßnahmenArt;
            this.GültigAb = gültigAb;

            this.Lehrername = lehrername;
            this.Kuerzel = kuerzel;
            this.Geburtsdatum = geburtsdatum;
            this.Geschlecht_Id = geschlecht_Id;
            this.RV_Id = rV_Id;

            this.BezeichnungMaßnahmenart = bezeichnungMaßnahmenart;
            this.BezeichnungRechtsverhältnis = bezeichnungRechtsverhältnis;

        }
    }
}
