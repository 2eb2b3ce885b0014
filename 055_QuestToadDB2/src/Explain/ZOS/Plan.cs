using System;
using System.Data;
using System.Globalization;
using System.Xml;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Explain.ZOS
{
	/// <summary>
	/// The access path of a statement on DB2 for z/OS: the statement is explained into the
	/// PLAN_TABLE (and DSN_STATEMNT_TABLE for its cost) of the current SQLID and the steps are read
	/// back, grouped by query block:
	/// &lt;ExplainPlan&gt;&lt;PlanElement StatementId Cost&gt;&lt;PlanElements&gt;&lt;PlanElement QueryBlock&gt;&lt;PlanElements&gt;&lt;PlanElement Step ...&gt;
	/// </summary>
	public sealed class Plan : ExplainPlanBase
	{
		private const string sqlSteps =
			"SELECT QBLOCKNO, PLANNO, MIXOPSEQ, METHOD, CREATOR, TNAME, ACCESSTYPE, ACCESSCREATOR, ACCESSNAME, MATCHCOLS, INDEXONLY, PREFETCH, SORTN_JOIN, SORTC_JOIN, QBLOCK_TYPE\n" +
			"FROM PLAN_TABLE WHERE QUERYNO = ? ORDER BY QBLOCKNO, PLANNO, MIXOPSEQ";

		private const string sqlCost =
			"SELECT PROCMS, PROCSU FROM DSN_STATEMNT_TABLE WHERE QUERYNO = ? ORDER BY EXPLAIN_TIME DESC FETCH FIRST 1 ROW ONLY";

		/// <summary>The estimated cost of the statement (service units; 0 when no statement table row was written).</summary>
		public double Cost { get; private set; }

		/// <summary>Explains the statement and returns the access path as XML (the markers need no values).</summary>
		public string BuildPlan(string text, Connection connection, string currentSchema, object[] parameters)
		{
			return Explain(connection, currentSchema, text, (db, queryNo) =>
			{
				Cost = 0;
				DataTable cost = Query(db, sqlCost, queryNo);
				if (cost.Rows.Count > 0 && cost.Rows[0]["PROCSU"] != DBNull.Value)
					Cost = Convert.ToDouble(cost.Rows[0]["PROCSU"], CultureInfo.InvariantCulture);

				return BuildXml(Query(db, sqlSteps, queryNo));
			});
		}

		/// <summary>
		/// The access path of a statement given with the values it runs with. The values do not
		/// change the access path EXPLAIN reports for the markers, so it is built as BuildPlan does.
		/// </summary>
		public string GetPlan(string text, Connection connection, string currentSchema, object[] values)
		{
			return BuildPlan(text, connection, currentSchema, null);
		}

		private string BuildXml(DataTable steps)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("ExplainPlan");
			doc.AppendChild(root);
			XmlElement statement = doc.CreateElement("PlanElement");
			statement.SetAttribute("StatementId", "1");
			statement.SetAttribute("Cost", Cost.ToString(CultureInfo.InvariantCulture));
			root.AppendChild(statement);
			XmlElement blocks = doc.CreateElement("PlanElements");
			statement.AppendChild(blocks);

			XmlElement blockSteps = null;
			object currentBlock = null;
			foreach (DataRow row in steps.Rows)
			{
				if (currentBlock == null || !currentBlock.Equals(row["QBLOCKNO"]))
				{
					currentBlock = row["QBLOCKNO"];
					XmlElement block = doc.CreateElement("PlanElement");
					block.SetAttribute("QueryBlock", Convert.ToString(currentBlock, CultureInfo.InvariantCulture));
					block.SetAttribute("Type", Convert.ToString(row["QBLOCK_TYPE"]).Trim());
					block.SetAttribute("Cost", Cost.ToString(CultureInfo.InvariantCulture));
					blocks.AppendChild(block);
					blockSteps = doc.CreateElement("PlanElements");
					block.AppendChild(blockSteps);
				}
				XmlElement step = doc.CreateElement("PlanElement");
				step.SetAttribute("Step", Convert.ToString(row["PLANNO"], CultureInfo.InvariantCulture));
				step.SetAttribute("Method", Convert.ToString(row["METHOD"], CultureInfo.InvariantCulture));
				step.SetAttribute("Table", (Convert.ToString(row["CREATOR"]).Trim() + "." + Convert.ToString(row["TNAME"]).Trim()).Trim('.'));
				step.SetAttribute("AccessType", Convert.ToString(row["ACCESSTYPE"]).Trim());
				step.SetAttribute("Index", (Convert.ToString(row["ACCESSCREATOR"]).Trim() + "." + Convert.ToString(row["ACCESSNAME"]).Trim()).Trim('.'));
				step.SetAttribute("MatchCols", Convert.ToString(row["MATCHCOLS"], CultureInfo.InvariantCulture));
				step.SetAttribute("IndexOnly", Convert.ToString(row["INDEXONLY"]).Trim());
				step.SetAttribute("Prefetch", Convert.ToString(row["PREFETCH"]).Trim());
				step.SetAttribute("SortNewJoin", Convert.ToString(row["SORTN_JOIN"]).Trim());
				step.SetAttribute("SortCompositeJoin", Convert.ToString(row["SORTC_JOIN"]).Trim());
				blockSteps.AppendChild(step);
			}
			return doc.OuterXml;
		}
	}
}
