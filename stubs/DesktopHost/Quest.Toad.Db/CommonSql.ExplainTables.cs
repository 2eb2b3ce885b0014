// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public static partial class CommonSql
    {
        public static readonly Sql ListExplainTables = new Sql(typeof(CommonSql), "ListExplainTables", "Tables that can hold an explain plan");
    }
}
