// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node shown in dependency lists under its own name (e.g. a versioned package).</summary>
    public interface ITrlDependency
    {
        string DependencyName { get; }
    }
}
