// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad
{
    /// <summary>Kind of installation (edition licence state) of the desktop application.</summary>
    public enum ApplicationIdentity
    {
        Commercial = 0,
        Trial = 1,
        TrialExtended = 2,
        Beta = 3,
        Freeware = 4,
        FreewareExtended = 5,
        FreewareLimited = 6
    }
}
