/*
 * Data holder shaped like FerienZeitRaumAllgemein but also tied to a Schulnummer and an ID_Tabs
 * value. Unlike most types here it has a public parameterless constructor, so instances can also
 * start empty and be filled through the property setters.
 */
namespace Obmelia.Business
{
    using System;

    public class FerienZeitraum
    {
        public int Id { get; set; }

        public int Schulnummer { get; set; }

        public DateTime Beginn { get; set; }

        public DateTime Ende { get; set; }

        public int FreizeitArt { get; set; }

        public int ID_Tabs { get; set; }

        public string Beschreibung { get; set; }

        /// <summary>
        /// Public for the object initializer of the holiday screen.
        /// </summary>
        public FerienZeitraum()
        {
        }

        public FerienZeitraum(int id, int schulnummer, DateTime beginn, DateTime ende, int freizeitArt, int iD_Tabs, string beschreibung)
        {
            Id = id;
            Schulnummer = schulnummer;
            Beginn = beginn;
            Ende = ende;
            FreizeitArt = freizeitArt;
            ID_Tabs = iD_Tabs;
            Beschreibung = beschreibung;
        }
    }
}
