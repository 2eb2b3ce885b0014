/*
 * Lists the statistics collection choices; All is 0 and the default.
 */
namespace Quest.Toad.DB2.Settings
{
    public enum StatisticsOptions
    {
        All,
        Space,
        Accesspath,
        None
    }
}
