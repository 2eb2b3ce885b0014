// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A ShowTrl is a tab of the object details: the browser shows it through ITrlShow.</summary>
    public partial class ShowTrl : ITrlShow
    {
    }
}
