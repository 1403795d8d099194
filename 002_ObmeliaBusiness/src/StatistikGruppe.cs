/*
 * Id and label for a statistics group. It is built only through the two-argument constructor,
 * which checks neither value.
 */
namespace Obmelia.Business
{
    public class StatistikGruppe
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }

        private StatistikGruppe()
        {
            
        }

        public StatistikGruppe(int id, string bezeichnung)
        {
            ID = id;
            Bezeichnung = bezeichnung;
        }
    }
}
