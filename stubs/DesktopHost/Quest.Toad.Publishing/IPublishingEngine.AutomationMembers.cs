// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.Publishing
{
    /// <summary>What the automation activities use of the publishing engine.</summary>
    public partial interface IPublishingEngine
    {
        /// <summary>Called when the engine has published all its actions.</summary>
        EventHandler PublishingDone { get; set; }

        /// <summary>Publishes the actions (on a background thread when async).</summary>
        void Start(bool async);

        /// <summary>The result summary of the last data set published (an ETL result summary), or null.</summary>
        object Summary { get; }

        /// <summary>The hub connection published to.</summary>
        IConnection TargetConnection { get; }

        /// <summary>The actions being published.</summary>
        List<PublishingAction> CurrentActions { get; }

        /// <summary>The snapshots of the data source on the hub.</summary>
        List<string> SnapshotList(string datasourceName);
    }
}
