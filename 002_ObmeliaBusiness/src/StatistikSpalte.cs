/*
 * Column definition for the statistics: id, label and a day range from VonTage to BisTage. The
 * class does not check that VonTage is at most BisTage.
 */
namespace Obmelia.Business
{
    public class StatistikSpalte
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public int VonTage { get; set; }
        public int BisTage { get; set; }

        private StatistikSpalte()
        {
            
        }

        public StatistikSpalte(int id, string bezeichnung, int vonTage, int bisTage)
        {
            ID = id;
            Bezeichnung = bezeichnung;
            VonTage = vonTage;
            BisTage = bisTage;
        }
    }
}
