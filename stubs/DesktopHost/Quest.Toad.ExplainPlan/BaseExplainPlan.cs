// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Xml.Linq;
using Quest.Toad.Db;

namespace Quest.Toad.ExplainPlan
{
    /// <summary>A provider's explain plan: the indexes the plan says are missing, and their impact.</summary>
    public abstract partial class BaseExplainPlan
    {
        public virtual IEnumerable<ExplainIndexInfo> GetMissingIndexesFromXml(XElement xeMissingIndexes, IConnection iconnection) { return new ExplainIndexInfo[0]; }
        public virtual string GetMissingIndexesImpactMessageFromXml(XElement xeMissingIndexes, IConnection iconnection) { return null; }
    }
}
