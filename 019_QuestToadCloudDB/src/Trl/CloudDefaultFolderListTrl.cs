// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A list of hub objects shown in the hub's folders.</summary>
    public class CloudDefaultFolderListTrl : SqlTrl
    {
        public CloudDefaultFolderListTrl(string location, IConnection conn) : base(location, conn) { }
        public CloudDefaultFolderListTrl(TrlParser parser, IConnection conn) : base(parser.Trl, conn) { }

        protected override object EncapsulateData(object data) { return new CloudListCache(this, data); }

        /// <summary>The result of the last run of an automation script ("" when it never ran).</summary>
        public static string GetLastExecutionStatus(string uri)
        {
            return string.Empty;
        }

        /// <summary>The folders the list's objects are shown in.</summary>
        public virtual List<TrlFolderInfo> GetFolderList(Quest.Toad.Filter.FilterInfo info) { return new List<TrlFolderInfo>(); }
    }
}
