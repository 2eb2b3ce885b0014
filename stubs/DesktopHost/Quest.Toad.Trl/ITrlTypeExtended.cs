// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>An object-type list that says in which schemas it has objects.</summary>
    public partial interface ITrlTypeExtended
    {
        bool AvailableInSchema(string schema);
        bool SupportsAllSchemas { get; }
        bool InSchema { get; }
    }
}
