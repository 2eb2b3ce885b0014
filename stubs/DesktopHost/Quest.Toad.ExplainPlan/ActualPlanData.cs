// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.ExplainPlan
{
    /// <summary>The actual execution plan of a statement run in the editor (kept by the connection for the plan viewer).</summary>
    public partial class ActualPlanData
    {
        public ActualPlanData(string planXml, DataTable rawData, string statement, double totalCost)
        {
            PlanXml = planXml; RawData = rawData; Statement = statement; TotalCost = totalCost;
        }
        public string PlanXml { get; private set; }
        public DataTable RawData { get; private set; }
        public string Statement { get; private set; }
        public double TotalCost { get; private set; }
    }
}
