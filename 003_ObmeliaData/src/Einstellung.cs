/*
 * Holds one settings record as plain properties; apart from Id and the string Kennwort, every
 * value is nullable, so an unset setting stays null instead of defaulting to false or zero.
 */
using System;

namespace Obmelia.Data
{
    public class Einstellung
    {
        public int Id { get; set; }
        public string Kennwort { get; set; }
        public int? AnzahlAnmeldungen { get; set; }
        public DateTime? ErhebungszeitraumBegin { get; set; }
        public DateTime? ErhebungszeitraumEnde { get; set; }
        public DateTime? ErhebungsStichtag { get; set; }
        public bool? Debug { get; set; }
        public int? SchulNummer { get; set; }
        public double? ScaleFactor { get; set; }
        public bool? AutomatischeSicherung { get; set; }
        /// <summary>
        /// StdMontag through StdSamstag are six separate nullable flags, one per weekday from
        /// Monday to Saturday, with no Sunday counterpart.
        /// </summary>
        public bool? StdMontag { get; set; }
        public bool? StdDienstag { get; set; }
        public bool? StdMittwoch { get; set; }
        public bool? StdDonnerstag { get; set; }
        public bool? StdFreitag { get; set; }
        public bool? StdSamstag { get; set; }
        public int? BEMabTage { get; set; }
        public double? DBVersion { get; set; }
        public bool? Schulauflösung { get; set; }
        public bool? Probeerhebung { get; set; }
        public bool? StatistikNichtAktualisieren { get; set; }
    }
}
