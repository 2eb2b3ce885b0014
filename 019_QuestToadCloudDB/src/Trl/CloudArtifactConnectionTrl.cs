// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The connections a published artifact uses.</summary>
    public class CloudArtifactConnectionTrl : CloudAutomationScriptConnectionsTrl
    {
        public CloudArtifactConnectionTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
