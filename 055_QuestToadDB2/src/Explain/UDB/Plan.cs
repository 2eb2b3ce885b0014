using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Xml;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Explain.UDB
{
	/// <summary>
	/// The access plan of a statement on DB2 LUW: the statement is explained into the explain
	/// tables of the session's schema (EXPLAIN PLAN) and the operators and their streams are read
	/// back as a tree of PlanElement nodes:
	/// &lt;ExplainPlan&gt;&lt;PlanElement StatementId Cost&gt;&lt;PlanElements&gt;&lt;PlanElement Id Operator Cost ...&gt;...
	/// The explain tables must exist (SYSPROC.SYSINSTALLOBJECTS('EXPLAIN', 'C', ...)).
	/// </summary>
	public sealed class Plan : ExplainPlanBase
	{
		private const string sqlStatement =
			"SELECT EXPLAIN_TIME, TOTAL_COST FROM EXPLAIN_STATEMENT WHERE QUERYNO = ? AND EXPLAIN_LEVEL = 'P' ORDER BY EXPLAIN_TIME DESC FETCH FIRST 1 ROW ONLY";

		private const string sqlOperators =
			"SELECT OPERATOR_ID, OPERATOR_TYPE, TOTAL_COST, IO_COST, CPU_COST, FIRST_ROW_COST FROM EXPLAIN_OPERATOR WHERE EXPLAIN_TIME = ? AND STMTNO = ? ORDER BY OPERATOR_ID";

		private const string sqlStreams =
			"SELECT SOURCE_TYPE, SOURCE_ID, TARGET_TYPE, TARGET_ID, OBJECT_SCHEMA, OBJECT_NAME, STREAM_COUNT FROM EXPLAIN_STREAM WHERE EXPLAIN_TIME = ? AND STMTNO = ? ORDER BY STREAM_ID";

		private readonly Connection connection;
		private readonly string currentSchema;

		public Plan(Connection connection, string currentSchema)
		{
			this.connection = connection;
			this.currentSchema = currentSchema;
		}

		/// <summary>Explains the statement and returns the plan as XML (the markers need no values).</summary>
		public string Explain(string sqlText, object[] parameters)
		{
			return Explain(connection, currentSchema, sqlText, (db, queryNo) =>
			{
				DataTable statement = Query(db, sqlStatement, queryNo);
				if (statement.Rows.Count == 0)
					return string.Empty;
				object explainTime = statement.Rows[0]["EXPLAIN_TIME"];
				DataTable operators = Query(db, sqlOperators, explainTime, 1);
				DataTable streams = Query(db, sqlStreams, explainTime, 1);
				return BuildXml(statement.Rows[0]["TOTAL_COST"], operators, streams);
			});
		}

		/// <summary>
		/// The plan of a statement taken from a snapshot. The values the statement ran with do
		/// not change the plan EXPLAIN reports for its markers, so the statement is explained as
		/// Explain does.
		/// </summary>
		public string ExplainSnapshot(string sqlText, object[] values)
		{
			return Explain(sqlText, null);
		}

		private static string BuildXml(object totalCost, DataTable operators, DataTable streams)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ExplainPlan");
			doc.AppendChild(root);
			XmlElement statement = doc.CreateElement("PlanElement");
			statement.SetAttribute("StatementId", "1");
			statement.SetAttribute("Cost", Convert.ToString(totalCost, CultureInfo.InvariantCulture));
			root.AppendChild(statement);

			Dictionary<int, DataRow> byId = new Dictionary<int, DataRow>();
			foreach (DataRow row in operators.Rows)
				byId[Convert.ToInt32(row["OPERATOR_ID"])] = row;

			// The operator that feeds no other operator is the top of the plan (RETURN).
			HashSet<int> feeding = new HashSet<int>();
			foreach (DataRow stream in streams.Rows)
				if (Convert.ToString(stream["SOURCE_TYPE"]).Trim() == "O" && stream["SOURCE_ID"] != DBNull.Value)
					feeding.Add(Convert.ToInt32(stream["SOURCE_ID"]));

			XmlElement top = doc.CreateElement("PlanElements");
			statement.AppendChild(top);
			foreach (int id in byId.Keys)
				if (!feeding.Contains(id))
					top.AppendChild(OperatorElement(doc, id, byId, streams, new HashSet<int>()));
			return doc.OuterXml;
		}

		private static XmlElement OperatorElement(XmlDocument doc, int id, Dictionary<int, DataRow> byId, DataTable streams, HashSet<int> visited)
		{
			DataRow row = byId[id];
			visited.Add(id);
			XmlElement element = doc.CreateElement("PlanElement");
			element.SetAttribute("Id", id.ToString(CultureInfo.InvariantCulture));
			element.SetAttribute("Operator", Convert.ToString(row["OPERATOR_TYPE"]).Trim());
			element.SetAttribute("Cost", Convert.ToString(row["TOTAL_COST"], CultureInfo.InvariantCulture));
			element.SetAttribute("IOCost", Convert.ToString(row["IO_COST"], CultureInfo.InvariantCulture));
			element.SetAttribute("CPUCost", Convert.ToString(row["CPU_COST"], CultureInfo.InvariantCulture));
			element.SetAttribute("FirstRowCost", Convert.ToString(row["FIRST_ROW_COST"], CultureInfo.InvariantCulture));

			XmlElement children = doc.CreateElement("PlanElements");
			foreach (DataRow stream in streams.Rows)
			{
				if (Convert.ToString(stream["TARGET_TYPE"]).Trim() != "O" || stream["TARGET_ID"] == DBNull.Value || Convert.ToInt32(stream["TARGET_ID"]) != id)
					continue;
				if (Convert.ToString(stream["SOURCE_TYPE"]).Trim() == "O")
				{
					int source = Convert.ToInt32(stream["SOURCE_ID"]);
					if (byId.ContainsKey(source) && !visited.Contains(source))
						children.AppendChild(OperatorElement(doc, source, byId, streams, visited));
				}
				else
				{
					// A table or index read by the operator.
					XmlElement dataObject = doc.CreateElement("PlanElement");
					dataObject.SetAttribute("Object", Convert.ToString(stream["OBJECT_SCHEMA"]).Trim() + "." + Convert.ToString(stream["OBJECT_NAME"]).Trim());
					dataObject.SetAttribute("Rows", Convert.ToString(stream["STREAM_COUNT"], CultureInfo.InvariantCulture));
					children.AppendChild(dataObject);
				}
			}
			if (children.HasChildNodes)
				element.AppendChild(children);
			return element;
		}
	}
}
