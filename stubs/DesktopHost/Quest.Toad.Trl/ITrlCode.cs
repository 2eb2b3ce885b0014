// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A stored program that can be debugged: its language, and whether it has debug information.</summary>
    public partial interface ITrlCode
    {
        string Language { get; }
        bool CanDebugInformation();
    }
}
