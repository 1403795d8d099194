/*
 * School record with its number, three name lines, street, postal code, place and several coded
 * fields kept under their raw names. It can be created only through the public constructor, which
 * SchuleManager uses for every data row.
 */
namespace Obmelia.Business
{
    public class Schule
    {
        public int Schulnummer { get; set; }
        public string SchulName1 { get; set; }
        public string SchulName2 { get; set; }
        public string SchulName3 { get; set; }
        public string PLZ { get; set; }
        public string Ort { get; set; }
        public string SCF008 { get; set; }
        public string SCF021 { get; set; }
        public string SCK005 { get; set; }
        public int SCK062 { get; set; }
        public int SCK063 { get; set; }
        public string SCK007F { get; set; }
        public string Straße { get; set; }

        private Schule()
        {
        }

        /// <summary>
        /// The parameter order differs from the property order: straße comes before pLZ and ort,
        /// and sCK007F comes before sCK062 and sCK063. Callers must follow this signature, not the
        /// property list.
        /// </summary>
        public Schule(int schulnummer, string schulName1, string schulName2, string schulName3, string straße, string pLZ, string ort, string scf008, string scf021, string sck005,string sCK007F,int sCK062, int sCK063)
        {
            this.Schulnummer = schulnummer;
            this.SchulName1 = schulName1;
            this.SchulName2 = schulName2;
            this.SchulName3 = schulName3;
            this.PLZ = pLZ;
            this.Ort = ort;
            this.Straße = straße;
            this.SCF008 = scf008;
            this.SCF021 = scf021;
            this.SCK005 = sck005;
            this.SCK007F = sCK007F;
            this.SCK062 = sCK062;
            this.SCK063 = sCK063;
        }
    }
}
