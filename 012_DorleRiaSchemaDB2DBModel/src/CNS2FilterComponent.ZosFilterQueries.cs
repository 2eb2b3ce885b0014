/*
 * Defines catalog queries that list database objects for a filter, one nested query class per
 * object kind, against DB2 LUW catalog views (syscat) and DB2 for z/OS catalog tables (sysibm). It
 * also holds a builder that turns selected objects into a DevExpress criteria tree, and helpers
 * that pair objects with their tablespaces. Each query class supplies a Name, SQL text with a {0}
 * slot after the outer WHERE, and overrides that name the columns a condition may use; most
 * constructors add the object kinds the query yields to list_Details. The inner select reduces
 * every catalog row to common columns (name, type, and schema, creation time or database where
 * they exist), so one outer condition fits all of them. Every query ends with FOR READ ONLY WITH
 * UR, a read-only cursor at uncommitted-read isolation.
 */
using System;
using DevExpress.Data.Filtering;
using CriteriaOperator = DevExpress.Data.Filtering.CriteriaOperator;
using BinaryOperator = DevExpress.Data.Filtering.BinaryOperator;
using InOperator = DevExpress.Data.Filtering.InOperator;
using GroupOperator = DevExpress.Data.Filtering.GroupOperator;
using GroupOperatorType = DevExpress.Data.Filtering.GroupOperatorType;
using BinaryOperatorType = DevExpress.Data.Filtering.BinaryOperatorType;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using System.Linq;

