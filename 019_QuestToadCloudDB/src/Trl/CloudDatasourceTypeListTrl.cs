// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The hub objects grouped by the data source they come from.</summary>
    public class CloudDatasourceTypeListTrl : CloudTypeListTrl
    {
        public CloudDatasourceTypeListTrl(string location, IConnection conn) : base(location, conn) { }
        public override string Name { get { return Global.GetString("Data Sources"); } }
    }
}
