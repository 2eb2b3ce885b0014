// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    /// <summary>What a statement gives back: rows, an update count, or both.</summary>
    public enum QueryResultType { None, Query, UpdateCount, QueryAndUpdateCount,
    // names the DB2 plug-in uses
    Result, }
}
