// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A node with a data type that offers a sample value for it (used when a call is templated).</summary>
    public partial interface ITrlDatatypeTemplatable
    {
        string ValueTemplate { get; }
        string[] Categories { get; }
    }
}
