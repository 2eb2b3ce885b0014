/*
 * Reads a SQL Server XML showplan into a tree of steps and writes that tree back as the plan
 * viewer's XML. LoadXMLPlan makes one statement step per StmtSimple and then descends through its
 * RelOp elements. One counter, shared across the whole plan, gives every step its id, so ids are
 * unique and follow depth-first order. ToPlanXML walks the same tree and links each element to its
 * parent by parent_id. LoadXMLPlan must run first, and the steps stay until the next load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// Turns a SQL Server XML showplan (SET SHOWPLAN_XML / STATISTICS XML) into the explain plan
    /// XML of the plan viewer: an ExplainPlan element with one PlanElement per statement and, below
    /// it, one per plan operator (RelOp) with its operation, object, estimated rows and cost.
    /// </summary>
    public sealed class SqlServerPlanConverter
    {
        /// <summary>One step of the plan: a statement or an operator.</summary>
        public class PlanStepInfo
        {
            public PlanStepInfo()
            {
                Children = new List<PlanStepInfo>();
            }

            public int Id { get; set; }
            public int StatementId { get; set; }
            public string Operation { get; set; }
            public string LogicalOperation { get; set; }
            public string ObjectName { get; set; }
            public double EstimateRows { get; set; }
            public double EstimatedCost { get; set; }
            public List<PlanStepInfo> Children { get; private set; }
        }

        /// <summary>A statement or operator of a SQL Server plan, with the cost of its whole subtree.</summary>
        public sealed class SQLServerPlanStepInfo : PlanStepInfo
        {
            public double TotalSubtreeCost { get; set; }
            public string StatementText { get; set; }
        }

        /// <summary>
        /// Statement steps in plan order; their operators hang below them in Children.
        /// </summary>
        private readonly List<SQLServerPlanStepInfo> _statements = new List<SQLServerPlanStepInfo>();
        /// <summary>
        /// Next id to give out; each load resets it to 0.
        /// </summary>
        private int _nextId;

        /// <summary>The first statement of the plan.</summary>
        public PlanStepInfo RootStep
        {
            get { return _statements.Count == 0 ? null : _statements[0]; }
        }

        public IList<SQLServerPlanStepInfo> Statements
        {
            get { return _statements; }
        }

        private static double Number(XElement element, string attribute)
        {
            XAttribute a = element.Attribute(attribute);
            double value;
            // A missing or unparsable attribute reads as 0. The invariant culture lets "1.5E-05"
            // parse whatever the machine's locale.
            return a != null && double.TryParse(a.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Text(XElement element, string attribute)
        {
            XAttribute a = element.Attribute(attribute);
            return a == null ? null : a.Value;
        }

        /// <summary>Reads the showplan XML (a plan without statements leaves the plan empty).</summary>
        public void LoadXMLPlan(string showPlanXml)
        {
            // Clearing before parsing means malformed input, on which XElement.Parse throws,
            // leaves the plan empty instead of holding the previous one.
            _statements.Clear();
            _nextId = 0;
            XElement root = XElement.Parse(showPlanXml);
            // Elements are matched in the root's default namespace, so the namespace is never
            // written out here.
            XNamespace ns = root.GetDefaultNamespace();
            int statementId = 0;
            foreach (XElement statement in root.Descendants(ns + "StmtSimple"))
            {
                statementId++;
                SQLServerPlanStepInfo step = new SQLServerPlanStepInfo
                {
                    Id = _nextId++,
                    StatementId = statementId,
                    Operation = Text(statement, "StatementType") ?? "STATEMENT",
                    StatementText = Text(statement, "StatementText"),
                    EstimateRows = Number(statement, "StatementEstRows"),
                    TotalSubtreeCost = Number(statement, "StatementSubTreeCost")
                };
                // A statement's own cost is its whole subtree cost.
                step.EstimatedCost = step.TotalSubtreeCost;
                XElement queryPlan = statement.Element(ns + "QueryPlan");
                if (queryPlan != null)
                    foreach (XElement relOp in queryPlan.Elements(ns + "RelOp"))
                        step.Children.Add(ReadRelOp(relOp, ns, statementId));
                _statements.Add(step);
            }
        }

        /// <summary>The nearest RelOp elements below an operator are its inputs.</summary>
        private static IEnumerable<XElement> ChildRelOps(XElement relOp, XNamespace ns)
        {
            // Elements that are not RelOp are searched recursively, but the search stops at each
            // RelOp it finds. That operator's own inputs are left to the ReadRelOp call on it.
            foreach (XElement child in relOp.Elements())
            {
                if (child.Name == ns + "RelOp")
                    yield return child;
                else
                    foreach (XElement nested in ChildRelOps(child, ns))
                        yield return nested;
            }
        }

        private SQLServerPlanStepInfo ReadRelOp(XElement relOp, XNamespace ns, int statementId)
        {
            SQLServerPlanStepInfo step = new SQLServerPlanStepInfo
            {
                Id = _nextId++,
                StatementId = statementId,
                Operation = Text(relOp, "PhysicalOp"),
                LogicalOperation = Text(relOp, "LogicalOp"),
                EstimateRows = Number(relOp, "EstimateRows"),
                TotalSubtreeCost = Number(relOp, "EstimatedTotalSubtreeCost")
            };
            // An operator's own cost is its CPU plus IO estimate: EstimateCPU 0.0002 and
            // EstimateIO 0.003 give 0.0032. TotalSubtreeCost also includes the cost of its inputs.
            step.EstimatedCost = Number(relOp, "EstimateCPU") + Number(relOp, "EstimateIO");
            // Only Object elements that are grandchildren of the RelOp are checked, and the first
            // one found is used.
            XElement objectElement = relOp.Elements().SelectMany(e => e.Elements(ns + "Object")).FirstOrDefault();
            if (objectElement != null)
            {
                // Empty parts are dropped before joining, so Database db, Schema dbo, Table T and
                // no Index give "db.dbo.T".
                string[] parts = new[] { Text(objectElement, "Database"), Text(objectElement, "Schema"), Text(objectElement, "Table"), Text(objectElement, "Index") }
                    .Where(p => !string.IsNullOrEmpty(p)).ToArray();
                step.ObjectName = string.Join(".", parts);
            }
            // A parent takes its id before reading its inputs, so its id is always lower than
            // theirs.
            foreach (XElement child in ChildRelOps(relOp, ns))
                step.Children.Add(ReadRelOp(child, ns, statementId));
            return step;
        }

        private static XElement ToElement(PlanStepInfo step, int parentId)
        {
            SQLServerPlanStepInfo ssStep = step as SQLServerPlanStepInfo;
            // "R" with the invariant culture writes doubles so they read back exactly and always
            // with a period.
            XElement element = new XElement("PlanElement",
                new XAttribute("StatementId", step.StatementId),
                new XAttribute("id", step.Id),
                new XAttribute("parent_id", parentId),
                new XAttribute("operation", step.Operation ?? string.Empty),
                new XAttribute("cost", step.EstimatedCost.ToString("R", CultureInfo.InvariantCulture)),
                new XAttribute("cardinality", step.EstimateRows.ToString("R", CultureInfo.InvariantCulture)));
            if (!string.IsNullOrEmpty(step.LogicalOperation))
                element.Add(new XAttribute("options", step.LogicalOperation));
            if (!string.IsNullOrEmpty(step.ObjectName))
                element.Add(new XAttribute("object_name", step.ObjectName));
            // total_cost and statement are written only for SQLServerPlanStepInfo steps; options
            // and object_name only when they have text.
            if (ssStep != null)
            {
                element.Add(new XAttribute("total_cost", ssStep.TotalSubtreeCost.ToString("R", CultureInfo.InvariantCulture)));
                if (!string.IsNullOrEmpty(ssStep.StatementText))
                    element.Add(new XAttribute("statement", ssStep.StatementText));
            }
            foreach (PlanStepInfo child in step.Children)
                element.Add(ToElement(child, step.Id));
            return element;
        }

        /// <summary>The plan in the viewer's XML.</summary>
        public string ToPlanXML()
        {
            XElement plan = new XElement("ExplainPlan");
            foreach (SQLServerPlanStepInfo statement in _statements)
                plan.Add(ToElement(statement, -1));
            return plan.ToString(SaveOptions.DisableFormatting);
        }
    }
}
