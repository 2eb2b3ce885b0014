// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object whose dependencies can be listed: the objects it uses and those that use it.</summary>
    public partial interface ITrlDependencies
    {
        TrlCollection GetDependUses();
        TrlCollection GetDependUsedBy();
    }
}
