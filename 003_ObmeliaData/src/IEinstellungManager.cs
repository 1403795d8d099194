/*
 * Declares how the Einstellung settings are created, updated and listed; there is no Find or
 * Delete.
 */
using System;
using System.Collections.Generic;

namespace Obmelia.Data
{
    public interface IEinstellungManager
    {
        /// <summary>
        /// All twenty settings are positional. Many of them are adjacent bools, such as the six std
        /// weekday flags, so passing two of them in swapped order still compiles but stores the
        /// wrong values.
        /// </summary>
        int Add(string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin, DateTime erhebungszeitraumEnde,
            DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor, bool automatischeSicherung,
            bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren);
        /// <summary>
        /// Update takes the same values in the same order as Add, with the id first.
        /// </summary>
        void Update(int id, string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin,
            DateTime erhebungszeitraumEnde, DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor,
            bool automatischeSicherung, bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren);
        List<Einstellung> FindAll();
    }
}
