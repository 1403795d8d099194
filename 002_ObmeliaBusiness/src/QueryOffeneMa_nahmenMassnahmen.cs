/*
 * Pairs a count with a type text for open measures. QueryManager builds these from data rows
 * through the public two-argument constructor.
 */
namespace Obmelia.Business
{
    public class QueryOffeneMaßnahmen
    {
        public int Anzahl { get; set; }
        public string Typ { get; set; }

        private QueryOffeneMaßnahmen()
        {
        }

        public QueryOffeneMaßnahmen(int anzahl, string typ)
        {
            this.Anzahl = anzahl;
            this.Typ = typ;
        }
    }
}
