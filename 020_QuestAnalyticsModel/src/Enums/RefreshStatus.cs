/*
 * Refresh outcomes. Success, OK and Refreshed alias RefreshedSuccessfully (2), and ERROR, Fail and
 * Failed alias FailedToRefresh (1). NoDataPulled and BadDataLoad take 4 and 5.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum RefreshStatus
    {
        NotRefreshed = 0,
        FailedToRefresh = 1,
        RefreshedSuccessfully = 2,
        StaleDataInIMDB = 3,
        NoDataPulled,
        BadDataLoad,
        Success = RefreshedSuccessfully,
        ERROR = FailedToRefresh,
        Fail = FailedToRefresh,
        Failed = FailedToRefresh,
        OK = RefreshedSuccessfully,
        Refreshed = RefreshedSuccessfully
    }
}
