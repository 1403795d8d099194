/*
 * Hands out the program's data-access managers through one object: each Get method forwards to the
 * same IDataManager and returns whatever that returns, with no caching, checks or logic of its
 * own. The constructor fixes that IDataManager to a new DataSetManager, so each FactoryManager
 * instance has its own DataSetManager and callers cannot choose the backing store. Whether
 * repeated calls return the same manager object depends on DataSetManager, not on this class.
 */
namespace Obmelia.Data
{
    public class FactoryManager
    {
        #region Declaration
        /// <summary>
        /// Set once in the constructor and readonly afterwards, so all managers obtained from one
        /// FactoryManager come from the same IDataManager for the object's whole lifetime.
        /// </summary>
        private readonly IDataManager _dataManager;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates the DataSetManager directly rather than taking it as a parameter, so the backing
        /// IDataManager can only be changed by editing this constructor.
        /// </summary>
        public FactoryManager()
        {
            _dataManager = new DataSetManager();
        }
        #endregion

        #region Public Methods

        public ILehrerstammdatumManager GetLehrerstammdatumManager()
        {
            return _dataManager.GetLehrerstammdatumManager();
        }

        public ILehrerstammdatumMitStatusManager GetLehrerstammdatumMitStatusManager()
        {
            return _dataManager.GetLehrerstammdatumMitStatusManager();
        }

        public ILehrerkrankheitstagManager GetLehrerkrankheitstagManager()
        {
            // The IDataManager member called here is GetLehrerekrankheitstagManager, so a search
            // for this method's own name will not find the call it makes.
            return _dataManager.GetLehrerekrankheitstagManager();
        }

        public IWochenarbeitstagManager GetWochenarbeitstagManager()
        {
            return _dataManager.GetWochenarbeitstagManager();
        }

        public IBenutzerManager GetBenutzerManager()
        {
            return _dataManager.GetBenutzerManager();
        }

        public IEinstellungManager GetEinstellungManager()
        {
            return _dataManager.GetEinstellungManager();
        }

        public IImportManager GetImportManager()
        {
            return _dataManager.GetImportManager();
        }

        public ISchuleManager GetSchuleManager()
        {
            return _dataManager.GetSchuleManager();
        }

        public IFerienZeitraumManager GetFerienZeitraumManager()
        {
            return _dataManager.GetFerienZeitraumManager();
        }

        public IFreizeitArtManager GetFreizeitArtManager()
        {
            return _dataManager.GetFreizeitArtManager();
        }

        public IFerienZeitRaumAllgemeinManager GetFerienZeitRaumAllgemeinManager()
        {
            return _dataManager.GetFerienZeitRaumAllgemeinManager();
        }

        public IKrankheitsgrundManager GetKrankheitsgrundManager()
        {
            return _dataManager.GetKrankheitsgrundManager();
        }

        public IMaßnahmenartManager GetMaßnahmenartManager()
        {
            return _dataManager.GetMaßnahmenartManager();
        }

        public IMaßnahmenübersichtManager GetMaßnahmenübersichtManager()
        {
            return _dataManager.GetMaßnahmenübersichtManager();
        }

        public IMaßnahmenübersichtMitLehrerdatenManager GetMaßnahmenübersichtMitLehrerdatenManager()
        {
            return _dataManager.GetMaßnahmenübersichtMitLehrerdatenManager();
        }

        public IMaßnahmendetailsManager GetMaßnahmendetailsManager()
        {
            return _dataManager.GetMaßnahmendetailsManager();
        }

        public IRechtsVerhaeltnisManager GetRechtsVerhaeltnisManager()
        {
            return _dataManager.GetRechtsVerhaeltnisManager();
        }

        public ISchulformschluesselManager GetSchulformschluesselManager()
        {
            return _dataManager.GetSchulformschluesselManager();
        }

        public IStatistikGruppeManager GetStatistikGruppeManager()
        {
            return _dataManager.GetStatistikGruppeManager();
        }

        public IStatistikManager GetStatistikManager()
        {
            return _dataManager.GetStatistikManager();
        }

        public IHistorieManager GetHistorieManager()
        {
            return _dataManager.GetHistorieManager();
        }

        public IStatistikSpalteManager GetStatistikSpalteManager()
        {
            return _dataManager.GetStatistikSpalteManager();
        }

        public ISummenbasisManager GetSummenbasisManager()
        {
            return _dataManager.GetSummenbasisManager();
        }

        public IBEMRelevantManager GetBEMRelevantManager()
        {
            return _dataManager.GetBEMRelevantManager();
        }

        public IEFZRelevantManager GetEFZRelevantManager()
        {
            return _dataManager.GetEFZRelevantManager();
        }

        public IQueryManager GetQueryManager()
        {
            // Like every other method here, returns the IDataManager result unchanged; any null or
            // exception from DataSetManager reaches the caller directly, since nothing here checks
            // or catches it.
            return _dataManager.GetQueryManager();
        }
        #endregion
    }
}
