// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe.Base
{
    /// <summary>What a caller hands an editor it opens (set as the editor's CustomModeTag): e.g. the page it opens on.</summary>
    public class DoeCustomTagArgs
    {
        public int PageIndexInitial { get; set; }
    }
}
