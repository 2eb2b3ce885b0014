// The hub client's own code, missing from the sources; written from its callers.
using System;

namespace Quest.Toad.CloudDB.TeamServer
{
    /// <summary>The provider of hub-server (Intelligence Central) connections.</summary>
    public class TeamServerProvider : CloudDBProvider
    {
        public override string Scheme { get { return "teamserver"; } }
        public override string Type { get { return "TeamServer"; } }
        public override string DisplayName { get { return "Intelligence Central"; } }
        public override Type ConnectMediatorType { get { return typeof(TeamServerConnectMediator); } }
        public override bool GetIfDatabasesInConnectionManager() { return false; }
    }
}
