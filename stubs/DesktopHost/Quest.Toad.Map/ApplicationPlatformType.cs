// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    /// <summary>Which edition of the desktop application is running.</summary>
    public enum ApplicationPlatformType
    {
        DataPoint,
        Analyst,
        DB2,
        // names the DB2 plug-in uses
        Desktop,
        DevStudio,
    }
}
