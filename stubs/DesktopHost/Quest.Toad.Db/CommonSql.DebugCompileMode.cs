// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public static partial class CommonSql
    {
        public static readonly Sql ListQMFQueries = new Sql(typeof(CommonSql), "ListQMFQueries", "List of QMF queries");
        public static readonly Sql PreCompileDebugMode = new Sql(typeof(CommonSql), "PreCompileDebugMode", "Switch debug compile mode on before compiling");
        public static readonly Sql PreCompileDebugModeParam = new Sql(typeof(CommonSql), "PreCompileDebugModeParam", "Parameter of the debug compile mode switch");
        public static readonly Sql PostCompileDebugModeParam = new Sql(typeof(CommonSql), "PostCompileDebugModeParam", "Parameter of the switch back after compiling");
    }
}
