/*
 * Represents one DB2 work class set as a tree node with child nodes for its properties, its work
 * classes and, unless it is a system object, its script history. The static Sql objects are built
 * by Init, which has to run before child nodes are created, since the factories copy them into
 * each ShowListTrl. The queries take the set name parsed from the URI, plus the set ID for work
 * classes. Their QueryDone handlers then rename columns, turn range unit codes into text and fill
 * an empty script with a generated CREATE statement.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Doc;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet;

namespace Quest.Toad.DB2.Trl.WLMAdmin.WorkClassSet
{
	public sealed class WorkClassSetTrl : DB2ObjectTrl, ITrlDrop, ITrlSource
	{				
		public WorkClassSetTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			ImageIndex = 703;

			// On DB2 connections, a set whose name begins with SYSDEFAULT counts as a system
			// object; that flag drops the script history child and replaces Source with a notice.
			if (conn.Type == "DB2" && Parser.DatabaseObject != null)
			{
				if (Parser.DatabaseObject.StartsWith("SYSDEFAULT"))
				{
					SystemObject = true;
				}
			}
		}
		
		/// <summary>
		/// The set ID is needed only by the work classes query, which filters syscat.workclasses by
		/// WORKCLASSSETID; a node built without it finds the set by name.
		/// </summary>
		public WorkClassSetTrl(string trl, IConnection conn, string workClassSetId)
			: this(trl, conn)
		{
			m_WorkClassSetID = workClassSetId;
		}

		protected internal override TrlCollection CreateTlrCollection()
		{
			var children = new TrlCollection();

			// Each child URI appends a fixed segment to this node's Location, and each child gets
			// Description, which is rebuilt from the URI as Work Class Set followed by the name.
			children.Add(CreatePropertiesTrl(Location + "/PROPERTIES",
				this.Connection, this.Description));

			children.Add(CreateWorkClassesTrl(Location + "/WORKCLASSES",
					this.Connection, this.Description));

			if (!SystemObject)
			{
				children.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));
			}

			return children;
		}

		public static ITrl CreatePropertiesTrl(string uri, IConnection conn, string description)
		{
			var trl = new ShowListTrl(uri, conn, ObjectInfoViewControl.CreateControl, null);
			var parser = new TrlParser(uri);

			trl.Sql = sqlProperties;
			trl.Name = GlobalString.Properties;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			// The single parameter fills the one ? in the properties query, which matches
			// workclasssetname against the name parsed from the URI.
			trl.Parameters = new object[] { parser.DatabaseObject };
			trl.QueryDone += PropertiesQueryDone;
			return trl;
		}

		public static ITrl DataTrl(string uri, IConnection conn, string description)
		{
			return TableDataViewControl.CreateTrl(uri, conn, "Toad.chm",
				"1002");
		}

		public static ITrl CreateScriptTrl(string uri, IConnection conn, string description)
		{
			var trl = new ShowListTrl(uri, conn, ObjectScriptViewControl.CreateControlSqlScript, null);
			var parser = new TrlParser(uri);

			trl.Sql = sqlScript;
			trl.Name = GlobalString.Script;
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1010";
			trl.Parameters = new object[] { parser.DatabaseObject };
			trl.QueryDone += ScriptQueryDone;
			return trl;
		}

		public static void PropertiesQueryDone(object sender, EventArgs e)
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null) return;

			TrlUtil.SetColumnCaption(dt, "WorkClassSetName", Global.GetString("Name"));
			TrlUtil.SetColumnCaption(dt, "create_time", Global.GetString("Create Time"));
			TrlUtil.SetColumnCaption(dt, "alter_time", Global.GetString("Alter Time"));
			TrlUtil.SetColumnCaption(dt, "Remarks", Global.GetString("Remarks"));
		}

		public static void WorkClassesQueryDone(object sender, EventArgs e)
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null) return;

			// The captions cover the columns of every query variant: InitialSqlDataPriority comes
			// only from the 9.7 text, and DataTag and RoutineSchema come only from the 10.0 text.
			TrlUtil.SetColumnCaption(dt, "WorkClassName", Global.GetString("Work Class Name"));
			TrlUtil.SetColumnCaption(dt, "WorkType", Global.GetString("Work Type"));
			TrlUtil.SetColumnCaption(dt, "RangeUnits", Global.GetString("Range Units"));
			TrlUtil.SetColumnCaption(dt, "FromValue", Global.GetString("From Value"));
			TrlUtil.SetColumnCaption(dt, "ToValue", Global.GetString("To Value"));
			TrlUtil.SetColumnCaption(dt, "InitialSqlDataPriority", Global.GetString("Initial Sql Data Priority"));
			TrlUtil.SetColumnCaption(dt, "DataTag", Global.GetString("Data Tag"));
			TrlUtil.SetColumnCaption(dt, "RoutineSchema", Global.GetString("Routine Schema"));
			TrlUtil.SetColumnCaption(dt, "EvaluationOrder", Global.GetString("Evaluation Order"));
			TrlUtil.SetColumnCaption(dt, "Create_Time", Global.GetString("Create Time"));
			TrlUtil.SetColumnCaption(dt, "Alter_Time", Global.GetString("Alter Time"));

			// Range unit values are rewritten in place in the returned rows, after the captions
			// are set.
			DescribeWorkloadPropertiesColumns(dt);
		}

		private static void DescribeWorkloadPropertiesColumns(FastTable dt)
		{
			foreach (FastRow row in dt.Rows)
			{
				// The column test is repeated for each row and skips the rewrite when the table
				// has no RangeUnits column; an empty table does no work at all.
				if (dt.Columns.Contains("RangeUnits"))
				{
					string persistedValue = row["RangeUnits"].ToString().Trim();
					
					// Accepts both the one-letter codes and the attribute type names the 10.0
					// query returns. C or CARDINALITY becomes Cardinality, T or TIMERONCOST
					// becomes Timerons, and anything else, including an empty value, becomes Not
					// applicable.
					switch (persistedValue)
					{
						case "C":
						case "CARDINALITY":
							row["RangeUnits"] = Global.GetString("Cardinality");
							break;
						case "T":
						case "TIMERONCOST":
							row["RangeUnits"] = Global.GetString("Timerons");
							break;
						default:
							row["RangeUnits"] = Global.GetString("Not applicable");
							break;
					}
				}
			}
		}

		public static void ScriptQueryDone(object sender, EventArgs e)
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			// The script query selects an empty Text column, which DB2 reports under the
			// upper-case name TEXT; without that column there is nowhere to put the script.
			if (dt == null || !dt.Columns.Contains(sText)) return;

			if (dt.Rows.Count > 0)
			{
				if (dt.Columns.Count > 0)
				{
					FastRow dr = dt.Rows[0];
					// Only the first row is checked, and it is filled only when the database
					// returned no text, so text that is already present is kept.
					if (dr[sText].Equals(DBNull.Value) || dr[sText].ToString().Length == 0)
						dr[sText] = BuildScript(dt);
				}
			}
		}

		public static ITrl ScriptTrl(string uri, IConnection conn, string description)
		{
			return new DB2ScriptTrl(uri, conn);
		}
	
		public static string BuildScript(FastTable dt)
		{
			StringBuilder script = new StringBuilder();
			// The name stays empty when there are rows but no columns, and the result is then an
			// empty string.
			string name = "";

			if (dt.Rows.Count > 0)
			{
				if (dt.Columns.Count > 0)
				{
					FastRow dr = dt.Rows[0];
					name = DB2TrlParser.DoubleQuote(dr["WORKCLASSSETNAME"].ToString().Trim());
					// For a set named MYSET this gives CREATE WORK CLASS SET, the DoubleQuote form
					// of MYSET and the configured statement terminator.
					script.Append("CREATE " + sDB2ObjectType.ToUpper() + " " + name
							+ DB2Settings.Instance.StatementTerminator);
				}
			}
			else
				script.Append("Script not available.");

			return script.ToString();
		}

		/// <summary>
		/// Builds the three static queries, whose ? markers are bound by the Parameters array of
		/// the node that uses each one. The work classes query keeps its 9.5 text and adds texts
		/// tagged 9.7 and 10.0. The 10.0 text reads work type, range units, bounds, data tag and
		/// routine schema from SYSCAT.WORKCLASSATTRIBUTES, with one subquery for each value,
		/// instead of reading them from columns of SYSCAT.WORKCLASSES.
		/// </summary>
		public static void Init()
		{
			//properties 9.5
			sqlProperties = new Sql(typeof(WorkClassSetTrl),
				"ShowWorkClassSetProperties",
				"Show WorkClassSet Properties",
				"SELECT t.workclasssetname, t.create_time, t.alter_time, t.remarks FROM syscat.workclasssets t\r\n" +
				"                          WHERE t.workclasssetname = ?\r\n" +
				"                          FOR READ ONLY WITH UR", "DB2", "9.5");

			//script 9.5
			sqlScript = new Sql(typeof(WorkClassSetTrl),
				"ShowWorkClassSetScript",
				"Show Work Class Set Script",
				"SELECT t.workclasssetname, t.create_time, t.alter_time, t.remarks, '' as Text FROM syscat.workclasssets t\r\n" +
				"                          WHERE t.workclasssetname = ?\r\n" +
				"                          FOR READ ONLY WITH UR", "DB2", "9.5");

			//work classes 9.5
			sqlWorkClasses = new Sql(typeof(WorkClassSetTrl), "ShowWorkClassesSetScript", "Show Work Classess Script",
				"select workclassname, \r\ncase worktype\r\n  when 1 then 'ALL'\r\n  when 2 then 'READ'\r\n  when 3 then 'WRITE'\r\n  when 4 then 'CALL'\r\n  when 5 then 'DML'\r\n  when 6 then 'DDL'\r\n  when 7 then 'LOAD'\r\nend as worktype, rangeunits, fromvalue, tovalue, \r\n" +
"                           evaluationorder, create_time, alter_time \r\n" +
"                           from syscat.workclasses  \r\n" +
"                           where (WORKCLASSSETID = ? OR WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKCLASSSETS WHERE WORKCLASSSETNAME = ?)) \r\n" +
"                           for fetch only with UR", "DB2", "9.5");

			//9.7 work classes
			sqlWorkClasses.Add("select workclassname, \r\ncase worktype\r\n  when 1 then 'ALL'\r\n  when 2 then 'READ'\r\n  when 3 then 'WRITE'\r\n  when 4 then 'CALL'\r\n  when 5 then 'DML'\r\n  when 6 then 'DDL'\r\n  when 7 then 'LOAD'\r\nend as worktype, rangeunits, fromvalue, tovalue, \r\n" +
"initialsqldatapriority, evaluationorder, create_time, alter_time \r\n" +
"from syscat.workclasses   \r\n" +
"                          where (WORKCLASSSETID = ? OR WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKCLASSSETS WHERE WORKCLASSSETNAME = ?)) \r\n" +
"                          for fetch only with UR", "DB2", "9.7");


			//10.0
			sqlWorkClasses.Add("select wc.workclassname,\r\n  "+
"(select \r\n     case value1 \r\n       when 1 then 'ALL'\r\n       when 2 then 'READ'\r\n       when 3 then 'WRITE'\r\n       when 4 then 'CALL'\r\n       when 5 then 'DML'\r\n       when 6 then 'DDL'\r\n       when 7 then 'LOAD'\r\n     end\r\n" +
"   from SYSCAT.WORKCLASSATTRIBUTES where type = 'WORK TYPE' and workclassid = wc.WORKCLASSID) as WorkType,\r\n  " +
"(select type from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as RangeUnits,\r\n  " +
"(select value1 from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as FromValue,\r\n" +
"  (select value2 from SYSCAT.WORKCLASSATTRIBUTES where (type = 'TIMERONCOST' or type = 'CARDINALITY') and workclassid = wc.WORKCLASSID) as ToValue,\r\n" +
"  (select value1 from SYSCAT.WORKCLASSATTRIBUTES where type = 'DATA TAG' and workclassid = wc.WORKCLASSID) as DataTag,\r\n" +
"  (select value3 from SYSCAT.WORKCLASSATTRIBUTES where type = 'ROUTINE SCHEMA' and workclassid = wc.WORKCLASSID) as RoutineSchema,\r\n" +
"  wc.evaluationorder, wc.create_time, wc.alter_time\r\n" +
"from SYSCAT.WORKCLASSES wc\r\n" +
"where (wc.WORKCLASSSETID = ? OR wc.WORKCLASSSETID = (SELECT WORKCLASSSETID FROM SYSCAT.WORKCLASSSETS WHERE WORKCLASSSETNAME = ?)) \r\n" +
"                          for fetch only with UR", "DB2", "10.0");
		}

		public override string Description
		{
			get
			{
				// The value is rebuilt from Location on every read, and the setter discards what
				// it is given, so the text follows the URI, for example Work Class Set MYSET.
				TrlParser parser = new TrlParser(base.Location);
				return string.Format(sDB2ObjectType + " {0}", parser.DatabaseObject);
			}
			set
			{
			}
		}

		public override bool InSchema
		{
			get
			{
				return false;
			}
		}

		public string GetDropSql(object optons)
		{
			// Builds DROP WORK CLASS SET with the trimmed, quoted name from the URI and the
			// configured statement terminator.
			TrlParser parser = new TrlParser(Location);

			//return information for drop
			return "DROP " + sDB2ObjectType.ToUpper() + " "
				+ DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim())
				+ DB2Settings.Instance.StatementTerminator;
		}

		/// <summary>
		/// An instance method, unlike the other factories, because its parameters come from this
		/// node's set ID and parsed name.
		/// </summary>
		public ITrl CreateWorkClassesTrl(string uri, IConnection conn, string description)
		{
			var trl = new ShowListTrl(uri, conn, ObjectGrantsViewControl.CreateControl,
				ObjectGrantsViewControl.CreateChildTrl);
			var parser = new TrlParser(uri);

			trl.Sql = sqlWorkClasses;
			trl.Name = Global.GetString("Work Classes");
			trl.Description = description;
			trl.HelpFile = "Toad.chm";
			trl.HelpTopic = "1003";
			// The order matters: in every work classes query the first ? is compared with
			// WORKCLASSSETID and the second feeds the name subquery. A null ID matches nothing in
			// SQL, so the name alone then finds the set.
			trl.Parameters = new object[] { m_WorkClassSetID, Parser.DatabaseObject };
			trl.QueryDone += WorkClassesQueryDone;
			return trl;
		}

		public override string Source
		{
			get
			{
				if (SystemObject)
				{
					return Global.GetString("-- WLM System Objects are not supported in this release");
				}
				else
				{
					return base.Source; 
				}
			}
		}

		/// <summary>
		/// Null when the node was built by the two-argument constructor.
		/// </summary>
		private readonly string m_WorkClassSetID;
		private static Sql sqlProperties;
		private static Sql sqlScript;
		private static Sql sqlWorkClasses;
		/// <summary>
		/// Matches the upper-case form of the Text alias in the script query.
		/// </summary>
		private static string sText = "TEXT";
		private static string sDB2ObjectType = "Work Class Set";
	}
}
