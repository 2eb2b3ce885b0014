/*
 * Builds the browser node that lists tables, either for one schema or for every schema on the
 * server. It picks a query by version and privilege and turns each result row into a table node.
 * Init registers all query texts and must run before a node is created, since the constructor
 * reads the registered Sql objects and ListAllTablesSql is null until then. Each row's owner and
 * name become the child node's location, and its type columns pick the child's image kind. The
 * remaining members answer the browser's questions about images, help, filters and extra columns
 * with fixed values.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quest.Toad.Trl;
using Quest.Toad.Db;

using Quest.Toad.Oracle.Filter;
using Quest.Toad.Cache;
using Quest.Toad.Oracle.Common;
using Quest.FastData;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle.Trl.Tables
{
	public class TableListTrl : FilteredSqlTrl, ITrlImages, ITrlHelpTopic, ITrlHasColumnList, ITrlExtraColumnsAvailable, ITrlTypeExtended
	{
		/// <summary>
		/// The per-schema 10.0 texts select the real Dropped column, while the 8.1 texts select a
		/// constant blank under that name. Rows from an 8.1 text therefore never produce the
		/// DROPPED node type.
		/// </summary>
		public static void Init()
		{
			CommonSql.ListTables.Add(NonDbaTableSql, "Oracle", "8.1", "NONDBA");
			CommonSql.ListTables.Add(DbaTableSql, "Oracle", "8.1", "DBA");
			CommonSql.ListTables.Add(NonDbaTableSql10, "Oracle", "10.0", "NONDBA");
            CommonSql.ListTables.Add(dbaTablesSql10, "Oracle", "10.0", "DBA");
            
            // Created here rather than in a field initializer, so the all-schemas query exists
            // only after Init has run.
            ListAllTablesSql = new Sql(typeof(TableListTrl), "ListAllTables", "List all tables in the server instance");

            // Unlike the per-schema texts, this one has no owner parameter and sorts by owner then
            // name, so rows from all schemas come out grouped by owner. type1 joins a label for
            // each trait and falls back to 'Standard' when every part is null. For example, a
            // temporary table with no IOT type, cluster or object type gets 'Temporary ', because
            // Oracle treats the empty LTRIM and TRIM results as null. is_External is 'YES' only
            // when buffer_pool and iot_type are null and partitioned is 'NO', which makes the
            // concatenation exactly 'xNOx'.
            ListAllTablesSql.Add("SELECT {{Count(Start)}}tabs.table_name,\r\ntabs.owner,\r\ntabs.cluster_name,\r\npartitioned,\r\niot_type \"Iot_Type\",\r\nTEMPORARY,\r\ntable_type,\r\ntable_type_owner,\r\ntablespace_name,\r\nNESTED,\r\nlast_analyzed,\r\ndropped,\r\nNVL (\r\nDECODE (Temporary, 'Y', 'Temporary ')\r\n|| DECODE (Partitioned, 'YES', 'Partitioned ')\r\n|| LTRIM (NVL (IOT_Type, ' ') || ' ')\r\n|| DECODE (Nested, 'YES', 'Nested ')\r\n|| DECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'External '\r\n)\r\n|| TRIM (\r\nDECODE (NVL (cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')\r\n)\r\n|| TRIM (DECODE (NVL (table_type, 'xYx'), 'xYx', ' ', 'Object')),\r\n'Standard'\r\n)\r\ntype1,\r\nDECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'YES',\r\n'NO'\r\n)\r\nis_External {{Count(End)}}\r\nFROM   sys.DBA_ALL_TABLES tabs\r\nWHERE   (iot_type IS NULL OR iot_type = 'IOT')\n {{Filter}}{{Count(Start)}}ORDER BY   tabs.owner, tabs.table_name {{Count(End)}}", "Oracle", "10.0", "DBA");
            ListAllTablesSql.Add("SELECT {{Count(Start)}}tabs.table_name,\r\ntabs.owner,\r\ntabs.cluster_name,\r\npartitioned,\r\niot_type \"Iot_Type\",\r\nTEMPORARY,\r\ntable_type,\r\ntable_type_owner,\r\ntablespace_name,\r\nNESTED,\r\nlast_analyzed,\r\ndropped,\r\nNVL (\r\nDECODE (Temporary, 'Y', 'Temporary ')\r\n|| DECODE (Partitioned, 'YES', 'Partitioned ')\r\n|| LTRIM (NVL (IOT_Type, ' ') || ' ')\r\n|| DECODE (Nested, 'YES', 'Nested ')\r\n|| DECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'External '\r\n)\r\n|| TRIM (\r\nDECODE (NVL (cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')\r\n)\r\n|| TRIM (DECODE (NVL (table_type, 'xYx'), 'xYx', ' ', 'Object')),\r\n'Standard'\r\n)\r\ntype1,\r\nDECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'YES',\r\n'NO'\r\n)\r\nis_External {{Count(End)}}\r\nFROM   sys.ALL_ALL_TABLES tabs\r\nWHERE   (iot_type IS NULL OR iot_type = 'IOT')\n {{Filter}}{{Count(Start)}}ORDER BY   tabs.owner, tabs.table_name {{Count(End)}}", "Oracle", "10.0", "NONDBA");
            // The 8.1 all-schemas texts match the 10.0 ones except that they leave out the dropped
            // column altogether.
            ListAllTablesSql.Add("SELECT {{Count(Start)}}tabs.table_name,\r\ntabs.owner,\r\ntabs.cluster_name,\r\npartitioned,\r\niot_type \"Iot_Type\",\r\nTEMPORARY,\r\ntable_type,\r\ntable_type_owner,\r\ntablespace_name,\r\nNESTED,\r\nlast_analyzed,\r\nNVL (\r\nDECODE (Temporary, 'Y', 'Temporary ')\r\n|| DECODE (Partitioned, 'YES', 'Partitioned ')\r\n|| LTRIM (NVL (IOT_Type, ' ') || ' ')\r\n|| DECODE (Nested, 'YES', 'Nested ')\r\n|| DECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'External '\r\n)\r\n|| TRIM (\r\nDECODE (NVL (cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')\r\n)\r\n|| TRIM (DECODE (NVL (table_type, 'xYx'), 'xYx', ' ', 'Object')),\r\n'Standard'\r\n)\r\ntype1,\r\nDECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'YES',\r\n'NO'\r\n)\r\nis_External {{Count(End)}}\r\nFROM   sys.DBA_ALL_TABLES tabs\r\nWHERE   (iot_type IS NULL OR iot_type = 'IOT')\n {{Filter}}{{Count(Start)}}ORDER BY   tabs.owner, tabs.table_name {{Count(End)}}", "Oracle", "8.1", "DBA");
            ListAllTablesSql.Add("SELECT {{Count(Start)}}tabs.table_name,\r\ntabs.owner,\r\ntabs.cluster_name,\r\npartitioned,\r\niot_type \"Iot_Type\",\r\nTEMPORARY,\r\ntable_type,\r\ntable_type_owner,\r\ntablespace_name,\r\nNESTED,\r\nlast_analyzed,\r\nNVL (\r\nDECODE (Temporary, 'Y', 'Temporary ')\r\n|| DECODE (Partitioned, 'YES', 'Partitioned ')\r\n|| LTRIM (NVL (IOT_Type, ' ') || ' ')\r\n|| DECODE (Nested, 'YES', 'Nested ')\r\n|| DECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'External '\r\n)\r\n|| TRIM (\r\nDECODE (NVL (cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')\r\n)\r\n|| TRIM (DECODE (NVL (table_type, 'xYx'), 'xYx', ' ', 'Object')),\r\n'Standard'\r\n)\r\ntype1,\r\nDECODE (\r\nNVL (buffer_pool, 'x')\r\n|| UPPER (partitioned)\r\n|| NVL (iot_type, 'x'),\r\n'xNOx',\r\n'YES',\r\n'NO'\r\n)\r\nis_External {{Count(End)}}\r\nFROM   sys.ALL_ALL_TABLES tabs\r\nWHERE   (iot_type IS NULL OR iot_type = 'IOT')\n {{Filter}}{{Count(Start)}}ORDER BY   tabs.owner, tabs.table_name {{Count(End)}}", "Oracle", "8.1", "NONDBA");
            
        }

        /// <summary>
        /// Stays null until Init runs, and the all-schemas constructor path assigns it as is.
        /// </summary>
        private static Sql ListAllTablesSql;

	    public override Type FilterInfoType
	    {
	        get { return typeof (TableFilterInfo); }
	    }

	    public TableListTrl(string location, IConnection conn) :
			base(location, conn)
		{
			// With a schema, the shared per-schema query binds it to :f1 and the node caption
			// names the schema. Without one, the all-schemas query runs with no parameters and
			// each row carries its own owner, which CreateTrl then uses.
			if (Parser.Schema != null)
			{
                Sql = CommonSql.ListTables;
                Parameters = new object[] { Parser.Schema };
				Description = Global.GetString("Tables {0}", Parser.Schema);
				Name = Global.GetString("Tables");
			}
			else
			{
				Sql = ListAllTablesSql;
				Description = GlobalString.Tables;
			}

		}

		/// <summary>
		/// Per-schema text for DBA connections on 10.0 and later. It reads sys.DBA_ALL_TABLES for
		/// owner :f1 and returns the real Dropped column. The iot_type condition keeps ordinary
		/// tables and IOTs and drops rows with any other iot_type value.
		/// </summary>
		static string dbaTablesSql10 =
			String.Concat(
			"Select {{Count(Start)}} tabs.table_name, tabs.owner, tabs.cluster_name\r\n" +
"        , partitioned, iot_type Iot_Type\r\n" +
"        , TEMPORARY, table_type, table_type_owner\r\n" +
"        , tablespace_name\r\n" +
"        , NESTED\r\n" +
"        , last_analyzed\r\n" +
"        , Dropped \r\n" +
"        , nvl( \r\n" +
"\t\t          decode(Temporary, 'Y', 'Temporary ') || \r\n" +
"              decode(Partitioned, 'YES', 'Partitioned ') || \r\n" +
"\t\t          ltrim(nvl(IOT_Type, ' ') || ' ') ||\r\n" +
"\t\t          decode (Nested, 'YES', 'Nested ') || \r\n" +
"\t\t          decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'External ') || \r\n" +
"\t\t          trim(decode(nvl(cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')) ||\r\n" +
"\t\t          trim(decode(nvl(table_type, 'xYx'), 'xYx', ' ', 'Object'))\t\r\n" +
"\t\t          , 'Standard') type1\r\n" +
"\r\n" +
"        , decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'YES', 'NO') is_External {{Count(End)}}\r\n" +
"        from sys.DBA_ALL_TABLES tabs\r\n" +
"        where tabs.owner = :f1 and (iot_type IS NULL OR iot_type = 'IOT') {{Filter}}\r\n" +
"         {{Count(Start)}} order by tabs.table_name {{Count(End)}}"
			);

		/// <summary>
		/// DBA text for 8.1. It has the same shape as the 10.0 one but selects a single blank as
		/// Dropped, keeping the column list the same size and order.
		/// </summary>
		static string DbaTableSql =
			String.Concat(
			"Select {{Count(Start)}} tabs.table_name, tabs.owner, tabs.cluster_name\r\n" +
 "         , partitioned, iot_type \"Iot_Type\"\r\n" +
 "         , TEMPORARY, table_type, table_type_owner \r\n" +
 "         , tablespace_name\r\n" +
 "         , NESTED \r\n" +
 "         , last_analyzed\r\n" +
 "         , ' ' Dropped\r\n" +
 "          , nvl( \r\n" +
 "\t\t          decode(Temporary, 'Y', 'Temporary ') || \r\n" +
 "              decode(Partitioned, 'YES', 'Partitioned ') || \r\n" +
 "\t\t          ltrim(nvl(IOT_Type, ' ') || ' ') ||\r\n" +
 "\t\t          decode (Nested, 'YES', 'Nested ') || \r\n" +
 "\t\t          decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'External ') || \r\n" +
 "\t\t          trim(decode(nvl(cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')) ||\r\n" +
 "\t\t          trim(decode(nvl(table_type, 'xYx'), 'xYx', ' ', 'Object'))\t\r\n" +
 "\t\t          , 'Standard') type1\r\n" +
 "          \r\n" +
  "  \t\t  , decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'YES', 'NO') is_External {{Count(End)}}\r\n" +
 "      from sys.DBA_ALL_TABLES tabs\r\n" +
 "      where tabs.owner = :f1 and (iot_type IS NULL OR iot_type = 'IOT') {{Filter}}\r\n" +
  "  \t\t {{Count(Start)}} order by tabs.table_name {{Count(End)}}"
			);

		/// <summary>
		/// Non-DBA text for 8.1. It reads sys.ALL_ALL_TABLES, which covers only tables the
		/// connected user can access, and returns a blank Dropped.
		/// </summary>
		static string NonDbaTableSql = String.Concat(
			"Select {{Count(Start)}} tabs.table_name, tabs.owner, tabs.cluster_name\r\n" +
"       , partitioned, iot_type \"Iot_Type\"\r\n" +
"       , TEMPORARY, table_type, table_type_owner \r\n" +
"       , tablespace_name\r\n" +
"       , NESTED \r\n" +
"       , last_analyzed\r\n" +
"       , ' ' Dropped \r\n" +
", nvl( \r\n" +
"\t\t                                      decode(Temporary, 'Y', 'Temporary ') || \r\n" +
"                                          decode(Partitioned, 'YES', 'Partitioned ') || \r\n" +
"\t\t                                      ltrim(nvl(IOT_Type, ' ') || ' ') ||\r\n" +
"\t\t                                      decode (Nested, 'YES', 'Nested ') || \r\n" +
"\t\t                                      decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'External ') || \r\n" +
"\t\t                                      trim(decode(nvl(cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')) ||\r\n" +
"\t\t                                      trim(decode(nvl(table_type, 'xYx'), 'xYx', ' ', 'Object'))\t\r\n" +
"\t\t                                      , 'Standard') type1          , decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'YES', 'NO') is_External {{Count(End)}}\r\n" +
"from sys.ALL_ALL_TABLES tabs\r\n" +
"where tabs.owner = :f1 and (iot_type IS NULL OR iot_type = 'IOT')\n" +
" {{Filter}} {{Count(Start)}} order by tabs.table_name {{Count(End)}}"
			);

		/// <summary>
		/// Non-DBA text for 10.0 and later: as above, but with the real Dropped column.
		/// </summary>
		static string NonDbaTableSql10 = String.Concat(
			"Select {{Count(Start)}} tabs.table_name, tabs.owner, tabs.cluster_name\r\n" +
"       , partitioned, iot_type \"Iot_Type\"\r\n" +
"       , TEMPORARY, table_type, table_type_owner \r\n" +
"       , tablespace_name\r\n" +
"       , NESTED \r\n" +
"       , last_analyzed\r\n" +
"       , Dropped \r\n" +
", nvl( \r\n" +
"\t\t                                  decode(Temporary, 'Y', 'Temporary ') || \r\n" +
"                                      decode(Partitioned, 'YES', 'Partitioned ') || \r\n" +
"\t\t                                  ltrim(nvl(IOT_Type, ' ') || ' ') ||\r\n" +
"\t\t                                  decode (Nested, 'YES', 'Nested ') || \r\n" +
"\t\t                                  decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'External ') || \r\n" +
"\t\t                                  trim(decode(nvl(cluster_name, 'xYx'), 'xYx', ' ', 'Cluster ')) ||\r\n" +
"\t\t                                  trim(decode(nvl(table_type, 'xYx'), 'xYx', ' ', 'Object'))\t\r\n" +
"\t\t                                  , 'Standard') type1          , decode(nvl(buffer_pool, 'x') || upper(partitioned) || nvl(iot_type, 'x'), 'xNOx', 'YES', 'NO') is_External {{Count(End)}}\r\n" +
"from sys.ALL_ALL_TABLES tabs\r\n" +
"where tabs.owner = :f1 and (iot_type IS NULL OR iot_type = 'IOT')\n" +
" {{Filter}} {{Count(Start)}} order by tabs.table_name {{Count(End)}}"
			);

		/// <summary>
		/// Called for each result row to make the child node. In all-schemas mode the child
		/// location appends the owner (column 1) and then the table name (column 0), each trimmed
		/// of trailing blanks and encoded, and ShowSchema is set. For example, owner HR and table
		/// EMPLOYEES give Location + "/" + Encode("HR") + "/" + Encode("EMPLOYEES"). In per-schema
		/// mode the location already names the schema, so only the encoded name is added,
		/// untrimmed. Both branches pass the image kind from GetTableTypeForImage.
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
            TableTrl tTrl = ((Parser.Schema == null))?
                (TableTrl)  
                new TableTrl(Location + "/" +
					TrlParser.Encode(row[1].ToString().TrimEnd()) + "/" +					
					TrlParser.Encode(row[0].ToString().TrimEnd()),
                    Connection, GetTableTypeForImage(row)) { ShowSchema = true }:
                new TableTrl(Location + "/" +
					TrlParser.Encode(row[0]), Connection, GetTableTypeForImage(row));

            return tTrl;
		}

		/// <summary>
		/// Returns the localized 'Tables' caption in both modes.
		/// </summary>
		public override string Name
		{
			get
			{
				return GlobalString.Tables;
			}
		}

	    /// <summary>
	    /// Scans the row's columns in result order and lets each matching column overwrite the
	    /// kind, so the last match wins. Columns missing from the query are never looked at, and
	    /// with no match the default STANDARD stays. For example, a temporary table that also has
	    /// an object type first becomes TEMP at the TEMPORARY column and then OBJECT at the later
	    /// TABLE_TYPE column. An IS_EXTERNAL value of 'YES', selected after the other type columns,
	    /// ends as EXTERNAL whatever came before.
	    /// </summary>
	    protected string GetTableTypeForImage(FastRow row)
        {
            string nodeType = "STANDARD";

            foreach (FastColumn col in row.Table.Columns)
            {
                switch (col.ColumnName)
                {
                    case "IOT_TYPE":
                        // Any non-empty IOT type counts, though the queries only let 'IOT' or null
                        // through.
                        if (!String.IsNullOrEmpty(row["IOT_TYPE"].ToString())) nodeType = "IOT";
                        break;
                    case "TEMPORARY":
                        if (row["TEMPORARY"].ToString() == "Y") nodeType = "TEMP";
                        break;
                    case "PARTITIONED":
                        if (row["PARTITIONED"].ToString() == "YES") nodeType = "PARTITIONED";
                        break;
                    case "NESTED":
                        if (row["NESTED"].ToString() == "YES") nodeType = "NESTED";
                        break;
                    case "DROPPED":
                        if (row["DROPPED"].ToString() == "YES") nodeType = "DROPPED";
                        break;
                    case "IS_EXTERNAL":
                        if (row["IS_EXTERNAL"].ToString() == "YES") nodeType = "EXTERNAL";
                        break;
                    case "CLUSTER_NAME":
                        if (row["CLUSTER_NAME"] != null && !String.IsNullOrEmpty(row["CLUSTER_NAME"].ToString()))
                            nodeType = "CLUSTERED";
                        break;
                    case "TABLE_TYPE":
                        if (!String.IsNullOrEmpty(row["TABLE_TYPE"].ToString())) nodeType = "OBJECT";
                        break;
                }

            }
            return nodeType;
        }
		
		#region ITrlImages Members

		/// <summary>
		/// SelectedImageIndex reuses this value, so the folder icon does not change when the node
		/// is selected.
		/// </summary>
		public int ImageIndex
		{
			get { return 111; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}
		#endregion

		#region ITrlHelpTopic Members

		public string HelpTopic
		{
			get
			{
				return "Database_Browser\\Database_Browser.htm";				
			}
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}

		#endregion
		#region ITrlHasColumnList Members

		public bool HasColumnList
		{
			get { return true; }
		}

		#endregion

		#region ITrlExtraColumnsAvailable Members

		/// <summary>
		/// Builds a fresh list on every read, so callers may change it without affecting later
		/// reads. The two entries offer the localized Type and Last Analyzed columns.
		/// </summary>
		public virtual List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> list = new List<TrlExtraColumn>();
				list.Add(new SimpleExtraColumn(Global.GetString("Type"), "12", false));
				list.Add(new SimpleExtraColumn(Global.GetString("Last Analyzed"), "10", false));
				return list;
			}

		}

		/// <summary>
		/// Answers true for every schema, and SupportsAllSchemas is also true, which matches the
		/// constructor's all-schemas path.
		/// </summary>
		public bool AvailableInSchema(string schema)
		{
			return true;
		}
	
		public bool SupportsAllSchemas { get { return true; } }

		public bool InSchema
		{
			get { return true; }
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
		


		#region ITrlExtraColumnsAvailable Members

		public bool SupportsColumnCategories
		{
			get { return false; }
		}

		#endregion
	}
}
