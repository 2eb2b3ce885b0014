/*
 * Lists DB2 schema names as child nodes, choosing one catalog query per connection and, when the
 * connection supports type-specific schema lists, per object type named in the parsed trl. Init
 * must run before any instance is built, because the constructor only reads the static Sql fields
 * that Init fills; until then every case that reads one of those fields assigns null. After each
 * query finishes, a QueryDone handler adjusts the SCHEMANAME column, and each row becomes a
 * SchemaTrl child named by its first column. The dataset-template list first checks that the
 * connection supports templates and returns an empty list if it does not.
 */
using System.Drawing;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Filter;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl
{
	/// <summary>
	/// Filters use SchemaFilterInfo, and results are wrapped in a FilterLiveCache bound to this
	/// trl.
	/// </summary>
	public sealed class SchemaListTrl : DB2FilteredSqlTrl, ITrlImages, ITrlType, ITrlHelpTopic
	{
		/// <summary>
		/// The type-specific queries are filled by Init and shared by every instance; each one
		/// holds only a "DB2ZOS" text at "8.1".
		/// </summary>
		private static Sql schemaTableListSql;
		private static Sql schemaRoutineListSql;
		private static Sql schemaDatatypeListSql;
		private static Sql schemaTriggerListSql;
		private static Sql schemaSequenceListSql;
		private static Sql schemaIndexListSql;
		private static Sql schemaSynonymListSql;
		private static Sql schemaStogroupListSql;
		private static Sql schemaViewListSql;
		private static Sql schemaPlanListSql;
		private static Sql schemaPackageListSql;
		private static Sql schemaUserListSql;
		private static Sql schemaDatasetTemplateListSql;
		private static Sql schemaNonSchemaObjectListSql;

		// Indicates whether dataset template support must be checked before listing
		private bool m_checkcomps = false;

		/// <summary>
		/// Each type-specific query puts the distinct trimmed schema or creator column of one
		/// catalog table in a CTE, so the outer query and its {{Filter}} text see a single column
		/// named schemaname.
		/// </summary>
		private const string strZ_OS_TableSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(creator) AS SchemaName FROM SYSIBM.SYSTABLES) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_DatatypeSchemaList = "with cte as (SELECT  distinct sysibm.rtrim(schema) as schemaname FROM SYSIBM.SYSDATATYPES) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_RoutineSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(SCHEMA) AS schemaname FROM SYSIBM.SYSROUTINES) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_TriggerSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(SCHEMA) AS schemaname FROM SYSIBM.SYSTRIGGERS) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_SequenceSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(SCHEMA) AS schemaname FROM SYSIBM.SYSSEQUENCES) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_IndexSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATOR) AS schemaname FROM SYSIBM.SYSINDEXES) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_SynonymSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATOR) AS schemaname FROM SYSIBM.SYSSYNONYMS) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_StogroupSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATOR) AS schemaname FROM SYSIBM.SYSSTOGROUP) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_ViewSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATOR) AS schemaname  FROM SYSIBM.SYSVIEWS) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_PlanSchemaList = "with cte as (SELECT  distinct SYSIBM.RTRIM(CREATOR) AS schemaname FROM SYSIBM.SYSPLAN) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		private const string strZ_OS_PackageSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATOR) AS schemaname FROM SYSIBM.SYSPACKAGE) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		/// <summary>
		/// The user list reads GRANTEE values from SYSUSERAUTH instead of a schema or creator
		/// column.
		/// </summary>
		private const string strZ_OS_UserSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(GRANTEE) AS schemaname FROM SYSIBM.SYSUSERAUTH) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		/// <summary>
		/// Returns a single row, the CURRENT SQLID, for object types that do not live in a schema;
		/// a filter can still remove that row and leave an empty list.
		/// </summary>
		private const string strZ_OS_NonSchemaObjectList = "with cte as (select current sqlid as schemaname from sysibm.sysdummy1) select schemaname from cte {{Filter}} for fetch only with ur";


		/// <summary>
		/// UNION removes duplicates across the catalog tables, so a schema used by several object
		/// kinds appears once; the '*' entry of SYSSCHEMAAUTH is excluded.
		/// </summary>
		private const string strZ_OS_SchemaList = @"With Schemas (SchemaName) as ( SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA FROM SYSIBM.SYSDATATYPES 
    UNION SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA FROM SYSIBM.SYSROUTINES
    UNION SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA FROM SYSIBM.SYSTRIGGERS  
    UNION SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA FROM SYSIBM.SYSSEQUENCES
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.systables
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.sysindexes
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.syssynonyms
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.sysstogroup
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.sysviews
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.sysplan
    UNION SELECT SYSIBM.RTRIM(creator) AS SCHEMA FROM sysibm.syspackage
    UNION SELECT SYSIBM.RTRIM(SCHEMANAME) as SCHEMA FROM SYSIBM.SYSSCHEMAAUTH A
    WHERE A.SCHEMANAME NOT IN ('*') ) 
    select {{Count(SurroundStart)}} distinct SchemaName {{Count(SurroundEnd)}} from Schemas  
    {{Filter}}  
    {{Count(Start)}} order by SchemaName {{Count(End)}}
    FOR FETCH ONLY WITH UR";

		/// <summary>
		/// SYSIBMADM is added from SYSDUMMY1 so it is listed even when SYSCAT.SCHEMATA lacks it;
		/// UNION keeps one copy when both sources return it.
		/// </summary>
		private const string str_LUW_SchemaList = @"
