/*
 * Id and Bezeichnung pair whose only constructor requires both values.
 */
namespace Obmelia.Business
{
    public class KomboWerte
    {
        public int Id { get; set; }

        public string Bezeichnung { get; set; }

        public KomboWerte(int id, string bezeichnung)
        {
            Id = id;
            Bezeichnung = bezeichnung;
        }
    }
}
