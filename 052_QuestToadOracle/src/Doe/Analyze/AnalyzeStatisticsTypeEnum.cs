/*
 * Statistics kinds: All is 0, so an unset value means All.
 */
namespace Quest.Toad.Oracle.Doe.Analyze
{
    public enum AnalyzeStatisticsTypeEnum
    {
        All = 0,

        Cache,
        
        Data
    }
}
