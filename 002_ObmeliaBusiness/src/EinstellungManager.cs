/*
 * Wraps the data layer's Einstellung manager. Reads turn every stored row into an Einstellung
 * object, and writes pass an object's fields back as one flat argument list. A single shared
 * instance comes from Instance(), but no data is cached here, so each read queries the data layer
 * again. UpdateStatistikNichtAktualisieren shows the expected order of calls: load the record with
 * Id 1, change one field, then write the whole record back.
 */
using System.Collections.Generic;
using System.Linq;

namespace Obmelia.Business
{
    public class EinstellungManager
    {
        /// <summary>
        /// Created on the first Instance() call and reused by every later call.
        /// </summary>
        private static EinstellungManager _instance;

        /// <summary>
        /// Rebuilt on every get, so two reads give two separate lists. Changes to their items are
        /// not stored until an item is passed to UpdateEinstellung.
        /// </summary>
        public List<Einstellung> EinstellungList
        {
            get { return GetEinstellungList(); }
        }

        public static EinstellungManager Instance()
        {
            return _instance ?? (_instance = new EinstellungManager());
        }

        public Einstellung GetEinstellung()
        {
            // First throws InvalidOperationException when no loaded row has Id 1.
            return GetEinstellungList().First(i => i.Id == 1);
        }

        public void UpdateStatistikNichtAktualisieren(bool statistikNichtAktualisieren)
        {
            var einstellung = GetEinstellung();
            einstellung.StatistikNichtAktualisieren = statistikNichtAktualisieren;
            UpdateEinstellung(einstellung);
        }

        public int AddEinstellung(string kennwort, int anzahlAnmeldungen, System.DateTime erhebungszeitraumBegin, System.DateTime erhebungszeitraumEnde, System.DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor, bool automatischeSicherung, bool stdMontag, bool stdDienstag, bool stdMittwoch, bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion, bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren)
        {
            return new Data.FactoryManager().GetEinstellungManager().Add(kennwort, anzahlAnmeldungen, erhebungszeitraumBegin, erhebungszeitraumEnde, erhebungsStichtag, debug, schulNummer, scaleFactor, automatischeSicherung, stdMontag, stdDienstag, stdMittwoch, stdDonnerstag, stdFreitag, stdSamstag, bEMabTage, dBVersion, schulauflösung, probeerhebung, statistikNichtAktualisieren);
        }

        public void UpdateEinstellung(Einstellung e)
        {
            new Data.FactoryManager().GetEinstellungManager().Update(e.Id, e.Kennwort, e.AnzahlAnmeldungen, e.ErhebungszeitraumBegin, e.ErhebungszeitraumEnde, e.ErhebungsStichtag, e.Debug, e.SchulNummer, e.ScaleFactor, e.AutomatischeSicherung, e.StdMontag, e.StdDienstag, e.StdMittwoch, e.StdDonnerstag, e.StdFreitag, e.StdSamstag, e.BEMabTage, e.DBVersion, e.Schulauflösung, e.Probeerhebung, e.StatistikNichtAktualisieren);
        }

        private List<Einstellung> GetEinstellungList()
        {
            var einstellungen = new List<Einstellung>();
            var einstellungList = new Data.FactoryManager().GetEinstellungManager().FindAll();
            foreach (var e in einstellungList)
            {
                // Each Value call throws InvalidOperationException if that column is null, so one
                // incomplete row stops the whole load. Only StatistikNichtAktualisieren falls back
                // to a default, which is false.
                var einstellung = new Einstellung(e.Id, e.Kennwort, e.AnzahlAnmeldungen.Value, e.ErhebungszeitraumBegin.Value, e.ErhebungszeitraumEnde.Value, e.ErhebungsStichtag.Value, e.Debug.Value, e.SchulNummer.Value, (double)e.ScaleFactor.Value, e.AutomatischeSicherung.Value, e.StdMontag.Value, e.StdDienstag.Value, e.StdMittwoch.Value, e.StdDonnerstag.Value, e.StdFreitag.Value, e.StdSamstag.Value, e.BEMabTage.Value, (double)e.DBVersion.Value, e.Schulauflösung.Value, e.Probeerhebung.Value, e.StatistikNichtAktualisieren.GetValueOrDefault());
                einstellungen.Add(einstellung);
            }
            return einstellungen;
        }
    }
}
