/*
 * Business-side view of one weekly working-day record, identified by Id. It holds the school
 * number, the teacher ID, a date range, one flag per day from Monday to Saturday, and a
 * plausibility status. An object built with all values answers its getters from memory; one built
 * from an Id alone loads its values lazily. Each value sits in a nullable field, and the first
 * getter that finds its field empty calls Refresh. Refresh fetches the record by Id and fills
 * every field at once, so later reads do not query again. GetLehrerstammdatum separately loads the
 * teacher master record linked to this Id.
 */
namespace Obmelia.Business
{
    using System;
    using global::Obmelia.Data;

    public class Wochenarbeitstag
    {
        /// <summary>
        /// A null field means the value has not been loaded yet. Only the full constructor and
        /// Refresh set these fields.
        /// </summary>
        private int? schulnummer;
        private int? lehrerId;
        private DateTime? datumBeginn;
        private DateTime? datumEnde;
        private bool? mo;
        private bool? di;
        private bool? mi;
        /// <summary>
        /// Backs the Do property; do is a C# keyword.
        /// </summary>
        private bool? don;
        private bool? fr;
        private bool? sa;
        private int? plausiStatus;
        /// <summary>
        /// Filled by GetLehrerstammdatum with a Lehrerstammdatum object built from the data record.
        /// </summary>
        private Lehrerstammdatum lehrestammdatum;

        /// <summary>
        /// Key that Refresh and GetLehrerstammdatum use to find their data records. The private
        /// setter keeps it fixed after construction.
        /// </summary>
        public int Id { get; private set; }

        public int Schulnummer
        {
            get
            {
                // Every getter follows this lazy pattern. A single Refresh fills all fields, so
                // whichever property is read first pays for the one database lookup.
                if (!this.schulnummer.HasValue)
                {
                    this.Refresh();
                }

                return this.schulnummer.Value;
            }
        }

        public int LehrerId
        {
            get
            {
                if (!this.lehrerId.HasValue)
                {
                    this.Refresh();
                }

                return this.lehrerId.Value;
            }
        }

        public DateTime DatumBeginn
        {
            get
            {
                if (!this.datumBeginn.HasValue)
                {
                    this.Refresh();
                }

                return this.datumBeginn.Value;
            }
        }

        public DateTime DatumEnde
        {
            get
            {
                if (!this.datumEnde.HasValue)
                {
                    this.Refresh();
                }

                return this.datumEnde.Value;
            }
        }

        public bool Mo
        {
            get
            {
                if (!this.mo.HasValue)
                {
                    this.Refresh();
                }

                return this.mo.Value;
            }
        }

        public bool Di
        {
            get
            {
                if (!this.di.HasValue)
                {
                    this.Refresh();
                }

                return this.di.Value;
            }
        }

        public bool Mi
        {
            get
            {
                if (!this.mi.HasValue)
                {
                    this.Refresh();
                }

                return this.mi.Value;
            }
        }

        public bool Do
        {
            get
            {
                if (!this.don.HasValue)
                {
                    this.Refresh();
                }

                return this.don.Value;
            }
        }

        public bool Fr
        {
            get
            {
                if (!this.fr.HasValue)
                {
                    this.Refresh();
                }

                return this.fr.Value;
            }
        }

        public bool Sa
        {
            get
            {
                if (!this.sa.HasValue)
                {
                    this.Refresh();
                }

                return this.sa.Value;
            }
        }

        public int PlausiStatus
        {
            get
            {
                if (!this.plausiStatus.HasValue)
                {
                    this.Refresh();
                }

                return this.plausiStatus.Value;
            }
        }

        /// <summary>
        /// Nicht öffentliches Standardkonstruktor der Wochenarbeitstag-Klasse
        /// </summary>
        private Wochenarbeitstag()
        {
        }

        /// <summary>
        /// Leaves all value fields null, so the first property read triggers Refresh.
        /// </summary>
        public Wochenarbeitstag(int id)
        {
            this.Id = id;
        }

        /// <summary>
        /// Sets every field, so no getter on this object ever needs to call Refresh.
        /// </summary>
        public Wochenarbeitstag(
            int id,
            int schulnummer,
            int lehrerId,
            DateTime datumBeginn,
            DateTime datumEnde,
            bool mo,
            bool di,
            bool mi,
            bool don,
            bool fr,
            bool sa,
            int plausiStatus)
        {
            this.Id = id;
            this.schulnummer = schulnummer;
            this.lehrerId = lehrerId;
            this.datumBeginn = datumBeginn;
            this.datumEnde = datumEnde;
            this.mo = mo;
            this.di = di;
            this.mi = mi;
            this.don = don;
            this.fr = fr;
            this.sa = sa;
            this.plausiStatus = plausiStatus;
        }

        /// <summary>
        /// Methode zum Aktualisieren der Eigenschaften mit den aktuellen Datenbankwerten
        /// </summary>
        private void Refresh()
        {
            // Creates a new FactoryManager on each call and looks the record up by Id.
            global::Obmelia.Data.Wochenarbeitstag dataManager = new FactoryManager().GetWochenarbeitstagManager().Find(this.Id);

            // Overwrites every field, including any already set, so afterwards all getters return
            // values from the same stored record.
            this.schulnummer = dataManager.Schulnummer;
            this.lehrerId = dataManager.LehrerId;
            this.datumBeginn = dataManager.DatumBeginn;
            this.datumEnde = dataManager.DatumEnde;
            this.mo = dataManager.Mo;
            this.di = dataManager.Di;
            this.mi = dataManager.Mi;
            this.don = dataManager.Do;
            this.fr = dataManager.Fr;
            this.sa = dataManager.Sa;
            this.plausiStatus = dataManager.PlausiStatus;
        }

        /// <summary>
        /// Methode zum Laden des Lehrerstammdatums mit den aktuellen Datenbankwerten
        /// </summary>
        private void GetLehrerstammdatum()
        {
            // Finds the teacher master record through this working-day Id, not through LehrerId.
            global::Obmelia.Data.Lehrerstammdatum dataManager = new FactoryManager()
                .GetLehrerstammdatumManager()
                .FindByWochenarbeitstag(this.Id);

            // Geburtsdatum, PlausiFehler, HatGesundMeldung, HatBEM and HatFortzahlung are read
            // with .Value, so each must be set in the record. Calling .Value on an empty nullable
            // throws InvalidOperationException.
            this.lehrestammdatum = new Lehrerstammdatum(
                dataManager.Id,
                dataManager.Schulnummer,
                dataManager.Lehrername,
                dataManager.Kuerzel,
                dataManager.Geburtsdatum.Value,
                dataManager.Geschlecht_Id,
                dataManager.RV_Id,
                dataManager.Paktnr,
                dataManager.PlausiFehler.Value,
                dataManager.HatGesundMeldung.Value,
                dataManager.HatBEM.Value,
                dataManager.HatFortzahlung.Value,
                dataManager.NettoUnterichtstage,
                dataManager.Stichtagsalter,
                dataManager.Personalnummer);
        }
    }
}
