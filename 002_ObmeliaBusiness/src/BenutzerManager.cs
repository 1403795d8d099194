using System.Collections.Generic;
using Obmelia.Data;

namespace Obmelia.Business
{
    /// <summary>
    /// Zugriff auf die Benutzer; jede Abfrage geht neu an die Datenschicht.
    /// </summary>
    public class BenutzerManager
    {
        /// <summary>
        /// Liste aller Benutzer.
        /// </summary>
        public List<Benutzer> BenutzerList
        {
            get
            {
                var benutzerList = new List<Benutzer>();
                foreach (var b in new FactoryManager().GetBenutzerManager().FindAll())
                {
                    benutzerList.Add(ToBenutzer(b));
                }
                return benutzerList;
            }
        }

        /// <returns>Die ID des neuen Benutzers.</returns>
        public int AddBenutzer(string benutzerkennung, string nachname, string vorname, System.DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv)
        {
            return new FactoryManager().GetBenutzerManager().Add(benutzerkennung, nachname, vorname, letztesLogin, kennwort, anzahlAnmeldungen, mussAendernPWD, benutzerAktiv);
        }

        /// <summary>
        /// Writes every field, so the passed object must be fully populated.
        /// </summary>
        public void UpdateBenutzer(Benutzer b)
        {
            new FactoryManager().GetBenutzerManager().Update(b.Id, b.Benutzerkennung, b.Nachname, b.Vorname, b.LetztesLogin, b.Kennwort, b.AnzahlAnmeldungen, b.MussAendernPWD, b.BenutzerAktiv);
        }

        public void DeleteBenutzer(int id)
        {
            new FactoryManager().GetBenutzerManager().Delete(id);
        }

        /// <summary>
        /// Rückgabe eines Benutzers anhand seiner Benutzerkennung.
        /// </summary>
        /// <returns>Benutzer oder null, falls die Kennung unbekannt ist.</returns>
        public Benutzer GetBenutzerKennung(string benutzerkennung)
        {
            var b = new FactoryManager().GetBenutzerManager().FindKennung(benutzerkennung);
            return b == null ? null : ToBenutzer(b);
        }

        /// <summary>
        /// A user who never logged in has no LetztesLogin; empty flags count as false.
        /// </summary>
        private static Benutzer ToBenutzer(Data.Benutzer b)
        {
            return new Benutzer(b.Id, b.Benutzerkennung, b.Nachname, b.Vorname, b.LetztesLogin.GetValueOrDefault(), b.Kennwort, b.AnzahlAnmeldungen, b.MussAendernPWD.GetValueOrDefault(), b.BenutzerAktiv.GetValueOrDefault());
        }
    }
}
