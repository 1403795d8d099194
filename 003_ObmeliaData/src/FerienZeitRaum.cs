/*
 * Date range record whose Beginn, Ende and Schulnummer may be null, while FreizeitArt is a
 * required plain int.
 */
using System;

namespace Obmelia.Data
{
    public class FerienZeitRaum
    {
        public int Id { get; set; }
        public int? Schulnummer { get; set; }
        public DateTime? Beginn { get; set; }
        public DateTime? Ende { get; set; }
        public int FreizeitArt { get; set; }
        public int? ID_Tabs { get; set; }
        public string Beschreibung { get; set; }
    }
}