namespace DorleRia.Schema.DB2.DBModel
{
	public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
	{
		#region Nested Types: FilterProcessor
		private partial class FilterProcessor
		{
			#region nested class FilterBufferpools_UDB
			/// <summary>
			/// Lists LUW bufferpools with only name and type columns; the constructor sets sqlObj
			/// to Database and is_Checked to false before adding Bufferpool to list_Details.
			/// </summary>
			private class FilterBufferpools_UDB : FilterQuery_UDB
			{
				#region ctor(s) & misc
				public FilterBufferpools_UDB()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.Bufferpool);
				}
				#endregion

				#region Overridables
				public override string Name
				{get {return "syscat.bufferpools";}}

				/// <summary>
				/// The text is a format string. The condition that replaces {0} stands alone after
				/// the outer WHERE, so it must be a complete boolean expression over the columns of
				/// derived table t.
				/// </summary>
				protected override string Query
				{
					get
					{
						return 
							"\r\n" + 
							@"SELECT name, type
FROM (
SELECT
  bp.bpname AS name,
  'Bufferpool' AS type
     
FROM syscat.bufferpools bp
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
                /// <summary>
                /// The inner select has no creation-time, database or schema column, so all three
                /// field overrides return null instead of a column name.
                /// </summary>
                protected override string CreationTimeField { get { return null; } }

                protected override string DatabaseNameField { get { return null; } }

                protected override string SchemaNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterTypeMapping_UDB
			/// <summary>
			/// Lists LUW type mappings. Unlike bufferpools, it keeps create_time in t, so
			/// CreationTimeField is not overridden to null here.
			/// </summary>
			private class FilterTypeMapping_UDB : FilterQuery_UDB
			{
				#region ctor(s) & misc
				public FilterTypeMapping_UDB()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.TypeMapping);
				}
				#endregion

				#region Overridables
				public override string Name
				{get {return "syscat.typemappings";}}

				protected override string Query
				{
					get
					{
						return
						"\r\n" + 
						@"SELECT name, type, create_time
FROM (
SELECT
  tm.type_mapping AS name,
  'TypeMapping' AS type,
  tm.create_time
     
FROM syscat.typemappings tm
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}

                protected override string DatabaseNameField { get { return null; } }

                protected override string SchemaNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterFunctionMapping_UDB
			/// <summary>
			/// Lists LUW function mappings; the layout matches the type-mapping query, with
			/// create_time kept in t.
			/// </summary>
			private class FilterFunctionMapping_UDB : FilterQuery_UDB
			{
				#region ctor(s) & misc
				public FilterFunctionMapping_UDB()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.FunctionMapping);
				}
				#endregion

				#region Overridables
				public override string Name
				{get {return "syscat.funcmappings";}}

				protected override string Query
				{
					get
					{
						return
						"\r\n" + 
						@"SELECT name, type, create_time
FROM (
SELECT
  fm.function_mapping AS name,
  'FunctionMapping' AS type,
  fm.create_time
     
FROM syscat.funcmappings fm
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}

                protected override string DatabaseNameField { get { return null; } }

                protected override string SchemaNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterDBPartitionGroup_UDB
			/// <summary>
			/// Lists LUW database partition groups, leaving out rows whose definer is SYSIBM before
			/// the outer condition runs.
			/// </summary>
			private class FilterDBPartitionGroup_UDB : FilterQuery_UDB
			{
				#region ctor(s) & misc
				public FilterDBPartitionGroup_UDB()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.DBPartitionGroup);
				}
				#endregion

				#region Overridables
				public override string Name
				{get {return "syscat.dbpartitiongroups";}}

				protected override string Query
				{
					get
					{
						return
						"\r\n" + 
						@"SELECT name, type, create_time
FROM (
SELECT
  pg.dbpgname AS name,
  'DBPartitionGroup' AS type,
  pg.create_time
     
FROM syscat.dbpartitiongroups pg
WHERE pg.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}

                protected override string DatabaseNameField { get { return null; } }

                protected override string SchemaNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterStorageGroup_UDP_V10
			/// <summary>
			/// Lists LUW storage groups. Schema is the constant empty string and SchemaNameField
			/// returns null, so no schema condition can name a real column; sg.create_time stays in
			/// t even though the outer select does not return it.
			/// </summary>
			private class FilterStorageGroup_UDP_V10 : FilterQuery_UDB
			{
				#region ctor(s) & misc
				public FilterStorageGroup_UDP_V10()
				{
					this.sqlObj  = SQLObject.Database;
					list_Details.Add(SQLObject.StorageGroup);
				}
				#endregion

				#region Overridables
				public override string Name { get { return "syscat.stogroups"; } }

                protected override string SchemaNameField { get { return null; } }

                #region override string Query
                protected override string Query
				{
					get
					{
						return
@"
SELECT schema, name, type
FROM (
SELECT 
'' as schema,
SYSIBM.RTRIM(sg.sgname) as name,
'StorageGroup' AS type,
sg.create_time

FROM syscat.stogroups sg

WHERE sg.owner NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}
			#endregion

            #region nested class FilterUsageList_UDP_V10
            /// <summary>
            /// Lists LUW usage lists, taking schema from usagelistschema and stripping trailing
            /// blanks from the name with RTRIM.
            /// </summary>
            private class FilterUsageList_UDP_V10 : FilterQuery_UDB
            {
                #region ctor(s) & misc
                public FilterUsageList_UDP_V10()
                {
                    this.sqlObj = SQLObject.Database;
                    list_Details.Add(SQLObject.UsageList);
                }
                #endregion

                #region Overridables
                public override string Name { get { return "syscat.usagelists"; } }

                #region override string Query
                protected override string Query
                {
                    get
                    {
                        return
@"
SELECT schema, name, type
FROM (
SELECT 
usagelistschema as schema,
SYSIBM.RTRIM(usagelistname) as name,
'UsageList' AS type

FROM syscat.usagelists
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
                    }
                }
                #endregion
                #endregion
            }
            #endregion

            #region nested class FilterQuery: FilterQuery_ZOS
			/// <summary>
			/// Base for every z/OS query below. Each of their inner selects carries the createdts
			/// column, and CreationTimeField wraps it as sysibm.date(CREATEDTS) so creation-time
			/// conditions compare dates.
			/// </summary>
			protected abstract class FilterQuery_ZOS : FilterProcessor.FilterQuery
			{
                #region Overridables: PROPERTIES
                protected override string CreationTimeField { get { return "sysibm.date(CREATEDTS)"; } }
                #endregion

                protected FilterQuery_ZOS()
				{
				}
			}
			#endregion

			#region nested class FilterTablespaces_ZOS
			/// <summary>
			/// Lists z/OS tablespaces that were not created by a SYS% creator; dbname and name are
			/// trimmed so they compare without trailing blanks.
			/// </summary>
			private class FilterTablespaces_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterTablespaces_ZOS()
				{
					list_Details.Add(SQLObject.Tablespace);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.systablespace"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT dbname, name, type
FROM (
SELECT
  SYSIBM.RTRIM(ts.dbname) as dbname,
  SYSIBM.RTRIM(ts.name) AS name,
  'Tablespace' AS type,
  ts.createdts

FROM sysibm.systablespace ts

WHERE ts.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				/// <summary>
				/// A tablespace row names its database in DBNAME and itself in NAME; these two
				/// overrides tell the condition builder which column plays each role.
				/// </summary>
				protected override string DatabaseNameField { get { return "DBNAME"; } }
                protected override string TSFromDatabaseNameField { get { return "NAME"; } }
				protected override string SchemaNameField { get {return null;} }
				#endregion
			}
			#endregion

			#region nested class FilterTables_ZOS
			/// <summary>
			/// Lists z/OS tables, views and aliases from one catalog table, so the constructor adds
			/// all three kinds to list_Details.
			/// </summary>
			private class FilterTables_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterTables_ZOS()
				{
					list_Details.Add(SQLObject.Table);
					list_Details.Add(SQLObject.View);
                    list_Details.Add(SQLObject.Alias);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.systables"; } }

				#region override string Query
                /// <summary>
                /// Type letters T, G, X, M and C become 'Table', V becomes 'View' and A becomes
                /// 'Alias'. hasdata is 1 only for T, G and X; a row with type 'M' comes back as
                /// type 'Table' with hasdata 0 and tabletype 'M'. The creator exclusion is
                /// commented out inside the SQL, so rows of any creator reach the outer condition.
                /// </summary>
                protected override string Query
				{
					get
					{
						return
@"
SELECT schema, name, type, hasdata, tabletype
FROM (
SELECT
  SYSIBM.RTRIM(t.creator) AS schema,
  t.name AS name,
  CASE
    WHEN t.type in ('T','G','X','M','C') THEN 'Table'
    WHEN t.type = 'V' THEN 'View'
    WHEN t.type = 'A' THEN 'Alias'
  ELSE t.type END AS type,
  t.createdts,
  SYSIBM.RTRIM(t.dbname) as dbname,
  SYSIBM.RTRIM(t.tsname) as tsname,
    CASE t.type
    WHEN 'T' THEN 1
    WHEN 'G' THEN 1
    WHEN 'X' THEN 1
    ELSE 0 END as hasdata, t.type as tabletype

FROM sysibm.systables t

WHERE t.type IN ('T','M','X','V','A','G','C')
--AND t.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion

                /// <summary>
                /// Builds the qualified tablespace name from two trimmed columns: DBNAME 'DB1' and
                /// TSNAME 'TS1' give 'DB1.TS1'.
                /// </summary>
                protected override string TablespaceField { get { return "sysibm.concat(sysibm.concat(DBNAME,'.'),TSNAME)"; } }
				#endregion
			}
			#endregion

			#region nested class FilterRoutines_ZOS
			/// <summary>
			/// Lists z/OS functions and procedures, mapping routinetype F and P to readable type
			/// names and keeping only the listed origin codes and non-SYS% schemas.
			/// </summary>
			protected class FilterRoutines_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterRoutines_ZOS()
				{
					list_Details.Add(SQLObject.Function);
					list_Details.Add(SQLObject.Procedure);
				}
				#endregion

				#region Overridables: PROPERTIES
                public override string Name { get { return "sysibm.sysroutines"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(schema) AS schema,
  specificname AS name,
  CASE routinetype
    WHEN 'F' THEN 'Function'
    WHEN 'P' THEN 'Procedure'
  ELSE routinetype END AS type,
  createdts
   
FROM sysibm.sysroutines

WHERE routinetype IN ('F','P')
  AND origin IN ('E','Q','U')
  AND schema NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}

            /// <summary>
            /// Same listing with two changes: origin 'N' is also accepted, and a non-empty version
            /// is appended to the name. specificname 'R1' with version 'V2' becomes 'R1[V2]', while
            /// an empty version leaves 'R1'.
            /// </summary>
            protected class FilterRoutines_ZOS_V9 : FilterRoutines_ZOS
            {
                #region override string Query
                protected override string Query
                {
                    get
                    {
                        return
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(schema) AS schema,
  case when version='' then specificname else specificname||'['||version||']' end AS name,
  CASE routinetype
    WHEN 'F' THEN 'Function'
    WHEN 'P' THEN 'Procedure'
  ELSE routinetype END AS type,
  createdts
   
FROM sysibm.sysroutines

WHERE routinetype IN ('F','P')
  AND origin IN ('E','Q','U','N')
  AND schema NOT LIKE 'SYS%') t
WHERE 
  {0}

FOR READ ONLY WITH UR";
                    }
                }
                #endregion
            }
            #endregion

            #region nested class FilterTypes_ZOS
            /// <summary>
            /// Lists z/OS user data types whose metatype is 'T' and whose schema does not start
            /// with SYS.
            /// </summary>
            private class FilterTypes_ZOS : FilterQuery_ZOS
            {
                #region ctor(s) & misc
                public FilterTypes_ZOS()
                {
                    list_Details.Add(SQLObject.Datatype);
                }
                #endregion

                public override string Name { get { return "sysibm.sysdatatypes"; } }

                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(dt.schema) AS schema,
  SYSIBM.RTRIM(dt.name) AS name,
  'Datatype' AS type,
  dt.createdts
   
FROM sysibm.sysdatatypes dt

WHERE dt.metatype IN ('T')
  AND dt.schema NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
            }
			#endregion

			#region nested class FilterRoles_ZOS
			/// <summary>
			/// Lists z/OS roles, which have no schema or database, so both field overrides return
			/// null.
			/// </summary>
			private class FilterRoles_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterRoles_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.Role);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.sysroles"; } }
				/// <summary>
				/// VersionObject returns "9.0.0" for this query; of the queries here, only this one
				/// and the mask/permission query override it.
				/// </summary>
				public override string VersionObject { get { return "9.0.0"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return
@"
SELECT name, type
FROM (
SELECT
  dt.name AS name,
  'Role' AS type,
  dt.createdts
   
FROM sysibm.sysroles dt
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				protected override string DatabaseNameField { get { return null; } }
                protected override string SchemaNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterTriggers_ZOS
			/// <summary>
			/// Lists z/OS triggers outside SYS% schemas, with schema and name trimmed.
			/// </summary>
			private class FilterTriggers_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterTriggers_ZOS()
				{
					list_Details.Add(SQLObject.Trigger);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.systriggers"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(tr.schema) AS schema,
  SYSIBM.RTRIM(tr.name) AS name,
  'Trigger' AS type,
  tr.createdts
   
FROM sysibm.systriggers tr

WHERE tr.schema NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}
			#endregion

			#region nested class FilterIndexes_ZOS
			/// <summary>
			/// Lists z/OS indexes whose uniquerule is one of the listed codes and whose creator is
			/// not SYS%.
			/// </summary>
			private class FilterIndexes_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterIndexes_ZOS()
				{
					list_Details.Add(SQLObject.Index);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.sysindexes"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(i.creator) AS schema,
  i.name AS name,
  'Index' AS type,
  i.createdts
   
FROM sysibm.sysindexes i

WHERE i.uniquerule IN ('D', 'U', 'N', 'P', 'C', 'R', 'G')
  AND i.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}
			#endregion

			#region nested class FilterMaskRowPermission_ZOS_V10
			/// <summary>
			/// Lists z/OS row permissions and masks from SYSIBM.SYSCONTROLS. CONTROL_TYPE 'R'
			/// yields 'RowPermission' and any other value yields 'Mask'. This class has no
			/// constructor, so it adds nothing to list_Details itself.
			/// </summary>
			private class FilterMaskRowPermission_ZOS_V10 : FilterQuery_ZOS
			{
				#region Overridables: PROPERTIES
				/// <summary>
				/// VersionObject returns the string "10.0" for this query.
				/// </summary>
				public override string VersionObject { get { return "10.0"; } }
				public override string Name { get { return "sysibm.syscontrols"; } }
				protected override string Query
				{
					get
					{
						return
@"
SELECT SCHEMA, NAME, TYPE FROM
   (SELECT SYSIBM.RTRIM(SCHEMA) AS SCHEMA, SYSIBM.RTRIM(NAME) AS NAME,
    CASE CONTROL_TYPE WHEN 'R' THEN 'RowPermission' ELSE 'Mask' END AS TYPE,
    CREATEDTS
    FROM SYSIBM.SYSCONTROLS) t
WHERE 
  {0}
FOR READ ONLY WITH UR";
					}
				}
				#endregion
			}
			#endregion

			#region nested class FilterSequences_ZOS
			/// <summary>
			/// Lists z/OS sequences, limited to seqtype 'S' and non-SYS% schemas.
			/// </summary>
			private class FilterSequences_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterSequences_ZOS()
				{
					list_Details.Add(SQLObject.Sequence);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.syssequences"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(s.schema) AS schema,
  s.name AS name,
  'Sequence' AS type,
  s.createdts
   
FROM sysibm.syssequences s

WHERE s.seqtype = 'S'
  AND s.schema NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR
";
					}
				}
				#endregion
				#endregion
			}
			#endregion

			#region nested class FilterSynonyms_ZOS
			/// <summary>
			/// Lists z/OS synonyms; the creator column serves as the schema.
			/// </summary>
			private class FilterSynonyms_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterSynonyms_ZOS()
				{
					list_Details.Add(SQLObject.Synonym);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name { get { return "sysibm.syssynonyms"; } }

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(s.creator) AS schema,
  s.name AS name,
  'Synonym' AS type,
  s.createdts
   
FROM sysibm.syssynonyms s

WHERE s.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}
			#endregion

			#region nested class FilterSTOGROUP_ZOS
			/// <summary>
			/// Lists z/OS storage groups. Schema is the constant empty string, and the name is
			/// trimmed.
			/// </summary>
			private class FilterSTOGROUP_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterSTOGROUP_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					list_Details.Add(SQLObject.StorageGroup);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name
				{get {return "sysibm.sysstogroup";}}

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT 
'' as schema,
SYSIBM.RTRIM(sg.name) as name,
'StorageGroup' AS type,
sg.createdts

FROM sysibm.sysstogroup sg

WHERE sg.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				#endregion
			}
			#endregion

			#region nested class FilterDatabaseSet_ZOS
			/// <summary>
			/// Lists z/OS databases under the type 'DatabaseSet', with an empty schema.
			/// </summary>
			private class FilterDatabaseSet_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterDatabaseSet_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					list_Details.Add(SQLObject.Database);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name
				{get {return "sysibm.sysdatabase";}}

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT 
'' as schema,
SYSIBM.RTRIM(sd.name) as name,
'DatabaseSet' AS type,
sd.createdts

FROM sysibm.sysdatabase sd

WHERE sd.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion

				/// <summary>
				/// For this query the database name is the row's own NAME column, and there is no
				/// tablespace column, so TSFromDatabaseNameField returns null.
				/// </summary>
				protected override string DatabaseNameField { get { return "NAME"; } }
				protected override string TSFromDatabaseNameField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterCollection_ZOS
			/// <summary>
			/// Lists z/OS package collections. Many packages share one collid, so SELECT DISTINCT
			/// returns one row per collection.
			/// </summary>
			private class FilterCollection_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterCollection_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.Collection);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name
				{get {return "sysibm.syspackage(collection)";}}

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT name, type
FROM (
SELECT DISTINCT
SYSIBM.RTRIM(c.collid) as name,
'Collection' AS type

FROM sysibm.syspackage c

WHERE c.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				/// <summary>
				/// The inner select keeps only name and type, so every field override that could
				/// name another column returns null, creation time included.
				/// </summary>
				protected override string TSFromDatabaseNameField { get { return null; } }
				protected override string DatabaseNameField { get { return null; } }
				protected override string SchemaNameField { get { return null; } }
				protected override string CreationTimeField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterPackage_ZOS
			/// <summary>
			/// Lists z/OS packages with collid as schema. A non-empty version is appended: name
			/// 'P1' with version 'A' becomes 'P1 Ver:A'.
			/// </summary>
			private class FilterPackage_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterPackage_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.Package);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name
				{get {return "sysibm.syspackage";}}

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT schema, name, type
FROM (
SELECT
SYSIBM.RTRIM(p.collid) as schema, 
case when version='' then name else name||' Ver:'||version end as name, 
'Package' AS type

FROM sysibm.syspackage p

WHERE p.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				protected override string TSFromDatabaseNameField { get { return null; } }
				protected override string DatabaseNameField { get { return null; } }
				/// <summary>
				/// syspackage rows carry no createdts in this inner select, so CreationTimeField is
				/// null, overriding the z/OS base value.
				/// </summary>
				protected override string CreationTimeField { get { return null; } }
				#endregion
			}
			#endregion

			#region nested class FilterPlan_ZOS
			/// <summary>
			/// Lists z/OS plans by trimmed name only; every other field override returns null.
			/// </summary>
			private class FilterPlan_ZOS : FilterQuery_ZOS
			{
				#region ctor(s) & misc
				public FilterPlan_ZOS()
				{
					this.sqlObj  = SQLObject.Database;
					this.is_Checked = false;

					list_Details.Add(SQLObject.Plan);
				}
				#endregion

				#region Overridables: PROPERTIES
				public override string Name
				{get {return "sysibm.sysplan";}}

				#region override string Query
                protected override string Query
				{
					get
					{
						return 
@"
SELECT name, type
FROM (
SELECT 
SYSIBM.RTRIM(p.name) as name,
'Plan' AS type

FROM sysibm.sysplan p

WHERE p.creator NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
					}
				}
				#endregion
				protected override string TSFromDatabaseNameField { get { return null; } }
				protected override string DatabaseNameField { get { return null; } }
				protected override string SchemaNameField { get { return null; } }
				protected override string CreationTimeField { get { return null; } }
				#endregion
			}
			#endregion
		}
		#endregion

		#region Nested Types: FilterTreeGenerator
		/// <summary>
		/// Indexes selected objects by owner, type and name, then turns that index into one
		/// criteria tree that matches exactly those objects by schema, type and name fields.
		/// </summary>
		private class FilterTreeGenerator : HashIndex
		{
            public FilterTreeGenerator(IEnumerable<NodeId> arObjs)
            {
                // One three-element key array is refilled for each object before it is passed to
                // Add; the element order owner, type, name matches the schema, type and name
                // levels that CreateTree reads back.
                object[] arObjTypeNameKey = new object[3];

                // Only objects whose parent is a schema node are indexed; others are skipped.
                foreach (NodeId iObj in arObjs)
                    if (iObj.Parent != null && iObj.Parent.Type == SQLObject.Schema)
                    {
                        // A null owner or name is replaced by the empty string, so the key always
                        // holds strings at both ends.
                        arObjTypeNameKey[0] = iObj.Owner ?? string.Empty;
                        arObjTypeNameKey[1] = iObj.Type;
                        arObjTypeNameKey[2] = iObj.Name ?? string.Empty;

                        Add(arObjTypeNameKey, iObj);
                    }
            }

			/// <summary>
			/// Returns null when nothing was indexed. Otherwise it builds one group per schema and
			/// joins the groups with Or, or returns the single group when there is only one schema.
			/// </summary>
			public CriteriaOperator CreateTree()
			{
				if (m_hdIndex.Count == 0)
					return null;

				// m_hdIndex is read as schema name, then a dictionary of SQLObject types, then a
				// dictionary whose keys are object names.
				List<CriteriaOperator> clist = new List<CriteriaOperator>(m_hdIndex.Count);
				foreach (string sSchemaName in m_hdIndex.Keys)
				{
					HybridDictionary hdTypes = (HybridDictionary)m_hdIndex[sSchemaName];
					List<GroupOperator> Go_arr = new List<GroupOperator>(hdTypes.Count);

					foreach (SQLObject sSQLObjectType in hdTypes.Keys)
					{
						// The type value compared in the filter is the resource string under
						// "SQLObject_" plus the enum name, not the raw enum value.
						string sObjTypeString = PLHelper.GetResString("SQLObject_" + sSQLObjectType.ToString());

						// BinaryOperator with two operands uses the default equality comparison.
						BinaryOperator itemType = new BinaryOperator(FIELD_OBJECT_TYPE, sObjTypeString);

						HybridDictionary hdNames = (HybridDictionary)hdTypes[sSQLObjectType];
						CriteriaOperator itemNames = null;
						// Several names for one type become a single IN condition; one name
						// becomes a plain equality. Table names {T1, T2} give Name IN (T1, T2),
						// and {V1} alone gives Name = V1.
						if (hdNames.Count > 1)
							itemNames = new InOperator(FIELD_OBJECT_NAME, hdNames.Keys);
						else
						{
							// In the one-name case, the enumerator is advanced once to reach that
							// single key.
							IEnumerator kEnum = hdNames.Keys.GetEnumerator();
							kEnum.MoveNext();
							itemNames = new BinaryOperator(FIELD_OBJECT_NAME, kEnum.Current);
						}

						Go_arr.Add(new GroupOperator(GroupOperatorType.And, new CriteriaOperator[] {itemType, itemNames}));
					}

					// Schema equality is the first operand of every per-schema group.
					BinaryOperator item = new BinaryOperator(FIELD_SCHEMA_NAME, sSchemaName);
					// With more than one type, the result is Schema = s And ((Type = t1 And
					// names1) Or (Type = t2 And names2)).
					if (Go_arr.Count > 1)
					{
						GroupOperator grOp = new GroupOperator (GroupOperatorType.Or, Go_arr);
						clist.Add(new GroupOperator (GroupOperatorType.And, new CriteriaOperator[] {item, grOp}));
					}
					else
					{
						// With only one type, the schema condition is inserted in front of that
						// type's operands and they are reused as one flat And: Schema = s And Type
						// = t And Name = n.
						Go_arr[0].Operands.Insert(0, item);

						clist.Add(new GroupOperator (GroupOperatorType.And, Go_arr[0].Operands));
					}
				}

				if (clist.Count > 1)
					return new GroupOperator(GroupOperatorType.Or, clist);
				else
					return clist[0];
			}

		}
		#endregion

        #region Nested Types: Space Support
        #region struct ObjectAndItsSpace
        /// <summary>
        /// Pairs an object node with the wrapper of its tablespace and an optional description, and
        /// exposes the pair through ICNSFullIDPair.
        /// </summary>
        public struct ObjectAndItsSpace : ICNSFullIDPair
        {
            public ObjectAndItsSpace(NodeId iObjID, CNS2TablespaceIDWrapper iTablespaceID, string sDescription = null)
            {
                ObjectID = iObjID;
                TablespaceID = iTablespaceID;
                Description = sDescription;
            }

            public NodeId ObjectID;
            public CNS2TablespaceIDWrapper TablespaceID;
            public string Description;

            #region ICNSFullIDPair Members
            public NodeId FirstID { get { return ObjectID; } }

            /// <summary>
            /// SecondID reads FullID through TablespaceID, so a pair needs a wrapper set before
            /// SecondID is used.
            /// </summary>
            public NodeId SecondID { get { return TablespaceID.FullID; } }

            /// <summary>
            /// Implemented explicitly so the interface property returns the public Description
            /// field of the same name.
            /// </summary>
            string ICNSFullIDPair.Description { get { return Description; } }
            #endregion
        }
        #endregion

        #region abstract class ObjectsAndTheirSpacesLoader
        /// <summary>
        /// Base for loaders that query objects together with their spaces. Subclasses give the SQL,
        /// the column names a condition may use, and the object type, and implement Process.
        /// </summary>
        private abstract class ObjectsAndTheirSpacesLoader
        {
            #region Abstracts
            protected abstract string Query { get; }
            protected abstract string SchemaField { get; }
            protected abstract string NameField { get; }
            protected abstract string TypeField { get; }

            public abstract SQLObject Type { get; }

            /// <summary>
            /// Process receives the list of pairs, an open connection, and the WHERE-clause formats
            /// from the loader's limitations generator.
            /// </summary>
            public abstract void Process(IList<CNS2FilterComponent.ObjectAndItsSpace> ilist, ICNSConnection iConn,
                IList<CNS2Loader.LimitationsGenerator.WhereClauseFormat> ilistWHEREClauseFormat);
            #endregion

            /// <summary>
            /// Fills the {0} slot of Query with " AND " followed by the formatted clause, so the
            /// query text must already contain a WHERE for the slot to extend.
            /// </summary>
            protected string FormatQuery(string sWHEREClauseFormat)
            {
                // The clause formatter gets SchemaField, NameField and TypeField for its column
                // slots, and null for the one between schema and name.
                return string.Format(Query,
                    string.Format(" AND {0}", CNS2Loader.LimitationsGenerator.WhereClauseGenerator.FormatClause(sWHEREClauseFormat,
                        SchemaField, null, NameField, TypeField)));
            }
        }
        #endregion

        #region abstract class ObjectsAndTheirSpacesLoader_All: ObjectsAndTheirSpacesLoader
        #region ObjectsAndTheirSpacesLoader_TableLUW
        private partial class ObjectsAndTheirSpacesLoader_TableLUW : ObjectsAndTheirSpacesLoader
        {
            /// <summary>
            /// The server version is kept per instance; only the constructor and Instance are shown
            /// for setting or reaching it.
            /// </summary>
            private ICNSVersion ServerVersion;
            #region Singleton
            /// <summary>
            /// The private constructor stops other classes from creating instances; callers use
            /// Instance.
            /// </summary>
            private ObjectsAndTheirSpacesLoader_TableLUW()
            {
            }
            /// <summary>
            /// Instance returns the shared s_Instance field.
            /// </summary>
            public static ObjectsAndTheirSpacesLoader_TableLUW Instance { get { return s_Instance; } }
            #endregion
        }
        #endregion
        #endregion
        #endregion
    }
}
