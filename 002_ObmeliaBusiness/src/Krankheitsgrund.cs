/*
 * Data holder for one Krankheitsgrund row: a Sort value, a Kennung with its Klartext, several
 * relevance markers, an RV_Kennungen string, and a Gueltig flag with Gueltig_ab and Gueltig_bis
 * dates. The parameterless constructor is private, so outside code must pass all twelve values.
 */
namespace Obmelia.Business
{
    using System;

    public class Krankheitsgrund
    {
        public int ID { get; set; }

        public int Sort { get; set; }

        public string Kennung { get; set; }

        public string Klartext { get; set; }

        public bool Stat_Relevant { get; set; }

        /// <summary>
        /// Unlike the other *_Relevant properties this is an int, not a bool, so it can hold more
        /// than two states.
        /// </summary>
        public int GM_Relevant { get; set; }

        public bool BEM_Relevant { get; set; }

        public bool LFZ_Relevant { get; set; }

        public string RV_Kennungen { get; set; }

        public bool Gueltig { get; set; }

        public DateTime Gueltig_ab { get; set; }

        public DateTime Gueltig_bis { get; set; }

        private Krankheitsgrund()
        {
        }

        public Krankheitsgrund(int id, int sort, string kennung, string klartext, bool stat_Relevant, int gM_Relevant, bool bEM_Relevant, bool lFZ_Relevant, string rV_Kennungen, bool gueltig, DateTime gueltig_ab, DateTime gueltig_bis)
        {
            ID = id;
            Sort = sort;
            Kennung = kennung;
            Klartext = klartext;
            Stat_Relevant = stat_Relevant;
            GM_Relevant = gM_Relevant;
            BEM_Relevant = bEM_Relevant;
            LFZ_Relevant = lFZ_Relevant;
            RV_Kennungen = rV_Kennungen;
            Gueltig = gueltig;
            Gueltig_ab = gueltig_ab;
            Gueltig_bis = gueltig_bis;
        }
    }
}
