/*
 * Joins each step's XML, in list order, inside a PlanElements element; an empty list gives only
 * the opening line and the closing tag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.SAP.ExplainPlan
{
    public class PlanInfoListCollection : List<BasePlanStepInfo>, IPlanXMlAction
    {
        public string ToPlanXml()
        {
            var xmlText = this.Aggregate("<PlanElements>\r\n", (current, var) => current + var.ToPlanXml());
            xmlText += "</PlanElements>";
            return xmlText;
        }
    }
}
