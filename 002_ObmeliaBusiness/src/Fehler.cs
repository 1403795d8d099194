/*
 * Holds one Fehler entry tied to a Lehrer (LehrerId, Lehrername, Kuerzel) and to a Bezug (BezugId,
 * BezugText). The parameterless constructor is private, so outside code must use the
 * seven-argument one, whose bezug argument fills BezugText.
 */
namespace Obmelia.Business
{
    public class Fehler
    {
        public int LehrerId { get; set; }
        public string Lehrername { get; set; }
        public string Kuerzel { get; set; }
        public int BezugId { get; set; }
        public string Fehlertext { get; set; }
        public string BezugText { get; set; }
        public int Id { get; set; }

        private Fehler()
        {
        }

        public Fehler(int lehrerId, string lehrername, string kuerzel, int bezugId, string fehlertext, string bezug, int id)
        {
            LehrerId = lehrerId;
            Lehrername = lehrername;
            Kuerzel = kuerzel;
            BezugId = bezugId;
            Fehlertext = fehlertext;
            BezugText = bezug;
            Id = id;
        }
    }
}