With Schemas (SchemaName) as
(
    select 'SYSIBMADM' from sysibm.sysdummy1
    union
    select SYSIBM.RTRIM(schemaname) from syscat.schemata
)
select {{Count(SurroundStart)}} distinct SchemaName {{Count(SurroundEnd)}}
from Schemas
{{Filter}}  
{{Count(Start)}} order by SchemaName {{Count(End)}}
FOR FETCH ONLY WITH UR";

		/// <summary>
		/// Reads CREATEDBY from QUEST.QCTEMPLATE_REPO200 rather than an SYSIBM catalog table, and
		/// the constructor marks this case so support is checked before the query runs.
		/// </summary>
		private const string strZ_OS_DatasetTemplateSchemaList = "with cte as (SELECT distinct SYSIBM.RTRIM(CREATEDBY) AS SchemaName FROM QUEST.QCTEMPLATE_REPO200) select schemaname from cte {{Filter}} order by schemaname FOR FETCH ONLY WITH UR";

		/// <summary>
		/// Builds this list's trl from the connection type trl's Location plus a fixed trailing
		/// segment.
		/// </summary>
		public SchemaListTrl(IConnection conn) : this(conn.TypeTrl.Location + "QUEST_SCHEMA_PLACE_HOLDER", conn) { }

		public SchemaListTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			// Reset before the switch; only the DATASETTEMPLATE case sets it, and GetFilteredTrls
			// reads it.
			m_checkcomps = false;

			// Without this capability every object type uses the general schema list. With it, the
			// parsed Schema segment is read as an object type name and picks the catalog table
			// whose owners are listed. For example, "INDEX" lists distinct CREATOR values from
			// SYSIBM.SYSINDEXES, and a name not handled here falls back to CommonSql.ListSchemas.
			if (conn.Capabilities.TypeSpecificSchemaList)
			{
				switch (Parser.Schema)
				{
					case "TABLESPACE":
					case "COLLECTION":
					case "SCHEMA":
					case "CONNECTION":
					case "THREAD":
					case "OBJECTLIST":
					case "DATABASE":
					case "USER":
					case "TRUSTEDCONTEXT":
					// These object types share the one-row CURRENT SQLID query.
					case "ROLE": Sql = schemaNonSchemaObjectListSql; break;
					case "AUXTABLE":
					case "ALIAS":
					case "TABLE":
					case "CONSTRAINT":
					// Aliases, constraints and MQ tables share the SYSTABLES creator list.
					case "MQTABLE": Sql = schemaTableListSql; break;
					case "ROUTINE":
					case "FUNCTION":
					case "PROCEDURE": Sql = schemaRoutineListSql; break;
					case "DATATYPE":
					case "DISTINCTTYPE": Sql = schemaDatatypeListSql; break;
					case "TRIGGER": Sql = schemaTriggerListSql; break;
					case "SEQUENCE": Sql = schemaSequenceListSql; break;
					case "INDEX": Sql = schemaIndexListSql; break;
					case "SYNONYM": Sql = schemaSynonymListSql; break;
					case "STOGROUP":
					case "STORAGEGROUP": Sql = schemaStogroupListSql; break;
					case "VIEW": Sql = schemaViewListSql; break;
					case "PLAN": Sql = schemaPlanListSql; break;
					case "PACKAGE": Sql = schemaPackageListSql; break;
					case "DATASETTEMPLATE":
					    m_checkcomps = true;
					    Sql = schemaDatasetTemplateListSql;
					    break;
					default: Sql = CommonSql.ListSchemas; break;
				}
			}
			else
			{
				Sql = CommonSql.ListSchemas;
			}

			Description = GlobalString.Schemas;
            // Subscribed once per instance, so the handler runs after every query this trl
            // completes.
            QueryDone += SchemaListTrl_QueryDone;
		}

        private void SchemaListTrl_QueryDone(object sender, System.EventArgs e)
        {
            // TrlUtil.GetDataTable resolves the sender to its FastTable; a null result means there
            // is nothing to adjust.
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null)
                return;
            // BeginLoadData and EndLoadData bracket the change, and the SCHEMANAME column goes to
            // TrlUtil.SetBlankInsteadOfEmpty only when at least one row exists.
            table.BeginLoadData();
            if (table.Rows.Count > 0)
            {
                TrlUtil.SetBlankInsteadOfEmpty(table, new string[] { "SCHEMANAME" });
            }
            table.EndLoadData();
        }

        public override string Name
		{
			get { return GlobalString.Schemas; }
		}

		public static void Init()
		{
			// save off base list schema sqls here as they are initialized before the type specific psuedocat list schema queries are created
			CommonSql.ListSchemas.Add(str_LUW_SchemaList, "DB2", "8.1");
			CommonSql.ListSchemas.Add(strZ_OS_SchemaList, "DB2ZOS", "8.1");

			// Each Sql records the owning type, a key, a description and its text, registered only
			// for "DB2ZOS" at "8.1"; calling Init again replaces these objects.
			schemaTableListSql = new Sql(typeof(SchemaListTrl), "SchemaTableList", "List of creators for tables", strZ_OS_TableSchemaList, "DB2ZOS", "8.1");
			schemaDatatypeListSql = new Sql(typeof(SchemaListTrl), "SchemaDatatypeList", "List of schemas for datatypes", strZ_OS_DatatypeSchemaList, "DB2ZOS", "8.1");
			schemaRoutineListSql = new Sql(typeof(SchemaListTrl), "SchemaRoutineList", "List of schemas for routines", strZ_OS_RoutineSchemaList, "DB2ZOS", "8.1");
			schemaTriggerListSql = new Sql(typeof(SchemaListTrl), "SchemaTriggerList", "List of schemas for triggers", strZ_OS_TriggerSchemaList, "DB2ZOS", "8.1");
			schemaSequenceListSql = new Sql(typeof(SchemaListTrl), "SchemaSequenceList", "List of schemas for sequences", strZ_OS_SequenceSchemaList, "DB2ZOS", "8.1");
			schemaIndexListSql = new Sql(typeof(SchemaListTrl), "SchemaIndexList", "List of creators for indexes", strZ_OS_IndexSchemaList, "DB2ZOS", "8.1");
			schemaSynonymListSql = new Sql(typeof(SchemaListTrl), "SchemaSynonymList", "List of creators for synonyms", strZ_OS_SynonymSchemaList, "DB2ZOS", "8.1");
			schemaStogroupListSql = new Sql(typeof(SchemaListTrl), "SchemaStorgroupList", "List of creators for stogroups", strZ_OS_StogroupSchemaList, "DB2ZOS", "8.1");
			schemaViewListSql = new Sql(typeof(SchemaListTrl), "SchemaViewList", "List of creators for views", strZ_OS_ViewSchemaList, "DB2ZOS", "8.1");
			schemaPlanListSql = new Sql(typeof(SchemaListTrl), "SchemaPlanList", "List of creators for plans", strZ_OS_PlanSchemaList, "DB2ZOS", "8.1");
			schemaPackageListSql = new Sql(typeof(SchemaListTrl), "SchemaPackageList", "List of creators for packages", strZ_OS_PackageSchemaList, "DB2ZOS", "8.1");
			schemaUserListSql = new Sql(typeof(SchemaListTrl), "SchemaUserAuthList", "List of grantees", strZ_OS_UserSchemaList, "DB2ZOS", "8.1");
			schemaDatasetTemplateListSql = new Sql(typeof(SchemaListTrl), "DatasetTemplateList", "List of schemas for dataset templates", strZ_OS_DatasetTemplateSchemaList, "DB2ZOS", "8.1");
			schemaNonSchemaObjectListSql = new Sql(typeof(SchemaListTrl), "NonSchemaObjectListTrl", "Dummy list of schemas", strZ_OS_NonSchemaObjectList, "DB2ZOS", "8.1");
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			// The child trl is this list's Location, a slash, and the first column passed through
			// TrlParser.Encode.
			return new SchemaTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
		}

		public override TrlCollection GetFilteredTrls(FilterInfo info)
		{
			// Because && short-circuits, the DB2ToadConnection cast and the support check run only
			// for the dataset-template list. On failure the user sees an information dialog and
			// gets an empty collection, and no query runs.
			if (m_checkcomps && !((DB2ToadConnection)Connection).IsDatasetTemplateSupported())
			{
				ConfirmationForm.Show(Confirmations.NoZosTemplateSupport, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, DB2ToadConnection.NoZOSTemplateMsg);
				return new TrlCollection();
			}

			return base.GetFilteredTrls(info);
		}

		#region ITrlImages Members

		public int ImageIndex
		{
			get { return (int)Common.DB2Images.Schema; }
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

		/// <summary>
		/// Help Topic.
		/// </summary>
		public string HelpTopic
		{
			get { return "79"; }
		}

		/// <summary>
		/// Help file.
		/// </summary>
		public string HelpFile
		{
			get { return "TS90.chm"; }
		}

		#endregion

		public override System.Type FilterInfoType
		{
			get
			{
				return typeof(SchemaFilterInfo);
			}
		}

		/// <summary>
		/// Every query here places {{Filter}} where its outer SELECT has no WHERE clause of its
		/// own, so the filter text must begin with this keyword.
		/// </summary>
		protected override string FilterString
		{
			get
			{
				return "WHERE";
			}
		}

		protected override object EncapsulateData(object data)
		{
			return new FilterLiveCache(this, data);
		}
	}
}
