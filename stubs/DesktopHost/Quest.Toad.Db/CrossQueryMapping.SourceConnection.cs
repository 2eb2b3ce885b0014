// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class CrossQueryMapping
    {
        /// <summary>Maps tables of the source connection into statements run on the target connection.</summary>
        public CrossQueryMapping(Connection sourceConnection, Connection targetConnection)
        {
            Connection = sourceConnection;
            TargetConnection = targetConnection;
        }

        public Connection SourceConnection { get { return Connection; } }
    }
}
