/*
 * Holds a plain record of Id, MaßnahmeId and KrankentageId, all with public setters; the
 * constructor's krankheitstageId argument goes into KrankentageId.
 */
using Obmelia.Data;

namespace Obmelia.Business
{
    public class Maßnahmendetails
    {
        public int Id { get; set; }
        public int MaßnahmeId { get; set; }
        public int KrankentageId { get; set; }


        #region *** CONSTRUCTOR ***

        public Maßnahmendetails()
        { }

        public Maßnahmendetails(int id, int maßnahmeId, int krankheitstageId)
        {
            Id = id;
            MaßnahmeId = maßnahmeId;
            KrankentageId = krankheitstageId;
        } 
        #endregion
    }
}
