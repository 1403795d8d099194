/*
 * Holds one user account's fields: login name, names, last login time, stored password text, login
 * count, and flags for a required password change and active status. The public constructor sets
 * all nine properties in parameter order.
 */
using System;

namespace Obmelia.Business
{
    public class Benutzer
    {
        public int Id { get; set; }
        public string Benutzerkennung { get; set; }
        public string Nachname { get; set; }
        public string Vorname { get; set; }
        public DateTime LetztesLogin { get; set; }
        public string Kennwort { get; set; }
        public int AnzahlAnmeldungen { get; set; }
        public bool MussAendernPWD { get; set; }
        public bool BenutzerAktiv { get; set; }

        /// <summary>
        /// Private parameterless constructor, so code outside the class must supply every value.
        /// </summary>
        private Benutzer()
        {

        }

        public Benutzer(int id, string benutzerkennung, string nachname, string vorname, DateTime letztesLogin, string kennwort, 
            int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv)
        {
            Id = id;
            Benutzerkennung = benutzerkennung;
            Nachname = nachname;
            Vorname = vorname;
            LetztesLogin = letztesLogin;
            Kennwort = kennwort;
            AnzahlAnmeldungen = anzahlAnmeldungen;
            MussAendernPWD = mussAendernPWD;
            BenutzerAktiv = benutzerAktiv;
        }
    }
}
