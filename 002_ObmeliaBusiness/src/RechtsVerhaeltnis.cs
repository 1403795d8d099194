/*
 * Catalogue entry for a legal relationship: id, sort value, code, plain text, four relevance
 * flags, a validity flag and a validity date range. It is built only through the full constructor.
 */
using System;

namespace Obmelia.Business
{
    public class RechtsVerhaeltnis
    {
        public int ID { get; set; }
        public int Sort { get; set; }
        public string Kennung { get; set; }
        public string Klartext { get; set; }
        public Boolean Stat_Relevant { get; set; }
        public Boolean GM_Relevant { get; set; }
        public Boolean BEM_Relevant { get; set; }
        public Boolean LFZ_Relevant { get; set; }
        public Boolean Gueltig { get; set; }
        /// <summary>
        /// Gueltig and the two dates are stored independently. Nothing here checks that Gueltig_ab
        /// lies before Gueltig_bis or that Gueltig agrees with the dates.
        /// </summary>
        public DateTime Gueltig_ab { get; set; }
        public DateTime Gueltig_bis { get; set; }

        private RechtsVerhaeltnis() { }

        /// <summary>
        /// Arguments map one to one, in order. The five Boolean parameters sit side by side, so
        /// swapping two of them compiles without any warning.
        /// </summary>
        public RechtsVerhaeltnis(int id,int sort,string kennung,string klartext,Boolean stat_Relevant,Boolean gM_Relevant,Boolean bEM_Relevant,Boolean lFZ_Relevant,Boolean gueltig, DateTime gueltig_ab,DateTime gueltig_bis)
        {
            this.ID = id;
            this.Sort = sort;
            this.Kennung = kennung;
            this.Klartext = klartext;
            this.Stat_Relevant = stat_Relevant;
            this.GM_Relevant = gM_Relevant;
            this.BEM_Relevant = bEM_Relevant;
            this.LFZ_Relevant = lFZ_Relevant;
            this.Gueltig = gueltig;
            this.Gueltig_ab = gueltig_ab;
            this.Gueltig_bis = gueltig_bis;
        }
    }
}
