// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Doe
{
    /// <summary>An SQL editor document a script can be sent to.</summary>
    public interface ISqlDocument
    {
        void SetConnection(IConnection connection);
        void ReceiveSqlResetCursor(string sql);
    }
}
