/*
 * Carries one flat record per teacher and school number, with birth date and integer fields, as
 * plain properties without validation.
 */
using System;
using System.Collections.Generic;
using SystemDbDict = System.Collections.Generic.Dictionary<string, object>;

namespace Obmelia.Data
{
    public class Summenbasis
    {
        public int LehrerId { get; set; }
        public int Schulnummer { get; set; }
        public int Geschlecht_Id { get; set; }
        public int RV_Id { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value stays DateTime.MinValue.
        /// </summary>
        public DateTime Geburtsdatum { get; set; }
        public int LfdNr { get; set; }
        public int KTage { get; set; }
    }
}
