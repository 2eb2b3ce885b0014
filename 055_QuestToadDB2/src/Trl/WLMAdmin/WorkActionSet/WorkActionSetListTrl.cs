/*
 * Lists the DB2 work action sets read from SYSCAT.WORKACTIONSETS as a filterable tree node, with
 * one WorkActionSetTrl child built for each returned row. Init must run before any instance is
 * built, because the constructor copies the static sqlList query into Sql. Each child is addressed
 * by a URI made of this node's Location, a fixed schema placeholder and the encoded set name, and
 * it receives that row's work class set ID and action set ID. The extra column choices point at
 * the query's columns by their zero-based position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Doc;
using Quest.Toad.Trl;
using Quest.Toad.Cache;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.WLMAdmin.WorkActionSet
{
	public sealed class WorkActionSetListTrl : DB2FilteredSqlTrl, ITrlImages, 
		ITrlHelpTopic, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType
	{
		/// <summary>
		/// Description shows the object type in upper case, WORK ACTION SETS, while Name keeps the
		/// mixed-case form.
		/// </summary>
		public WorkActionSetListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			this.Sql = sqlList;
			this.Description = Util.Global.GetString("{0}", sDB2ObjectType.ToUpper());
		}

		public WorkActionSetListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		public override string Name
		{
			get
			{
				return Util.Global.GetString("{0}", sDB2ObjectType);
			}
		}

		public static void Init()
		{
			// this is for 9.5 but it will blow off with syntax error if run against 9.1.x
			sqlList = new Toad.Db.Sql(typeof(WorkActionSetListTrl),
 "ListWorkActionSet",
 "ListWorkActionSet",
 "SELECT SYSIBM.RTRIM(W.ACTIONSETNAME) AS NAME, SYSIBM.RTRIM(W.WORKCLASSSETNAME) AS WORKCLASSSETNAME, W.ENABLED, \r\n" +
 "                              W.OBJECTTYPE, SYSIBM.RTRIM(W.OBJECTNAME) AS OBJECTNAME, W.CREATE_TIME, W.ALTER_TIME, W.REMARKS, W.ACTIONSETID, W.WORKCLASSSETID\r\n" +
 "                              FROM SYSCAT.WORKACTIONSETS W\r\n" +
 "                              ORDER BY NAME\r\n" +
 "                              FOR READ ONLY WITH UR", "DB2", "9.5");
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// Column 0 is the right-trimmed NAME; it is trimmed again and passed through
			// TrlParser.Encode before it becomes the last URI segment, so a set named ACT1 gives a
			// URI ending in QUEST_SCHEMA_PLACE_HOLDER followed by the encoded ACT1.
			string uri = string.Format("{0}/{1}/{2}", this.Location, "QUEST_SCHEMA_PLACE_HOLDER", TrlParser.Encode(row[0].ToString().TrimEnd()));
			// Index 9 is WORKCLASSSETID and index 8 is ACTIONSETID in the SELECT list, so any
			// reordering of the query columns has to be matched here.
			WorkActionSetTrl workActionSetTrl = new WorkActionSetTrl(uri, this.Connection, row[9].ToString(), row[8].ToString());
			// Work action sets are not schema objects (InSchema is false), so the child is told
			// not to show a schema.
			workActionSetTrl.ShowSchema = false;
			return workActionSetTrl;
		}

		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}

		public override Type FilterInfoType
		{
			get
			{
				return base.FilterInfoType;
			}
		}

		public int ImageIndex
		{
			get
			{
				return 702;
			}
		}

		public int SelectedImageIndex
		{
			get
			{
				return ImageIndex;
			}
		}

		public int StateImageIndex
		{
			get
			{
				return -1;
			}
		}

		public string HelpTopic
		{
			get
			{
				return "150";
			}
		}

		public string HelpFile
		{
			get
			{
				return "TS90.chm";
			}
		}

		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		public bool SupportsAllSchemas
		{
			get
			{
				return false;
			}
		}

		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// Each second argument is a column position in the SELECT list, for example "2" is
				// ENABLED and "7" is REMARKS; position 0 (the name) and the two ID columns are not
				// offered.
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
				columns.Add(new SimpleExtraColumn(Global.GetString("Enabled"), "2", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Work Class Set Name"), "1", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Object Type"), "3", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Object Name"), "4", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Create Time"), "5", false));
				columns.Add(new SimpleExtraColumn(Global.GetString("Alter Time"), "6", false));
				columns.Add(new SimpleExtraColumn(GlobalString.Remarks, "7", false));
				return columns;
			}
		}

		public bool InSchema
		{
			get
			{
				return false;
			}
		}

		public string ParentDescription
		{
			get
			{
				return "WLM Administration";
			}
		}

		public string SubFolder
		{
			get
			{
				return null;
			}
		}

		public bool SupportsColumnCategories
		{
			get
			{
				return false;
			}
		}

		private static string sDB2ObjectType = "Work Action Sets";
		private static Sql sqlList;
	}
}
