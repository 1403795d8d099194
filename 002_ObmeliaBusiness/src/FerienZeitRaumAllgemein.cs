/*
 * Plain data holder for a period with Beginn and Ende dates, a FreizeitArt number and a
 * Beschreibung text. Its parameterless constructor is private, so code outside the class must
 * supply all five values.
 */
namespace Obmelia.Business
{
    using System;

    public class FerienZeitRaumAllgemein
    {
        public int ID { get; set; }

        public DateTime Beginn { get; set; }

        public DateTime Ende { get; set; }

        public int FreizeitArt { get; set; }

        public string Beschreibung { get; set; }

        private FerienZeitRaumAllgemein()
        {
        }

        public FerienZeitRaumAllgemein(int id, DateTime beginn, DateTime ende, int freizeitArt, string beschreibung)
        {
            ID = id;
            Beginn = beginn;
            Ende = ende;
            FreizeitArt = freizeitArt;
            Beschreibung = beschreibung;
        }
    }
}
