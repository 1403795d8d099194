/*
 * Pairs an ID with a Bezeichnung; both constructors are public, so empty instances are allowed.
 */
namespace Obmelia.Business
{
    public class FreizeitArt
    {
        public int ID { get; set; }

        public string Bezeichnung { get; set; }

        public FreizeitArt()
        {
        }

        public FreizeitArt(int id, string bezeichnung)
        {
            ID = id;
            Bezeichnung = bezeichnung;
        }
    }
}
