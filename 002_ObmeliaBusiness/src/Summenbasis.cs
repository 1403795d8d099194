/*
 * Per-teacher base row for sums: teacher and school ids, gender and legal-relationship ids, birth
 * date, LfdNr and KTage. It can be created only through the full constructor, which
 * SummenbasisManager uses for each data row.
 */
using System;

namespace Obmelia.Business
{
    public class Summenbasis
    {
        public int LehrerId { get; set; }
        public int Schulnummer { get; set; }
        public int Geschlecht_Id { get; set; }
        public int RV_Id { get; set; }
        public DateTime Geburtsdatum { get; set; }
        public int LfdNr { get; set; }
        public int KTage { get; set; }

        private Summenbasis()
        {
        }

        public Summenbasis(int lehrerId, int schulnummer, int geschlecht_Id, int rV_Id, DateTime geburtsdatum, int lfdNr, int kTage)
        {
            this.LehrerId = lehrerId;
            this.Schulnummer = schulnummer;
            this.Geschlecht_Id = geschlecht_Id;
            this.RV_Id = rV_Id;
            this.Geburtsdatum = geburtsdatum;
            this.LfdNr = lfdNr;
            this.KTage = kTage;
        }
    }
}
