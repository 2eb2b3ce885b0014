// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.CodeInsight
{
    /// <summary>How an include's condition joins the conditions before it.</summary>
    public enum IncludeCombine { And, Or }
}
