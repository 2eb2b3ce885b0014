// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Profiling
{
    /// <summary>A profile's source: a query.</summary>
    public class ToadProfileSource
    {
        public string Sql { get; set; }
    }
}
