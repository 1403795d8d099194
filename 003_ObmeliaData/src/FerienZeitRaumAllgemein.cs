/*
 * Like FerienZeitRaum but without Schulnummer or ID_Tabs, and with non-nullable Beginn and Ende
 * dates.
 */
using System;

namespace Obmelia.Data
{
    public class FerienZeitRaumAllgemein
    {
        public int ID { get; set; }
        public DateTime Beginn { get; set; }
        public DateTime Ende { get; set; }
        public int FreizeitArt { get; set; }
        public string Beschreibung { get; set; }
    }
}
