/*
 * One statistics cell: school number, group, column, teacher count, day sum, net days and quote.
 * StatistiktabelleManager uses Spalte 0 to 4 to decide which table fields the values fill.
 */
using System;

namespace Obmelia.Business
{
   public class Statistik
    {
        public int Schulnummer { get; set; }
        public int Gruppe { get; set; }
        public int Spalte { get; set; }
        public int AnzahlLehrer { get; set; }
        /// <summary>
        /// TagesSumme is a double. The table builder turns it into an int with Convert.ToInt32,
        /// which rounds.
        /// </summary>
        public double TagesSumme { get; set; }
        public int NettoTage { get; set; }
        public Double Quote { get; set; }

        public Statistik()
        {

        }

        public Statistik(int schulnummer, int gruppe,int spalte, int anzahlLehrer, double tagesSumme, int nettoTage,Double quote)
        {
            Schulnummer = schulnummer;
            Gruppe = gruppe;
            Spalte = spalte;
            AnzahlLehrer = anzahlLehrer;
            TagesSumme = tagesSumme;
            NettoTage = nettoTage;
            Quote = quote;
        }
    }
}
