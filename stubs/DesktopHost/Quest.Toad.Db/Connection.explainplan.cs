// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.ExplainPlan;

namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        private readonly List<ActualPlanData> _planDataList = new List<ActualPlanData>();

        /// <summary>The actual execution plans gathered from the statements run on the connection.</summary>
        public List<ActualPlanData> PlanDataList { get { return _planDataList; } }
    }
}
