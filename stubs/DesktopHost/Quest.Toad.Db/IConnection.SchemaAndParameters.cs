// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        /// <summary>The schema the connection starts in.</summary>
        string DefaultSchema { get; }

        /// <summary>The bind-parameter name for a field (as the database writes parameters).</summary>
        string ParameterName(string fieldName);
    }
}
