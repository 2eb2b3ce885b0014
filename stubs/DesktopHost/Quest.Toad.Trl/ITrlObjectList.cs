// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node that can be listed in the object list (with the description shown there).</summary>
    public interface ITrlObjectList
    {
        bool ObjectListInclude { get; }
        string ObjectListDescription { get; }
    }
}
