/*
 * Gathers the school address and the supervising body's address for one teacher from school
 * records looked up by number, filling the public string properties in the constructor. The
 * constructor loads the teacher's school and derives a lookup number for the supervising body from
 * the teacher's RV_Id or from that school's fields. It then loads the school record with that
 * number and copies its name and address into the SchulAufsicht properties.
 */
using System;
using Obmelia.Business;

namespace Obmelia.Export {
    internal class AnschriftPDF {
        #region Public Properties

        public string SchulAufsichtBezeichnung1 { get; set; }

        public string SchulAufsichtBezeichnung2 { get; set; }

        public string SchulAufsichtBezeichnung3 { get; set; }

        public string SchulAufsichtOrt { get; set; }

        public string SchulAufsichtPLZ { get; set; }

        public string SchulAufsichtStrasse { get; set; }

        public string SchuleBezeichnung1 { get; set; }

        public string SchuleBezeichnung2 { get; set; }

        public string SchuleBezeichnung3 { get; set; }

        public string SchuleKurzBezeichnung { get; set; }

        public string SchuleOrt { get; set; }

        public string SchulePLZ { get; set; }

        public string SchuleHausNummer { get; set; }

        public string SchuleStrasse { get; set; }

        public string SchulName { get; set; }

        public string Schulform { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// lehrer must not be null. zfsl is used as the lookup number only when RV_Id is 1.
        /// </summary>
        public AnschriftPDF(Lehrerstammdatum lehrer, int zfsl) {
            if (lehrer == null) {
                throw new ArgumentNullException("lehrer");
            }
            SchuleManager sm = new SchuleManager();
            Schule schule = sm.GetSchuleBySCK007(lehrer.Schulnummer);

            int sck007 = 0;

            // Picks the supervising body's lookup number: zfsl when RV_Id is 1, else 600000 plus
            // SCK063 when SCK007F is "02", else 600000 plus SCK062 times 100. For example, SCK062
            // = 12 in the last case gives 601200.
            if(lehrer.RV_Id == 1) {
                sck007 = zfsl;
            } else if (schule.SCK007F == "02") {
                sck007 = 600000 + schule.SCK063;
            } else {
                sck007 = 600000 + (schule.SCK062 * 100);
            }

            SchulName = schule.SCF008;

            SchulformschluesselManager m = SchulformschluesselManager.Instance();
            Schulform = m.GetSchulformschluesselBySchluessel(schule.SCK005).SCHULFORM;

            Schule s = sm.GetSchuleBySCK007(schule.Schulnummer);
            SchuleBezeichnung1 = schule.SchulName1;
            SchuleBezeichnung2 = schule.SchulName2;
            SchuleBezeichnung3 = schule.SchulName3;
            SchuleKurzBezeichnung = schule.SCF008;
            SchuleOrt = schule.Ort;
            SchulePLZ = schule.PLZ;
            // SchuleHausNummer receives the school number in text form.
            SchuleHausNummer = schule.Schulnummer.ToString();
            SchuleStrasse = schule.Straße;

            // With a positive number, the supervising body's name and address come from its own
            // school record. Otherwise, and only when RV_Id is 1 (zfsl zero or negative), fixed
            // text fills them. In any other case those properties stay null.
            if (sck007 > 0) {
                Schule sa = sm.GetSchuleBySCK007(sck007);
                SchulAufsichtBezeichnung1 = sa.SchulName1;
                SchulAufsichtBezeichnung2 = sa.SchulName2;
                SchulAufsichtBezeichnung3 = sa.SchulName3;
                SchulAufsichtOrt = sa.Ort;
                SchulAufsichtPLZ = sa.PLZ;
                SchulAufsichtStrasse = sa.Straße;
            } else if(lehrer.RV_Id == 1) {
                SchulAufsichtBezeichnung1 = "An das";
                SchulAufsichtBezeichnung2 = "ZfsL";
                SchulAufsichtBezeichnung3 = "";
                SchulAufsichtOrt = "";
                SchulAufsichtPLZ = "";
                SchulAufsichtStrasse = "";
            }
        }
        #endregion
    }
}
