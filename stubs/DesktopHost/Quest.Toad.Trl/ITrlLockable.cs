// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object a user can lock; LockedBy is empty when it is not locked.</summary>
    public interface ITrlLockable
    {
        string LockedBy { get; }
    }
}
