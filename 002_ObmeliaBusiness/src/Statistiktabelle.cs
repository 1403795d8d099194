/*
 * One row of the statistics table for a school group. It holds the total teacher count and net
 * teaching days, then, for four day bands, the summed days, the teacher count and a quote stored
 * as text.
 */
using System;

namespace Obmelia.Business
{
    public class Statistiktabelle
    {
        public int Schulnummer { get; set; }
        public int Gruppe { get; set; }
        public string Gruppenbezeichnung { get; set; }
        public int AnzahlGesamt { get; set; }
        public int NettoUnterrichtsTage { get; set; }
        /// <summary>
        /// StatistiktabelleManager fills the Min1, Bis3, Bis30 and Über30 groups from Statistik
        /// rows with Spalte 1, 2, 3 and 4. AnzahlGesamt and NettoUnterrichtsTage come from Spalte
        /// 0.
        /// </summary>
        public int TageMin1 { get; set; }
        public int LehrerMin1 { get; set; }
        /// <summary>
        /// Quotes are strings. StatistiktabelleManager passes an empty string for all four, so they
        /// stay empty unless a caller sets them afterwards.
        /// </summary>
        public String QuoteMin1 { get; set; }
        public int TageBis3 { get; set; }
        public int LehrerBis3 { get; set; }
        public String QuoteBis3 { get; set; }
        public int TageBis30 { get; set; }
        public int LehrerBis30 { get; set; }
        public String QuoteBis30 { get; set; }
        public int TageÜber30 { get; set; }
        public int LehrerÜber30 { get; set; }
        public String QuoteÜber30 { get; set; }

        public Statistiktabelle()
        {

        }

        /// <summary>
        /// Takes seventeen positional values in property order. Most are int, so an argument
        /// shifted by one position still compiles.
        /// </summary>
        public Statistiktabelle(int schulnummer, int gruppe, string gruppenbezeichnung, int anzahlGesamt, int nettoUnterrichtsTage, int tageMin1, int lehrerMin1, string quoteMin1, int tageBis3, int lehrerBis3, string quoteBis3, int tageBis30, int lehrerBis30, string quoteBis30, int tageÜber30, int lehrerÜber30, string quoteÜber30)
        {
            Schulnummer = schulnummer;
            Gruppe = gruppe;
            Gruppenbezeichnung = gruppenbezeichnung;
            AnzahlGesamt = anzahlGesamt;
            NettoUnterrichtsTage = nettoUnterrichtsTage;
            TageMin1 = tageMin1;
            LehrerMin1 = lehrerMin1;
            QuoteMin1 = quoteMin1;
            TageBis3 = tageBis3;
            LehrerBis3 = lehrerBis3;
            QuoteBis3 = quoteBis3;
            TageBis30 = tageBis30;
            LehrerBis30 = lehrerBis30;
            QuoteBis30 = quoteBis30;
            TageÜber30 = tageÜber30;
            LehrerÜber30 = lehrerÜber30;
            QuoteÜber30 = quoteÜber30;
        }
    }
}
