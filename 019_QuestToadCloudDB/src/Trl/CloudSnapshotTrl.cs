// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A snapshot published to the hub.</summary>
    public class CloudSnapshotTrl : ObjectTrl
    {
        private readonly string displayName;

        public CloudSnapshotTrl(string location, IConnection conn, string displayName) : base(location, conn) { this.displayName = displayName; }

        public override string Name { get { return string.IsNullOrEmpty(displayName) ? Parser.DatabaseObject : displayName; } }
    }
}
