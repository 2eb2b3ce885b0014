// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node that shows extra columns in its list.</summary>
    public interface ITrlExtraColumns
    {
    }
}
