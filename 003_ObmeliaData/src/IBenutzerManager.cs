/*
 * Declares create, update, delete and lookup, by id or by login name, for Benutzer records. Update
 * takes every field of Add, after an id, so each call has to supply all the values.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IBenutzerManager
    {
        int Add(string benutzerkennung, string nachname, string vorname,
            DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv);
        void Delete(int id);
        void Update(int id, string benutzerkennung, string nachname, string vorname, DateTime letztesLogin, string kennwort, int anzahlAnmeldungen, bool mussAendernPWD, bool benutzerAktiv);
        Benutzer Find(int id);
        Benutzer FindKennung(string benutzerkennung);
        List<Benutzer> FindAll();
    }
}
