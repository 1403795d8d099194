/*
 * Represents one Lehrerkrankheitstag record whose values can be loaded lazily from the data layer.
 * When built with only an Id, every field starts empty. The first property read then calls
 * Refresh, which fetches the row by Id and fills all eleven cached fields at once, so later reads
 * make no query. The full constructor fills every field up front. The linked Lehrerstammdatum is
 * fetched separately, using the same Id, on its own first read.
 */
namespace Obmelia.Business
{
    using System;

    public class Lehrerkrankheitstag
    {
        /// <summary>
        /// These fields are nullable so that null can mean "not loaded yet". Each one is set either
        /// by the full constructor or by Refresh.
        /// </summary>
        private int? schulnummer;

        private int? lehrerId;

        private int? abwTage;

        private DateTime? datumBeginn;

        private DateTime? datumEnde;

        private int? abwArt;

        private int? plausiRelevanteKrankheitstage;

        private int? massnahmenRelevanteKrankheitstage;

        private int? massnahmenStatus;

        private int? plausiStatus;

        /// <summary>
        /// This field is a plain int, so 0 stands for "not loaded". A record whose stored LfdNr
        /// really is 0 is fetched again on every LfdNr read.
        /// </summary>
        private int lfdNr;

        /// <summary>
        /// Cached on the first Lehrerstammdatum read; Refresh does not touch it.
        /// </summary>
        private Lehrerstammdatum lehrestammdatum;

        /// <summary>
        /// Key for both lookups; its setter is private, so it stays fixed after construction.
        /// </summary>
        public int Id { get; private set; }

        public int Schulnummer
        {
            get
            {
                // Any missing field triggers a full reload that overwrites all cached fields.
                if (!this.schulnummer.HasValue)
                {
                    this.Refresh();
                }
                // Example: new Lehrerkrankheitstag(5).Schulnummer finds schulnummer null and calls
                // Refresh. Refresh runs Find(5) and fills this field along with the ten others,
                // and the getter then returns it.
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

        public int AbwTage
        {
            get
            {
                if (!this.abwTage.HasValue)
                {
                    this.Refresh();
                }
                return this.abwTage.Value;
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

        public int AbwArt
        {
            get
            {
                if (!this.abwArt.HasValue)
                {
                    this.Refresh();
                }
                return this.abwArt.Value;
            }
        }

        public int PlausiRelevanteKrankheitstage
        {
            get
            {
                if (!this.plausiRelevanteKrankheitstage.HasValue)
                {
                    this.Refresh();
                }
                return this.plausiRelevanteKrankheitstage.Value;
            }
        }

        public int MassnahmenRelevanteKrankheitstage
        {
            get
            {
                if (!this.massnahmenRelevanteKrankheitstage.HasValue)
                {
                    this.Refresh();
                }
                return this.massnahmenRelevanteKrankheitstage.Value;
            }
        }

        public int MassnahmenStatus
        {
            get
            {
                if (!this.massnahmenStatus.HasValue)
                {
                    this.Refresh();
                }
                return this.massnahmenStatus.Value;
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

        public int LfdNr
        {
            get
            {
                // Checks for 0 instead of HasValue because lfdNr is not nullable.
                if (lfdNr == 0)
                {
                    this.Refresh();
                }
                return this.lfdNr;
            }
        }

        public Lehrerstammdatum Lehrerstammdatum
        {
            get
            {
                if (this.lehrestammdatum == null)
                {
                    // Sets the field itself instead of returning the value, so the getter reads
                    // the field back afterwards.
                    this.GetLehrerstammdatum();
                }
                return this.lehrestammdatum;
            }
        }

        /// <summary>
        /// Leaves Id at 0, so a later property read asks the data layer for the row with Id 0.
        /// </summary>
        public Lehrerkrankheitstag()
        {
        }

        public Lehrerkrankheitstag(int id)
        {
            Id = id;
        }

        /// <summary>
        /// Every field is set here, so no property read triggers Refresh unless lfdNr is 0.
        /// </summary>
        public Lehrerkrankheitstag(int id, int schulnummer, int lehrerId, int abwTage, DateTime datumBeginn, DateTime datumEnde, int abwArt, int plausiRelevanteKrankheitstage, int massnahmenRelevanteKrankheitstage, int massnahmenStatus, int plausiStatus, int lfdNr)
        {
            this.Id = id;
            this.schulnummer = schulnummer;
            this.lehrerId = lehrerId;
            this.abwTage = abwTage;
            this.datumBeginn = datumBeginn;
            this.datumEnde = datumEnde;
            this.abwArt = abwArt;
            this.plausiRelevanteKrankheitstage = plausiRelevanteKrankheitstage;
            this.massnahmenRelevanteKrankheitstage = massnahmenRelevanteKrankheitstage;
            this.massnahmenStatus = massnahmenStatus;
            this.plausiStatus = plausiStatus;
            this.lfdNr = lfdNr;
        }

        /// <summary>
        /// Overwrites all eleven fields, including any already loaded, with the values from
        /// Find(Id). Id and the cached Lehrerstammdatum stay as they are.
        /// </summary>
        private void Refresh()
        {
            var l = new Data.FactoryManager().GetLehrerkrankheitstagManager().Find(Id);
            schulnummer = l.Schulnummer;
            lehrerId = l.LehrerId;
            abwTage = l.AbwTage;
            datumBeginn = l.DatumBeginn;
            datumEnde = l.DatumEnde;
            abwArt = l.AbwArt;
            plausiRelevanteKrankheitstage = l.PlausiRelevanteKrankheitstage;
            massnahmenRelevanteKrankheitstage = l.MassnahmenRelevanteKrankheitstage;
            massnahmenStatus = l.MassnahmenStatus;
            plausiStatus = l.PlausiStatus;
            lfdNr = l.LfdNr;
        }

        private void GetLehrerstammdatum()
        {
            var l = new Data.FactoryManager().GetLehrerstammdatumManager().FindByLehrerkrankheitstag(Id);
            // Copies the row linked to this record's Id into a new Lehrerstammdatum. Geburtsdatum
            // and the four Hat/Plausi columns are unwrapped with Value, so those columns must hold
            // values.
            lehrestammdatum = new Lehrerstammdatum(l.Id, l.Schulnummer, l.Lehrername, l.Kuerzel, l.Geburtsdatum.Value, l.Geschlecht_Id, l.RV_Id, l.Paktnr, l.PlausiFehler.Value, l.HatGesundMeldung.Value, l.HatBEM.Value, l.HatFortzahlung.Value, l.NettoUnterichtstage, l.Stichtagsalter, l.Personalnummer);
        }
    }
}
