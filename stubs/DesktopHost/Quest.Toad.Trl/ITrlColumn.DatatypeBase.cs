// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A column node always has a data type.</summary>
    public partial interface ITrlColumn : ITrlDatatype
    {
    }
}
