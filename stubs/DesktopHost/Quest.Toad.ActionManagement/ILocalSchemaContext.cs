// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    /// <summary>A window that has a schema of its own (actions started from it default to that schema).</summary>
    public interface ILocalSchemaContext
    {
        string CurrentSchema { get; }
    }
}
