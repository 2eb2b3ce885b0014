// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>
    /// Imports the connections another tool saved: Read finds them, PruneConnectionList drops those
    /// already known or unusable, Import adds the rest to the connection list.
    /// </summary>
    public abstract partial class ConnectionImporter
    {
        protected ConnectMediator connectMediator;
        protected List<ConnectMediator> foundMediators = new List<ConnectMediator>();
        protected ConnectMediator lastMediator;

        /// <summary>The file Read is reading.</summary>
        protected System.IO.StreamReader connectionStream;

        protected ConnectionImporter(ConnectMediator connectMediator)
        {
            this.connectMediator = connectMediator;
        }

        public abstract void Read();

        public abstract void PruneConnectionList();

        public abstract void Import();

        /// <summary>The connections Read found (and Prune kept).</summary>
        public List<ConnectMediator> FoundMediators => foundMediators;

        /// <summary>The most recently used of the imported connections.</summary>
        public ConnectMediator LastMediator => lastMediator;
    }
}
