/*
 * Lists the tablespaces of one z/OS database as child nodes. The query binds the database name
 * taken from the path's Schema part, and a filter clause is inserted at its placeholder. Each
 * result row becomes a TablespaceTrl whose path carries the tablespace name and, on DB2ZOS, its
 * database. Results are wrapped in a FilterLiveCache, and the filter info type is chosen by
 * connection type.
 */
using System;
using System.Linq;

using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Cache;
using Quest.Toad.Filter;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Tablespace
{
	public sealed class TablespaceDBListSQLTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
	{
		#region SQL

		private static Sql sqlTablespaces;
		/// <summary>
		/// {{Filter}} marks where the filtered base inserts the filter condition; rows are trimmed
		/// of trailing blanks in SQL and sorted by name.
		/// </summary>
		private static string strTableSpaces_zOS =
		@"select SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(DbName) as DbName
			    from sysibm.systablespace
			   where DBName = ?
				{{Filter}} 
			order by Name
			for fetch only with UR";

		#endregion

		DB2ToadConnection m_DB2Connection;

		public TablespaceDBListSQLTrl(string trl,TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			m_DB2Connection = (DB2ToadConnection)conn;
            // The parsed path's Schema part is the database name bound to the DBName placeholder.
            Parameters = new object[] { parser.Schema };
			Sql = sqlTablespaces;
		}

		public TablespaceDBListSQLTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		public static void Init()
		{
			sqlTablespaces = new Sql(typeof(TablespaceDBListSQLTrl), "ShowDatabaseTablespaces", "All database tablespaces", strTableSpaces_zOS, "DB2ZOS", "8.1");
		}

		public override string Name
		{
			get
			{
				return DB2Captions.Tablespaces;
			}
		}

		/// <summary>
		/// Column 0 holds the tablespace name and column 1 its database. Outside DB2ZOS the schema
		/// is set to QUEST_SCHEMA_PLACE_HOLDER instead.
		/// </summary>
		protected override ITrl CreateTrl(FastData.FastRow row)
		{
			TrlParser tParse = new TrlParser(this);

			if (Connection.Type == "DB2ZOS")
			{
				tParse.Schema = row[1].ToString().TrimEnd();
			}
			else
			{
				tParse.Schema = "QUEST_SCHEMA_PLACE_HOLDER";
			}

			tParse.DatabaseObject = row[0].ToString().TrimEnd();

			return new TablespaceTrl(tParse.ToString(), Connection);
		}


		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return (int)Common.DB2Images.TablespaceFolder; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		/// <summary>
		/// Returns -1, so no state image is shown for this folder.
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlType Members

		public bool InSchema
		{
			get { return false; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get { return "121"; }
		}

		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion

		/// <summary>
		/// DB2 and DB2ZOS each get their own tablespace filter type; any other connection type
		/// defers to the base class.
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				if (Connection.Type == "DB2")
				{
					return typeof(Quest.Toad.DB2.Filter.TablespaceFilterInfoLUW);
				}
				else if (Connection.Type == "DB2ZOS")
				{
					return typeof(Quest.Toad.DB2.Filter.TablespaceFilterInfo);
				}
				else
				{
					return base.FilterInfoType;
				}
			}
		}

		protected override string FilterString
		{
			get
			{
				return base.FilterString;
			}
		}
	}
}
