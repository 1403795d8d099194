/*
 * History entry recording who changed a value and when, the old and new value, an action code with
 * its text, and a person's surname and first name. The constructor can replace the passed action
 * text.
 */
using System;

namespace Obmelia.Business
{
    public class QueryHistorie
    {
        public int Id { get; set; }

        public string User { get; set; }

        public DateTime Datum { get; set; }

        public string AlterWert { get; set; }

        public string NeuerWert { get; set; }

        public int Aktion { get; set; }

        public string AktionText { get; set; }

        public string Nachname { get; set; }

        public string Vorname { get; set; }

        /// <summary>
        /// Private, so outside code can create an entry only through the full constructor.
        /// </summary>
        private QueryHistorie()
        {
        }

        public QueryHistorie(int id, string user, DateTime datum, string alterWert, string neuerWert, int aktion,string aktionText, string nachname, string vorname)
        {
            this.Id = id;
            this.User = user;
            this.Datum = datum;
            this.AlterWert = alterWert;
            this.NeuerWert = neuerWert;
            this.Aktion = aktion;
            this.AktionText = aktionText;
            this.Nachname = nachname;
            this.Vorname = vorname;
            // Codes 1, 2 and 3 overwrite the passed aktionText with fixed labels. Any other code
            // keeps the caller's text, so aktion 5 with text "X" stays "X".
            if (aktion == 1)
                this.AktionText = "Hinzugefügt";

            if (aktion == 2)
                this.AktionText = "Geändert";

            if (aktion == 3)
                this.AktionText = "Gelöscht";

        }
    }
}
