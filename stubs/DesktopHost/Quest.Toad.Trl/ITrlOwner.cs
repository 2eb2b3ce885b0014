// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object with an owner.</summary>
    public interface ITrlOwner
    {
        string Owner { get; set; }
    }
}
