// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Dov
{
    /// <summary>The kind of object details viewer.</summary>
    public enum ViewControlDovType
    {
        Default
    }
}
