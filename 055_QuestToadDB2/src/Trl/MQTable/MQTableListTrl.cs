/*
 * Lists the materialized query tables of a DB2 connection, either for one schema or for all
 * schemas, and turns each result row into a child MQTableTrl. Init fills two static Sql objects,
 * one schema-scoped and one for all schemas, each holding query texts keyed by connection type
 * ("DB2" or "DB2ZOS") and version. The constructor picks one of them according to whether the
 * parsed TRL carries a schema. For each returned row, CreateTrl builds the child location from the
 * first one or two columns, and on version 10 or later RcacControl reads the CONTROL column to
 * pass two flags on. The extra-column list and the filter-info type are chosen by the same
 * connection type strings.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2;
using Quest.Toad.Cache;
using Quest.Toad.Filter;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.MQTable
{
	public sealed class MQTableListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlListSource, ITrlHasColumnList, ITrlTypeExtended, ITrlExtraColumnsAvailable
	{
		/// <summary>The TRL type of the list (DB2ObjectTypeInfo.MQTable).</summary>
		public const string TYPE = DB2ObjectTypeInfo.MQTable;

		/// <summary>
		/// Builds the list location by joining the connection's TypeTrlPath, the literal "MQTABLE"
		/// segment and the schema name, then hands it to the parsing constructor. Because the
		/// chained constructor runs first, the TrlUtil.CheckStringIsNotTrl call on schemaName only
		/// happens after Sql and Description have already been set.
		/// </summary>
		public MQTableListTrl(IConnection conn, string schemaName)
			: this(TrlUtil.CombineLocation(conn.TypeTrlPath, "MQTABLE", schemaName), conn)
		{
			TrlUtil.CheckStringIsNotTrl(schemaName, conn);
		}

		public MQTableListTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			// A schema in the TRL selects the schema-scoped query, whose single ? placeholder
			// (TabSchema on "DB2", V.Creator on "DB2ZOS") is bound to Parameters[0]. With no
			// schema, the all-schemas query has no placeholder, so Parameters is not assigned
			// here.
			if (parser.Schema != null)
			{
				this.Parameters = new object[] {parser.Schema};
				this.Sql = sqlMQTablesList;
				this.Description = Global.GetString("MQ Tables {0}", parser.Schema);
			}
			else
			{
				this.Sql = sqlMQTablesListAll;
				this.Description = Global.GetString("MQ Tables");
			}
		}

		public MQTableListTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		/// <summary>
		/// Both query objects stay null until Init runs, and the constructors copy whatever the
		/// fields hold at that moment, so an instance created before Init gets a null Sql.
		/// </summary>
		private static Sql sqlMQTablesList;
		private static Sql sqlMQTablesListAll;

		public static void Init()
		{
			// Each Sql holds one text per connection type and version: "DB2" and "DB2ZOS" at 8.1
			// and 10.0. The first two select columns stay name then schema (TabName, TabSchema or
			// name, creator) because CreateTrl reads them by position, and the remaining order
			// lines up with the numbered extra columns. The Count(Start)/Count(End) pairs bracket
			// the select list and the ORDER BY, {{Filter}} follows the fixed predicates, and "for
			// fetch only with UR" makes the cursor read-only with uncommitted-read isolation.
			sqlMQTablesList = new Sql(
				typeof(MQTableListTrl),
				"ListMQTables",
				"List Materialized Query Tables",
				@"select {{Count(Start)}} TabName, TabSchema, 
       Definer, TBSpace, Index_TBSpace, Long_TBSpace, 
       Create_Time, 
       Stats_Time, 
       Type, 
       Refresh, 
       Const_Checked,
       Locksize, 
       DataCapture, 
       Volatile,
       Append_Mode,
       Compression, 
       DropRule, 
       Log_Attribute,
       Pctfree,
       Card,
       Remarks {{Count(End)}}
  from Syscat.Tables
 where TabSchema = ? and Type = 'S' {{Filter}} {{Count(Start)}}
 ORDER BY TABNAME {{Count(End)}} for fetch only with UR",
				"DB2",
				"8.1");
			
			// The schema-scoped z/OS text turns the one-letter catalog codes of Check, Type,
			// Refresh, Enable, Maintenance, Isolation, Auditing, ClusterType and RelCreated into
			// readable labels, falling back to the raw value for codes it does not name. The left
			// outer join keeps a view row even when no SysTables row matches, and the T columns
			// then come back null.
			sqlMQTablesList.Add(
				@"select {{Count(Start)}} sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator,
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       case Check when 'Y' then 'Yes with local semantic'
                  when 'C' then 'Yes with cascaded semantic'
		          when 'N' then 'No'  else check end, 
       sysibm.rtrim(PathSchemas) as pathschemas,
       case V.Type when 'M' then 'Materialized query table' 
		           when 'F' then 'SQL function'
		           when 'V' then 'View' else v.type end type,
       case Refresh when 'D' then 'Deferred refresh mode'
                    when ' ' then 'Not applicable' else refresh end, 
       case Enable when 'Y' then 'Enable' when 'N' then 'Disable' else enable end, 
       case Maintenance when 'S' then 'Maintained by system'
                        when 'U' then 'Maintained by user' else maintenance end, 
       Refresh_Time, 
       case Isolation when 'R' then 'RR (Repeatable read)'
                      when 'S' then 'CS (Cursor stability)'
	                  when 'T' then 'RS (Read stability)'
	                  when 'U' then 'UR (Uncommitted read)' else isolation end, 
       T.DataCapture, 
       case T.Auditing when 'A' then 'Audit all' when 'C' then 'Audit change' else 'Audit none' end, 
       Signature, 
       case T.ClusterType when 'Y' then 'Restrict' when '' then 'None' else t.clustertype end, 
       T.CreatedTS, T.AlteredTS, 
       case V.RelCreated when 'J' then 'Version 6' 
	                     when 'K' then 'Version 7'
		                 when 'L' then 'Version 8'
		                 when 'M' then 'Version 9'
		                 when 'N' then 'Unknown' else v.relcreated end, 
       V.App_Encoding_CCSID,
       T.Remarks {{Count(End)}}
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Type = 'M' and V.Creator = ? and V.SeqNo IN (0, 1) {{Filter}} {{Count(Start)}}
 ORDER BY NAME {{Count(End)}} for fetch only with UR", "DB2ZOS", "8.1");

			// The all-schemas object is created without a text, and all four of its variants are
			// added below. Its queries sort by schema then name, and its z/OS texts return the raw
			// codes rather than the labels used by the schema-scoped z/OS text.
			sqlMQTablesListAll = new Sql(
				typeof(MQTableListTrl),
				"ListAllMQTables",
				"List all MQ tables in the server instance");

			sqlMQTablesListAll.Add(
				@"select {{Count(Start)}} TabName, TabSchema, 
       Definer, TBSpace, Index_TBSpace, Long_TBSpace, 
       Create_Time, 
       Stats_Time, 
       Type, 
       Refresh, 
       Const_Checked,
       Locksize, 
       DataCapture, 
       Volatile,
       Append_Mode,
       Compression, 
       DropRule, 
       Log_Attribute,
       Pctfree,
       Card,
       Remarks {{Count(End)}}
  from Syscat.Tables
 where Type = 'S' {{Filter}} {{Count(Start)}}
 ORDER BY TabSchema, TabName {{Count(End)}} for fetch only with UR",
				"DB2",
				"8.1");
			
			sqlMQTablesListAll.Add(
				@"select {{Count(Start)}} sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator,
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       Check, 
       sysibm.rtrim(PathSchemas) as pathschemas,
       V.Type,
       Refresh,
       Enable,
       Maintenance,
       Refresh_Time,
       Isolation,
       T.DataCapture,
       T.Auditing,
       Signature,
       T.ClusterType,
       T.CreatedTS, T.AlteredTS,
       V.RelCreated, 
       V.App_Encoding_CCSID,
       T.Remarks {{Count(End)}}
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Type = 'M' and V.SeqNo IN (0, 1) {{Filter}} {{Count(Start)}}
 ORDER BY Creator, Name {{Count(End)}} for fetch only with UR", "DB2ZOS", "8.1");
			
			// The 10.0 variants repeat the 8.1 texts and append Control as the last column, which
			// RcacControl reads by name. Because it comes after Remarks, the positions of the
			// numbered extra columns do not shift.
			sqlMQTablesList.Add(
				@"select {{Count(Start)}} TabName, TabSchema, 
       Definer, TBSpace, Index_TBSpace, Long_TBSpace, 
       Create_Time, 
       Stats_Time, 
       Type , 
       Refresh, 
       Const_Checked,
       Locksize, 
       DataCapture, 
       Volatile,
       Append_Mode,
       Compression, 
       DropRule, 
       Log_Attribute,
       Pctfree,
       Card,
       Remarks,
       Control {{Count(End)}}
  from Syscat.Tables
 where TabSchema = ? and Type = 'S' {{Filter}} {{Count(Start)}}
 ORDER BY TABNAME {{Count(End)}} for fetch only with UR",
				"DB2",
				"10.0");

			sqlMQTablesList.Add(
				@"select {{Count(Start)}} sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator,
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       case Check when 'Y' then 'Yes with local semantic'
                  when 'C' then 'Yes with cascaded semantic'
		          when 'N' then 'No'  else check end, 
       sysibm.rtrim(PathSchemas) as pathschemas,
       case V.Type when 'M' then 'Materialized query table' 
		           when 'F' then 'SQL function'
		           when 'V' then 'View' else v.type end type,
       case Refresh when 'D' then 'Deferred refresh mode'
                    when ' ' then 'Not applicable' else refresh end, 
       case Enable when 'Y' then 'Enable' when 'N' then 'Disable' else enable end, 
       case Maintenance when 'S' then 'Maintained by system'
                        when 'U' then 'Maintained by user' else maintenance end, 
       Refresh_Time, 
       case Isolation when 'R' then 'RR (Repeatable read)'
                      when 'S' then 'CS (Cursor stability)'
	                  when 'T' then 'RS (Read stability)'
	                  when 'U' then 'UR (Uncommitted read)' else isolation end, 
       T.DataCapture, 
       case T.Auditing when 'A' then 'Audit all' when 'C' then 'Audit change' else 'Audit none' end, 
       Signature, 
       case T.ClusterType when 'Y' then 'Restrict' when '' then 'None' else t.clustertype end, 
       T.CreatedTS, T.AlteredTS, 
       case V.RelCreated when 'J' then 'Version 6' 
	                     when 'K' then 'Version 7'
		                 when 'L' then 'Version 8'
		                 when 'M' then 'Version 9'
		                 when 'N' then 'Unknown' else v.relcreated end, 
       V.App_Encoding_CCSID,
       T.Remarks,
       T.Control {{Count(End)}}
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Type = 'M' and V.Creator = ? and V.SeqNo IN (0, 1) {{Filter}} {{Count(Start)}}
 ORDER BY NAME {{Count(End)}} for fetch only with UR", "DB2ZOS", "10.0");

			sqlMQTablesListAll.Add(
				@"select {{Count(Start)}} TabName, TabSchema, 
       Definer, TBSpace, Index_TBSpace, Long_TBSpace, 
       Create_Time, 
       Stats_Time, 
       Type, 
       Refresh, 
       Const_Checked,
       Locksize, 
       DataCapture, 
       Volatile,
       Append_Mode,
       Compression, 
       DropRule, 
       Log_Attribute,
       Pctfree,
       Card,
       Remarks,
       Control {{Count(End)}}
  from Syscat.Tables
 where Type = 'S' {{Filter}} {{Count(Start)}}
 ORDER BY TabSchema, TabName {{Count(End)}} for fetch only with UR",
				"DB2",
				"10.0");
			
			sqlMQTablesListAll.Add(
				@"select {{Count(Start)}} sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator,
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       Check, 
       sysibm.rtrim(PathSchemas) as pathschemas,
       V.Type,
       Refresh,
       Enable,
       Maintenance,
       Refresh_Time,
       Isolation,
       T.DataCapture,
       T.Auditing,
       Signature,
       T.ClusterType,
       T.CreatedTS, T.AlteredTS,
       V.RelCreated, 
       V.App_Encoding_CCSID,
       T.Remarks,
       T.Control {{Count(End)}} 
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Type = 'M' and V.SeqNo IN (0, 1) {{Filter}} {{Count(Start)}}
 ORDER BY Creator, Name {{Count(End)}} for fetch only with UR", "DB2ZOS", "10.0");

		}

		public override string Name
		{
			get { return Global.GetString("MQ Tables"); }
		}

		/// <summary>
		/// Builds one child per result row. Example: in an all-schemas list with row[0] =
		/// "SALES_MQT   " and row[1] = "APP", the child location becomes Location +
		/// "/APP/SALES_MQT" (each part passed through TrlParser.Encode) and ShowSchema is set. A
		/// schema-scoped list only appends "/SALES_MQT".
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			if (row == null)
				throw new ArgumentNullException("row");

			MQTableTrl trl;
			bool RacActivated;
			bool CacActivated;

			// The flags are computed for every row, but only the version-10 constructors below
			// receive them.
			RcacControl(row, out RacActivated,out CacActivated);

			// The LUW texts return TabName without rtrim, so the value is trimmed of trailing
			// blanks here before it is encoded as a TRL segment.
			string tableName = TrlParser.Encode(row[0].ToString().TrimEnd());
			
			// No schema in the parsed TRL means this is the all-schemas list, whose location has
			// no schema segment, so the schema from row[1] is inserted.
			if(Parser.Schema == null)
			{
				if (Connection.Version >= Constants.Versions.V10)
				{
					trl = new MQTableTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + tableName, RacActivated, CacActivated, Connection);
				}
				else
				{
					trl = new MQTableTrl(Location + "/" + TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" + tableName, Connection);
				}
				trl.ShowSchema = true;
			}
			else
			{
				if (Connection.Version >= Constants.Versions.V10)
				{
					trl = new MQTableTrl(Location + "/" + tableName, RacActivated, CacActivated, Connection);
				}
				else
				{
					trl = new MQTableTrl(Location + "/" + tableName, Connection);
				}
			}
			return trl;
		}

		/// <summary>
		/// Maps the CONTROL column to the two flags: "B" sets both, "C" sets only CacActivated and
		/// "R" sets only RacActivated. Any other value, or a connection older than version 10,
		/// leaves both false. Only the 10.0 query variants select the column, which is why the read
		/// sits behind a version test.
		/// </summary>
		private void RcacControl(FastRow row, out bool RacActivated, out bool CacActivated)
		{
			RacActivated = false;
			CacActivated = false;

			if (Connection.Version >= Constants.Versions.V10)
			{
				string type = (string)row["TYPE"];
				string control = row["CONTROL"].ToString();
				if (control != null)
				{
					switch (control)
					{
						case "B":
							RacActivated = true;
							CacActivated = true;
							return;
						case "C":
							RacActivated = false;
							CacActivated = true;
							return;
						case "R":
							RacActivated = true;
							CacActivated = false;
							return;
					}
				}
				RacActivated = false;
				CacActivated = false;
			}

		}

		#region ITrlImages Members

		//ITrlImages
		public int ImageIndex
		{
			get { return 277; }
		}

		//ITrlImages
		public int SelectedImageIndex
		{
			// Reuses ImageIndex, so the node shows the same image whether or not it is selected.
			get { return ImageIndex; }
		}

		//ITrlImages
		public int StateImageIndex
		{
			get { return -1; }
		}

		#endregion

		#region ITrlHelpTopic Members

		//ITrlHelpTopic
		public string HelpTopic
		{
			get { return "55"; }
		}

		//ITrlHelpTopic
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion
		
		/// <summary>
		/// Picks the filter-info type from the connection type string: "DB2ZOS" and "DB2" each get
		/// their own MQ table filter info type, and any other type falls back to the base class
		/// choice.
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				if (this.Connection.Type == "DB2ZOS")
				{
					return typeof(Quest.Toad.DB2.Filter.MQTableFilterInfoZOS);
				}
				else if (this.Connection.Type == "DB2")
				{
					return typeof(Quest.Toad.DB2.Filter.MQTableFilterInfoLUW);
				}
				else
					return base.FilterInfoType;
			}
		}

		/// <summary>
		/// Wraps the fetched data in a FilterLiveCache bound to this list instead of returning it
		/// unchanged.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}

		#region ITrlListSource Members

		public bool Sources
		{
			get { return true; }
		}

		#endregion

		#region ITrlTypeExtended Members

		/// <summary>
		/// Returns the same localized "MQ Tables" text as Name.
		/// </summary>
		public string Caption
		{
			get { return Name; }
		}

		public string DeeperTrlLocation
		{
			get { return null; }
		}

		public bool HasColumnList
		{
			get { return true; }//every trl supports columns
		}

		/// <summary>
		/// Returns true for any schema, including null, since the argument is not read.
		/// </summary>
		public bool AvailableInSchema(string schema)
		{
			return true;
		}

		public bool SupportsAllSchemas
		{
			get
			{
				return true;
			}
		}
		public bool InSchema
		{
			get
			{
				return true;
			}
			
		}
		public string ParentDescription
		{
			get
			{
				return null;
			}
			
		}
		public string SubFolder
		{
			get
			{
				return null;
			}
			
		}
		#endregion
		public bool SupportsColumnCategories
		{
			get { return false; }
		}
		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Builds a fresh list on every get. The second argument of each SimpleExtraColumn equals
		/// the zero-based position of that column in the matching list query; for example, "1" is
		/// TabSchema on "DB2" and Creator on "DB2ZOS", so the numbers and the select lists must be
		/// kept in step. The CONTROL column is never offered, and a connection of any other type
		/// gets an empty list.
		/// </summary>
		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> list = new List<TrlExtraColumn>();

				if (Connection.Type == "DB2")
				{
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Schema, "1", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Definer, "2", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Tablespace, "3", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.IndexTablespace, "4", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.LongTablespace, "5", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Created, "6", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.StatisticsTime, "7", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Type, "8", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Refresh, "9", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.ConstraintsChecked, "10", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.LockSize, "11", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.DataCapture, "12", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Volatile, "13", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.AppendMode, "14", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Compression, "15", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.DropRule, "16", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.LogAttribute, "17", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.PctFree, "18", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Cardinality, "19", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Remarks, "20", false));
				}
				else if (Connection.Type == "DB2ZOS")
				{
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Owner, "1", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Tablespace, "2", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Database, "3", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.CreatedBy, "4", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.CheckOption, "5", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.PathSchemas, "6", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Type, "7", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Refresh, "8", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.QueryOptimization, "9", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.MaintenanceMode, "10", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.RefreshTime, "11", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Isolation, "12", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.DataCapture, "13", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Auditing, "14", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Signature, "15", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.DropRule, "16", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Created, "17", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Altered, "18", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.DB2RelaseWhenCreated, "19", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.ApplicationEncodingScheme, "20", false));
					list.Add(new SimpleExtraColumn(DB2.DB.DB2Captions.Remarks, "21", false));
				}

				return list;
			}
		}
		#endregion ITrlExtraColumnsAvailable Memebers
	}
}
