// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>All kinds of hub objects in one list.</summary>
    public class CloudAllTypeListTrl : CloudTypeListTrl
    {
        public CloudAllTypeListTrl(string location, IConnection conn) : base(location, conn) { }
        public override string Name { get { return Global.GetString("All Objects"); } }
    }
}
