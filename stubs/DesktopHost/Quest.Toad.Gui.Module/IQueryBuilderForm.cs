// Stand-in for the desktop host's query builder document, as the workflow engine drives it.
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Gui.Module
{
    public interface IQueryBuilderForm : IDocumentForm
    {
        new bool IsLoaded { get; }
        bool IncludeData { get; set; }
        IEnumerable<IConnectMediator> MissingConnections { get; }
        IEnumerable<IConnection> ConnectionList { get; }
        void DoChangeConnection(IConnection connection);
        void DoChangeConnection(KeyValuePair<IConnectMediator, IConnection> connectionMap, IEnumerable<IConnection> connections);
        void ClosedConnectionReload(IConnection connection);
        bool HaveConnectionFromMissingConnection();
        void RemoveConnectionFromMissingConnection(IConnection connection);
        void Reload(string file);
        void ExecuteSqlStatement();
        void CancelRunningQuery();
        void SetData(FastTable table);
    }
}
