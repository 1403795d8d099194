/*
 * Carries one settings record: a password and login count, the survey period with its reference
 * date, school number, scale factor, backup and debug switches, weekday flags, the BEMabTage
 * value, the database version and several mode flags. The public constructor takes all 21 values
 * and copies each into its property.
 */
using System;

namespace Obmelia.Business
{
    public class Einstellung
    {
        public int Id { get; set; }
        public string Kennwort { get; set; }
        public int AnzahlAnmeldungen { get; set; }
        public DateTime ErhebungszeitraumBegin { get; set; }
        public DateTime ErhebungszeitraumEnde { get; set; }
        public DateTime ErhebungsStichtag { get; set; }
        public bool Debug { get; set; }
        public int SchulNummer { get; set; }
        public double ScaleFactor { get; set; }
        public bool AutomatischeSicherung { get; set; }
        /// <summary>
        /// There is one flag for each weekday from Monday to Saturday and no Sunday flag.
        /// </summary>
        public bool StdMontag { get; set; }
        public bool StdDienstag { get; set; }
        public bool StdMittwoch { get; set; }
        public bool StdDonnerstag { get; set; }
        public bool StdFreitag { get; set; }
        public bool StdSamstag { get; set; }
        public int BEMabTage { get; set; }
        /// <summary>
        /// Stored as a double, so versions compare numerically rather than as text.
        /// </summary>
        public double DBVersion { get; set; }
        public bool Schulauflösung { get; set; }
        public bool Probeerhebung { get; set; }
        public bool StatistikNichtAktualisieren { get; set; }

        private Einstellung()
        {

        }

        /// <summary>
        /// Many adjacent parameters share a type, such as six weekday bools and three DateTimes.
        /// Swapping two arguments at a call site therefore compiles without error and sets the
        /// wrong setting.
        /// </summary>
        public Einstellung(int id, string kennwort, int anzahlAnmeldungen, DateTime erhebungszeitraumBegin,
            DateTime erhebungszeitraumEnde, DateTime erhebungsStichtag, bool debug, int schulNummer, double scaleFactor,
            bool automatischeSicherung, bool stdMontag, bool stdDienstag, bool stdMittwoch,
            bool stdDonnerstag, bool stdFreitag, bool stdSamstag, int bEMabTage, double dBVersion,
            bool schulauflösung, bool probeerhebung, bool statistikNichtAktualisieren)
        {
            Id = id;
            Kennwort = kennwort;
            AnzahlAnmeldungen = anzahlAnmeldungen;
            ErhebungszeitraumBegin = erhebungszeitraumBegin;
            ErhebungszeitraumEnde = erhebungszeitraumEnde;
            ErhebungsStichtag = erhebungsStichtag;
            Debug = debug;
            SchulNummer = schulNummer;
            ScaleFactor = scaleFactor;
            AutomatischeSicherung = automatischeSicherung;
            StdMontag = stdMontag;
            StdDienstag = stdDienstag;
            StdMittwoch = stdMittwoch;
            StdDonnerstag = stdDonnerstag;
            StdFreitag = stdFreitag;
            StdSamstag = stdSamstag;
            BEMabTage = bEMabTage;
            DBVersion = dBVersion;
            Schulauflösung = schulauflösung;
            Probeerhebung = probeerhebung;
            StatistikNichtAktualisieren = statistikNichtAktualisieren;
        }
    }
}
