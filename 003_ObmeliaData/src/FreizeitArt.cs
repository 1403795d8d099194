/*
 * Lookup entry pairing an int ID with its Bezeichnung text.
 */
namespace Obmelia.Data
{
    public class FreizeitArt
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
    }
}
