/*
 * Gathers into one internal contract a getter for each table-specific manager interface, so that
 * code in this assembly can reach every data manager through a single object. The statistics
 * getter returns IStatistikManager, whose tagesSumme is a double, and not IStatistikManmager. No
 * getter takes arguments, so the choice of data source is left to the implementing class. The
 * getter names are kept exactly as written, including GetLehrerekrankheitstagManager, so callers
 * must use those spellings.
 */
namespace Obmelia.Data
{
    internal interface IDataManager
    {
        ILehrerstammdatumManager GetLehrerstammdatumManager();
        ILehrerstammdatumMitStatusManager GetLehrerstammdatumMitStatusManager();
       ILehrerkrankheitstagManager GetLehrerekrankheitstagManager();
       IWochenarbeitstagManager GetWochenarbeitstagManager();
       IBenutzerManager GetBenutzerManager();
       IEinstellungManager GetEinstellungManager();
       IImportManager GetImportManager();
       ISchuleManager GetSchuleManager();
        IFerienZeitraumManager GetFerienZeitraumManager();
        IFreizeitArtManager GetFreizeitArtManager();
        IFerienZeitRaumAllgemeinManager GetFerienZeitRaumAllgemeinManager();
        IKrankheitsgrundManager GetKrankheitsgrundManager();
        IMaßnahmenartManager GetMaßnahmenartManager();
        IMaßnahmenübersichtManager GetMaßnahmenübersichtManager();
        IMaßnahmenübersichtMitLehrerdatenManager GetMaßnahmenübersichtMitLehrerdatenManager();
        IMaßnahmendetailsManager GetMaßnahmendetailsManager();
        IRechtsVerhaeltnisManager GetRechtsVerhaeltnisManager();
        ISchulformschluesselManager GetSchulformschluesselManager();
       IStatistikManager GetStatistikManager();
       IHistorieManager GetHistorieManager();
       ISummenbasisManager GetSummenbasisManager();
        IStatistikGruppeManager GetStatistikGruppeManager();
        IStatistikSpalteManager GetStatistikSpalteManager();
        IBEMRelevantManager GetBEMRelevantManager();
        IEFZRelevantManager GetEFZRelevantManager();
        IQueryManager GetQueryManager();

    }
}
