/*
 * Triple of id, key and school-form text. The private parameterless constructor means every
 * instance is built with all three values.
 */
namespace Obmelia.Business
{
    public class Schulformschluessel
    {
        public int ID { get; set; }
        public string SCHLUESSEL { get; set; }
        public string SCHULFORM { get; set; }

        private Schulformschluessel() { }

        public Schulformschluessel(int id, string schluessel,string schulform)
        {
            this.ID = id;
            this.SCHLUESSEL = schluessel;
            this.SCHULFORM = schulform;
        }
    }
}
