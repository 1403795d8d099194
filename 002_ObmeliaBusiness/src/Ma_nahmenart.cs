/*
 * Id and label pair for a measure kind. The private parameterless constructor forces callers to
 * pass both values.
 */
namespace Obmelia.Business
{
    public class Maßnahmenart
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        private Maßnahmenart() { }

        public Maßnahmenart(int id,string bezeichnung)
        {
            this.ID = id;
            this.Bezeichnung = bezeichnung;
        }
    }
}
