/*
 * Data holder for one Historie entry: an Id, a User number, a Datum, old and new values as strings
 * in AlterWert and NeuerWert, and an Aktion code. Outside code can build it only through the
 * six-argument constructor.
 */
namespace Obmelia.Business
{
    using System;

    public class Historie
    {
        public int Id { get; set; }

        public int User { get; set; }

        public DateTime Datum { get; set; }

        public string AlterWert { get; set; }

        public string NeuerWert { get; set; }

        public int Aktion { get; set; }

        private Historie()
        {
        }

        public Historie(int id, int user, DateTime datum, string alterWert, string neuerWert, int aktion)
        {
            Id = id;
            User = user;
            Datum = datum;
            AlterWert = alterWert;
            NeuerWert = neuerWert;
            Aktion = aktion;
        }
    }
}
