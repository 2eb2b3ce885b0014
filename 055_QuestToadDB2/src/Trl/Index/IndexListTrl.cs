/*
 * Lists DB2 indexes for one schema or for the whole instance and turns each result row into an
 * IndexTrl. GenerateSql supplies query texts tagged with a connection type and version label. Init
 * registers the "INDEX" object type with factories for this list and for single indexes. CreateTrl
 * decides whether each item is a system object, and Done replaces raw INDEXTYPE or UNIQUERULE
 * codes in the loaded table with readable captions. FilterInfoType and ExtraColumnsAvailable both
 * branch on whether the connection is LUW or z/OS.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Common;
using Quest.Toad.Common;
using Quest.Toad.Util;
using Quest.Toad.Loading;
using Quest.Toad.DB2.Filter;

namespace Quest.Toad.DB2.Trl.Index
{
    [DB2InitStep(InitPriority.Low)]
	public sealed class IndexListTrl : DB2BaseSubSchemaObjectListTrl, ITrlListSource, ITrlExtraColumnsAvailable	
	{
        #region Constructor
		/// <summary>
		/// Builds the location from the connection's type path, the "INDEX" segment and the
		/// optional schema, then hands it to the private constructor. CheckStringIsNotTrl therefore
		/// runs only after schemaName has already been used to build that location.
		/// </summary>
		public IndexListTrl(IConnection conn, string schemaName = null)
            :this(CombineLocation( conn.TypeTrlPath , "INDEX", schemaName), conn)
        {
            CheckStringIsNotTrl(schemaName);
        }
        #endregion

        /// <summary>
        /// Position of the SYSTEM_REQUIRED column in the result table. It is looked up on the first
        /// row that needs it and reused for later rows. It is -1 while not yet looked up, and stays
        /// -1 when the column is absent.
        /// </summary>
        private int _systemReqdColIndex =-1;

		private IndexListTrl(string trl, IConnection conn)
			: base(GlobalString.Indexes, 88, "49", trl, conn)										
		{
		}

		/// <summary>
		/// Returns one Sql holding a text per server family and version label. The LUW texts differ
		/// only in columns: the "9" text adds OWNER, "10" adds PERIODNAME and "10.5" adds NULLKEYS,
		/// so later code must not assume those columns exist. Every text ends its outer WHERE with
		/// 1=1, so the schema predicate and {{Filter}} text that follow can start with AND.
		/// </summary>
		protected internal override Sql GenerateSql()
		{
            // The LEFT JOIN keeps an index even when syscat.tables has no matching row. In that
            // case t.Type is null, the CASE test fails, and SpecificationOnly is 'N'. It is 'Y'
            // only when the table type is 'N'.
            Sql sql = new Sql(this.GetType(), this.GetType().FullName, "List of all indexes in the server instance", @"
WITH ALIASES (NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME) AS (
SELECT
    i.IndName as Name, i.IndSchema as Schema, i.TabSchema, i.TabName, i.IndexType, i.Remarks, i.System_Required,
    case when t.Type = 'N' then 'Y' else 'N' end as SpecificationOnly, i.CREATE_TIME, i.STATS_TIME
FROM syscat.indexes i
LEFT JOIN syscat.tables t ON t.TABSCHEMA = i.TABSCHEMA AND t.TABNAME = i.TABNAME
WHERE 1=1)
SELECT 
{{Count(Start)}}
NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME
{{Count(End)}}
FROM ALIASES
WHERE 1=1
{{Schema(Start)}} AND SCHEMA = ? {{Schema(End)}}
{{Filter}}  {{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
            , "DB2", "8.1");

            sql.Add(@"
WITH ALIASES (NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME) AS (
SELECT
    i.IndName as Name, i.IndSchema as Schema, i.TabSchema, i.TabName, i.IndexType, i.Remarks, i.System_Required, i.Owner,
    case when t.Type = 'N' then 'Y' else 'N' end as SpecificationOnly, i.CREATE_TIME, i.STATS_TIME
FROM syscat.indexes i
LEFT JOIN syscat.tables t ON t.TABSCHEMA = i.TABSCHEMA AND t.TABNAME = i.TABNAME
WHERE 1=1)
SELECT 
{{Count(Start)}}
NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME
{{Count(End)}}
FROM ALIASES
WHERE 1=1
{{Schema(Start)}} and SCHEMA = ? {{Schema(End)}}
{{Filter}}  {{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
            , "DB2", "9");

            sql.Add(@"
WITH ALIASES (NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, PERIODNAME, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME) AS (
SELECT
    i.IndName as Name, i.IndSchema as Schema, i.TabSchema, i.TabName, i.IndexType, i.Remarks, i.System_Required, i.Owner, i.PERIODNAME,
    case when t.Type = 'N' then 'Y' else 'N' end as SpecificationOnly, i.CREATE_TIME, i.STATS_TIME
FROM syscat.indexes i
LEFT JOIN syscat.tables t ON t.TABSCHEMA = i.TABSCHEMA AND t.TABNAME = i.TABNAME
WHERE 1=1)
SELECT
{{Count(Start)}}
 NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, PERIODNAME, SPECIFICATIONONLY, CREATE_TIME, STATS_TIME
{{Count(End)}}
FROM ALIASES
WHERE 1=1
{{Schema(Start)}} and SCHEMA = ? {{Schema(End)}}
{{Filter}}  {{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
            , "DB2", "10");

            sql.Add(@"
WITH ALIASES (NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, PERIODNAME, SPECIFICATIONONLY, NULLKEYS, CREATE_TIME, STATS_TIME) AS (
SELECT
    i.IndName as Name, i.IndSchema as Schema, i.TabSchema, i.TabName, i.IndexType, i.Remarks, i.System_Required, i.Owner, i.PERIODNAME,
    case when t.Type = 'N' then 'Y' else 'N' end as SpecificationOnly, i.nullkeys, i.CREATE_TIME, i.STATS_TIME
FROM syscat.indexes i
LEFT JOIN syscat.tables t ON t.TABSCHEMA = i.TABSCHEMA AND t.TABNAME = i.TABNAME
WHERE 1=1)
SELECT
{{Count(Start)}}
 NAME, SCHEMA, TABSCHEMA, TABNAME, INDEXTYPE, REMARKS, SYSTEM_REQUIRED, OWNER, PERIODNAME, SPECIFICATIONONLY, NULLKEYS, CREATE_TIME, STATS_TIME
{{Count(End)}}
FROM ALIASES
WHERE 1=1
{{Schema(Start)}} and SCHEMA = ? {{Schema(End)}}
{{Filter}}  {{Count(Start)}}
ORDER BY SCHEMA, NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR"
            , "DB2", "10.5");

            // The z/OS text reads sysibm.sysindexes and selects no SPECIFICATIONONLY column.
            // System_Required is 1 for an index with UniqueRule 'X', or for one whose table has a
            // sysibm.systables row of type 'P'; any other index gives 0. RTRIM strips the trailing
            // blanks from the fixed-width names.
            sql.Add(@"
SELECT
{{Count(Start)}}
    SYSIBM.RTRIM(Name) as Name, SYSIBM.RTRIM(Creator) as Creator, UniqueRule, DBName as Database, SYSIBM.RTRIM(OWNER) as OWNER, 
    CASE WHEN UniqueRule = 'X' OR 1 = (SELECT 1 FROM sysibm.systables t WHERE t.creator = i.tbcreator AND t.name = i.tbname AND t.type = 'P')
      THEN 1 ELSE 0 END AS System_Required
{{Count(End)}}
FROM sysibm.sysindexes i

WHERE 1=1 {{Schema(Start)}} and Creator = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY Creator, Name
{{Count(End)}}
FOR FETCH ONLY WITH UR"
            , "DB2ZOS", "8.1");

			return sql;
		}

		/// <summary>
		/// Registers "INDEX" with its two caption strings, a factory that builds this list from a
		/// connection and schema, and a factory that builds one IndexTrl from its location.
		/// </summary>
		public static void Init()
		{
			DB2ObjectTypeInfo.Register("INDEX",
				                       GlobalString.Index,
				                       GlobalString.Indexes,
				                       delegate(IConnection conn, string schema) { return new IndexListTrl(conn, schema); },
				                       delegate(string trl, IConnection conn) { return new IndexTrl(trl, conn); });
		}

        /// <summary>
        /// Lets the base create the item and then sets SystemObject. A row whose schema is in
        /// SchemaTrl.SystemSchemas, or an LUW row marked specification-only, is a system object.
        /// Otherwise the SYSTEM_REQUIRED text decides: "0" gives false, and any other value, such
        /// as "1", gives true.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            IndexTrl trl = (IndexTrl) base.CreateTrl(row);

            // IsLuw is tested before the cell is read, because the z/OS query does not select
            // SPECIFICATIONONLY.
            if (SchemaTrl.SystemSchemas.Contains(trl.Parser.Schema) || (Connection.IsLuw() && (string) row["SPECIFICATIONONLY"] == "Y"))
            {
                trl.SystemObject = true;
            }
            else
            {
                if (_systemReqdColIndex < 0)
                {
                    // The column is looked up by name because it sits at a different position in
                    // the LUW and z/OS query texts.
                    _systemReqdColIndex = row.Table.Columns.IndexOf("SYSTEM_REQUIRED");
                    if (_systemReqdColIndex < 0)
                    {
                        // Without the column the item counts as an ordinary object. The cached
                        // index stays -1, so the lookup is repeated on the next row.
                        trl.SystemObject = false;
                        return trl;
                    }
                }

                trl.SystemObject = row[_systemReqdColIndex].ToString() != "0";
            }

            return trl;
        }

	    #region ITrlExtraColumnsAvailable Members

		public bool Sources { get { return true; } }

		public string Caption { get { return Name; } }
        public string DeeperTrlLocation { get { return null; } }

        #region FilterInfoType
	    /// <summary>
	    /// Picks the filter info type by server family and falls back to the base type for any
	    /// other connection.
	    /// </summary>
	    public override Type FilterInfoType
	    {
	        get
	        {
	            if (Connection.IsZos())             return typeof(IndexFilterInfo);
	            if (Connection.IsLuw()) return typeof(IndexFilterInfoLUW);
		        return base.FilterInfoType;
	        }
	    }
	    protected override string FilterString { get { return "AND"; } }
	    #endregion

        /// <summary>
        /// Builds a new list on every read: five columns keyed "1" to "5" for LUW, two for z/OS,
        /// and an empty list for any other connection type.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> result = new List<TrlExtraColumn>();

                if (Connection.IsLuw())
                {
                    result.Add(new SimpleExtraColumn(GlobalString.Schema, "1", false));
                    result.Add(new SimpleExtraColumn(GlobalString.TabSchema, "2", false));
                    result.Add(new SimpleExtraColumn(GlobalString.TabName, "3", false));
                    result.Add(new SimpleExtraColumn(GlobalString.Type, "4", false));
                    result.Add(new SimpleExtraColumn(GlobalString.Remarks, "5", false));
                }
                else if (Connection.IsZos())
                {
                    result.Add(new SimpleExtraColumn(GlobalString.Creator, "1", false));
                    result.Add(new SimpleExtraColumn(Global.GetString("Unique Rule"), "2", false));
                }

                return result;
            }
        }
	    #endregion

        /// <summary>
        /// Runs after loading. Default column processing comes first, then the code-to-caption
        /// rewrite of FastTable, and base.Done is called only after the cells have been rewritten.
        /// </summary>
        protected override void Done(object sender, EventArgs args)
        {
            TrlUtil.ProcessDefaultColumns(this);

            if (Connection.IsLuw())
            {
                // On LUW each INDEXTYPE code maps to a localized caption; for example, a cell
                // holding "REG" becomes "REG = Regular".
                TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>> {
                        { "INDEXTYPE", new Dictionary<string, string> {
                                { "BLOK", Global.GetString("BLOK = Block index") },
                                { "CLUS", Global.GetString("CLUS = Clustering") },
                                { "DIM", Global.GetString("DIM = Dimension block index") },
                                { "REG", Global.GetString("REG = Regular") },
                                { "XPTH", Global.GetString("XPTH = XML path index") },
                                { "XRGN", Global.GetString("XRGN = XML region index") },
                                { "XVIL", Global.GetString("XVIL = Index over XML column (logical)") },
                                { "XVIP", Global.GetString("XVIP = Index over XML column (physical)") },
                                { "D", Global.GetString("D = Data-partitioned secondary index") },
                                { "P", Global.GetString("P = Partitioning index") }
                            }
                        }
                    }
                );
            }
            else
            {
                // Every non-LUW connection maps UNIQUERULE codes instead, a column selected by the
                // z/OS query. Both "C" and "R" get the same "Unique Key" caption.
                TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>> {
                        { "UNIQUERULE", new Dictionary<string, string> {
                                { "D", Global.GetString("D = Duplicates allowed") },
                                { "P", Global.GetString("P = Primary Index") },
                                { "U", Global.GetString("U = Unique entries only allowed") },
                                { "C", Global.GetString("C = Unique Key") },
                                { "R", Global.GetString("R = Unique Key") },
                                { "N", Global.GetString("N = Unique where not NULL") },
                                { "G", Global.GetString("G = Unique ROWID Generated by default") }, 
                                { "X", Global.GetString("X = Unique for XML identification") }
                            }
                        }
                    }
                );
            }
            base.Done(sender, args);
        }
	}
} 
