/*
 * Holds the same fifteen fields as Lehrerstammdatum plus two PLStatus values and ten counters, as
 * a data object with no operations and no data access. The two PLStatus values are fixed at
 * construction. The counters have public setters, so callers can fill or adjust them after
 * construction.
 */
using System;
using Obmelia.Data;
using Obmelia.Business.Common;


namespace Obmelia.Business
{
    /// <summary>
    /// None of its members talks to a manager, so every value comes from the constructor or from
    /// later assignments to the counter properties.
    /// </summary>
    public class LehrerstammdatumMitStatus
    {
        public int Id { get; private set; }
        public int Schulnummer { get; private set; }
        public string Lehrername { get; private set; }
        public string Kuerzel { get; private set; }
        public DateTime Geburtsdatum { get; private set; }
        public int Geschlecht_Id { get; private set; }
        public int RV_Id { get; private set; }
        public string Paktnr { get; private set; }
        public int PlausiFehler { get; private set; }
        public bool HatGesundMeldung { get; private set; }
        public bool HatBEM { get; private set; }
        public bool HatFortzahlung { get; private set; }
        public int NettoUnterichtstage { get; private set; }
        public byte Stichtagsalter { get; private set; }
        public string Personalnummer { get; private set; }
        /// <summary>
        /// Private setters, like the master-data fields above, so these two can only come from the
        /// long constructor.
        /// </summary>
        public int PLStatusLehrerkrankheitstag { get; private set; }
        public int PLStatusWochenarbeitstag { get; private set; }
        /// <summary>
        /// This and the nine counters below have public setters, unlike the fields above, so they
        /// can still change after construction.
        /// </summary>
        public Int32 KrankGesamttage { get; set; }
        public Int32 KrankArbeitstage { get; set; }
        public Int32 AnzahlKrankheitstage { get; set; }
        public Int32 AnzahlWochenarbeitstage { get; set; }
        public Int32 BEMrelevanteTage { get; set; }
        public Int32 EFZrelevanteTage { get; set; }
        public Int32 GMrelevanteTage { get; set; }
        public Int32 Krank { get; set; }
        public Int32 AnzahlOM { get; set; }
        public Int32 GMrelevanteTageBisHeute { get; set; }


        #region     *** KONSTRUKTOR/FACTORY ***
        /// <summary>
        /// Leaves every value at its default. Only the counters can be filled afterwards; the
        /// master-data fields and PLStatus values stay at their defaults.
        /// </summary>
        public LehrerstammdatumMitStatus()
        { }

        /// <summary>
        /// Takes all 27 values in property order: fifteen master-data fields, two PLStatus values,
        /// then the ten counters. It copies each one without checking it.
        /// </summary>
        public LehrerstammdatumMitStatus(int id, int schulnummer, string lehrername, string kuerzel, DateTime geburtsdatum, int geschlecht_Id, int rV_Id, string paktnr, int plausiFehler, bool hatGesundMeldung, bool hatBEM, bool hatFortzahlung, int nettoUnterichtstage, byte stichtagsalter, string personalnummer,
                                     int pLStatusLehrerkrankheitstag, int pLStatusWochenarbeitstag, int krankGesamttage, int krankArbeitstage, int anzahlKrankheitstage, int anzahlWochenarbeitstage, int bEMrelevanteTage, int eFZrelevanteTage, int gMrelevanteTage, int krank, int anzahlOM, int gMrelevanteTageBisHeute)
        {
            Id = id;
            Schulnummer = schulnummer;
            Lehrername = lehrername;
            Kuerzel = kuerzel;
            Geburtsdatum = geburtsdatum;
            Geschlecht_Id = geschlecht_Id;
            RV_Id = rV_Id;
            Paktnr = paktnr;
            PlausiFehler = plausiFehler;
            HatGesundMeldung = hatGesundMeldung;
            HatBEM = hatBEM;
            HatFortzahlung = hatFortzahlung;
            NettoUnterichtstage = nettoUnterichtstage;
            Stichtagsalter = stichtagsalter;
            Personalnummer = personalnummer;
            PLStatusLehrerkrankheitstag = pLStatusLehrerkrankheitstag;
            PLStatusWochenarbeitstag = pLStatusWochenarbeitstag;
            KrankGesamttage = krankGesamttage;
            KrankArbeitstage = krankArbeitstage;
            AnzahlKrankheitstage = anzahlKrankheitstage;
            AnzahlWochenarbeitstage = anzahlWochenarbeitstage;
            BEMrelevanteTage = bEMrelevanteTage;
            EFZrelevanteTage = eFZrelevanteTage;
            GMrelevanteTage = gMrelevanteTage;
            Krank = krank;
            AnzahlOM = anzahlOM;
            GMrelevanteTageBisHeute = gMrelevanteTageBisHeute;
        } 
        #endregion
    }
}
