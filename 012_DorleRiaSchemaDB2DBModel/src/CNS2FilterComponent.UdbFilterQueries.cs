/*
 * Builds catalog queries that each list one kind of DB2 object, such as types, triggers, indexes,
 * packages, security objects or workload-management objects, by reading the syscat views. Every
 * class derives from FilterQuery_UDB. Each supplies a Query whose inner select renames catalog
 * columns to a shared set (schema, name, type and usually create_time), with a {0} slot in the
 * outer WHERE for a predicate. Constructors add the covered object kind to list_Details, and some
 * also set sqlObj and is_Checked. Field-name properties return null where the query has no such
 * column, and versioned subclasses swap in narrower queries.
 */
using System;
using System.Reflection;
using System.Linq;
using IBM.Data.DB2;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
  public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
  {
    partial class FilterProcessor
    {
      protected partial class FilterTypes_UDB : FilterQuery_UDB
      {
        /// <summary>
        /// The derived table t lets the predicate placed in {0} use the aliases schema, name, type
        /// and create_time, which a WHERE at the same level as the SELECT could not see. Metatype
        /// codes become readable labels. The ELSE branch would pass an unknown code through raw,
        /// but the IN list admits only the five mapped codes. Types in schemas starting with SYS
        /// are dropped. FOR READ ONLY WITH UR reads the catalog under uncommitted-read isolation,
        /// so the listing does not wait on locks held by other work.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(d.typeschema) AS schema,
  d.typename AS name,
  CASE d.metatype
    WHEN 'T' THEN 'Datatype'
    WHEN 'A' THEN 'ArrayDataType'
    WHEN 'R' THEN 'StructuredType'
    WHEN 'C' THEN 'CursorType'
    WHEN 'F' THEN 'RowType'
  ELSE d.metatype END AS type,
  d.create_time

FROM syscat.datatypes d

WHERE d.metatype IN ('T', 'R', 'A', 'C', 'F')
  AND d.typeschema NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        /// <summary>
        /// Null here matches a result that has no database-name column.
        /// </summary>
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Type listing that also admits metatype 'L', reported under the same ArrayDataType label as
      /// 'A'. It drops any type defined inside a module, meaning any row whose TYPEMODULENAME is
      /// not null. Only Query is replaced; every other member comes from FilterTypes_UDB.
      /// </summary>
      protected class FilterTypes_UDB_V97 : FilterTypes_UDB
      {
        protected override string Query
        {
          get
          {
            return
              @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(d.typeschema) AS schema,
  d.typename AS name,
  CASE d.metatype
    WHEN 'T' THEN 'Datatype'
    WHEN 'A' THEN 'ArrayDataType'
    WHEN 'R' THEN 'StructuredType'
    WHEN 'C' THEN 'CursorType'
    WHEN 'F' THEN 'RowType'
    WHEN 'L' THEN 'ArrayDataType'
  ELSE d.metatype END AS type,
  d.create_time

FROM syscat.datatypes d

WHERE d.metatype IN ('T', 'R', 'A', 'C', 'F', 'L')
  AND d.typeschema NOT LIKE 'SYS%'
  AND d.TYPEMODULENAME is null
) t
WHERE 
  {0}

FOR READ ONLY WITH UR";
          }
        }
      }

      /// <summary>
      /// Lists triggers whose definer is not SYSIBM, each reported under the fixed type label
      /// 'Trigger'.
      /// </summary>
      class FilterTriggers_UDB : FilterQuery_UDB
      {
        public override string Name { get { return "syscat.triggers"; } }

        /// <summary>
        /// Registers Trigger as the covered object kind; sqlObj and is_Checked keep whatever
        /// FilterQuery_UDB assigns.
        /// </summary>
        public FilterTriggers_UDB()
        {
          list_Details.Add(SQLObject.Trigger);
        }        
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT 
  SYSIBM.RTRIM(tr.trigschema) AS schema,
  tr.trigname AS name,
  'Trigger' AS type,
  tr.create_time

FROM syscat.triggers tr

WHERE tr.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists user-defined indexes, joined to their table so that indexes on nicknames can be
      /// treated separately.
      /// </summary>
      class FilterIndexes_UDB : FilterQuery_UDB
      {
        public override string Name { get { return "syscat.indexes"; } }

        public FilterIndexes_UDB()
        {
          list_Details.Add(SQLObject.Index);
        }
        /// <summary>
        /// For a table whose type is not 'N', every user-defined index not defined by SYSIBM is
        /// kept. For a nickname (type 'N'), an index is kept only if no constraint of the same name
        /// matches through the left join and its uniquerule is not 'P'. So a primary-key index on a
        /// nickname is dropped, while a plain index on an ordinary table is kept.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(i.indschema) AS schema,
  i.indname AS name,
  'Index' AS type,
  i.create_time

FROM syscat.indexes i
INNER JOIN syscat.tables t
  ON  t.tabschema = i.tabschema
  AND t.tabname = i.tabname
LEFT OUTER JOIN syscat.tabconst tc
  ON  tc.tabschema = i.indschema
  AND tc.tabname = i.tabname
  AND tc.constname = i.indname

WHERE i.user_defined = 1
  AND ( t.type <> 'N' OR ( tc.constname IS NULL AND i.uniquerule <> 'P' ) )
  AND i.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists user-created sequences and sequence aliases.
      /// </summary>
      class FilterSequences_UDB : FilterQuery_UDB
      {
        public override string Name { get { return "syscat.sequences"; } }

        public FilterSequences_UDB()
        {
          list_Details.Add(SQLObject.Sequence);
        }
        /// <summary>
        /// A seqtype of 'A' is labelled Alias and any other seqtype is labelled Sequence. Origin
        /// 'U' keeps user-created sequences and leaves out system-generated ones, such as those
        /// behind identity columns.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(s.seqschema) AS schema,
  s.seqname AS name,
  case s.seqtype when 'A' then 'Alias' else 'Sequence' end AS type,
  s.create_time

FROM syscat.sequences s

WHERE s.owner <> 'SYSIBM' AND
      s.origin = 'U'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists transforms; this is one of the filters whose constructor sets is_Checked to true.
      /// </summary>
      class FilterTransforms_UDB : FilterQuery_UDB
      {
        public FilterTransforms_UDB()
        {
          is_Checked = true;
          list_Details.Add(SQLObject.Transform);
        }
        public override string Name { get { return "syscat.transforms"; } }
        /// <summary>
        /// syscat.transforms supplies no create_time here, so the result has only schema, name and
        /// type. The type name is right-trimmed as well as the schema.
        /// </summary>
        protected override string Query { get { return @"
      SELECT schema, name, type
      FROM (
      SELECT
        SYSIBM.RTRIM(tra.typeschema) AS schema,
        SYSIBM.RTRIM(tra.typename) AS name,		
        'Transform' AS type
      
      FROM syscat.transforms tra
      ) t
      WHERE 
        {0}
      
      FOR READ ONLY WITH UR"; } }
        /// <summary>
        /// Null matches the missing create_time column in Query.
        /// </summary>
        protected override string CreationTimeField { get { return null; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists index extensions not defined by SYSIBM, with is_Checked explicitly cleared.
      /// </summary>
      class FilterIExtensions_UDB : FilterQuery_UDB
      {
        public FilterIExtensions_UDB()
        {
          is_Checked = false;
          list_Details.Add(SQLObject.IndexExtension);
        }
        public override string Name { get { return "syscat.indexextensions"; } }
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(ie.ieschema) AS schema,
  ie.iename AS name,
  'IndexExtension' AS type,
  ie.create_time
  
FROM syscat.indexextensions ie

WHERE ie.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }

      }

      /// <summary>
      /// Lists packages that no routine depends on, with is_Checked set to true.
      /// </summary>
      class FilterPackages_UDB : FilterQuery_UDB
      {
        public FilterPackages_UDB()
        {
          is_Checked = true;
          list_Details.Add(SQLObject.Package);
        }
        public override string Name { get { return "syscat.packages"; } }
        /// <summary>
        /// The correlated count drops any package that appears in syscat.routinedep as a dependency
        /// of type 'K' (package). The inner select keeps pkg_create_time so the outer predicate can
        /// filter on it, even though the outer select returns only schema, name and type. DISTINCT
        /// collapses rows that share schema and name, for example several versions of one package.
        /// </summary>
        protected override string Query { get { return @"
SELECT DISTINCT schema, name, type
FROM (
SELECT
  SYSIBM.RTRIM(ps.pkgschema) AS schema,
  ps.pkgname AS name,
  'Package' AS type,
  ps.pkg_create_time
   
FROM syscat.packages ps

WHERE (SELECT count(*) FROM syscat.routinedep WHERE btype = 'K' AND bschema = ps.pkgschema AND bname = ps.pkgname) = 0
  AND ps.definer <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        /// <summary>
        /// The creation-time column is the date part of PKG_CREATE_TIME, a column that the derived
        /// table t exposes. DatabaseNameField is not overridden here, so it keeps the base value.
        /// </summary>
        protected override string CreationTimeField { get { return "sysibm.date(PKG_CREATE_TIME)"; } }
      }

      /// <summary>
      /// Lists global variables not owned by SYSIBM, placed under the database node through sqlObj.
      /// </summary>
      protected class FilterVariables_UDB : FilterQuery_UDB
      {
        public FilterVariables_UDB()
        {
          sqlObj = SQLObject.Database;
          list_Details.Add(SQLObject.Variable);
        }
        public override string Name { get { return "syscat.variables"; } }
        /// <summary>
        /// Version string attached to this filter; the subclass below raises it to 9.7.0.
        /// </summary>
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(s.varschema) AS schema,
  s.varname AS name,
  'Variable' AS type,
  s.create_time

FROM syscat.variables s

WHERE s.owner <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Variable listing that also excludes variables declared inside a module (VARMODULENAME not
      /// null). The version string becomes 9.7.0, and the constructor and DatabaseNameField are
      /// inherited.
      /// </summary>
      class FilterVariables_UDB_V97 : FilterVariables_UDB
      {
        public override string VersionObject { get { return "9.7.0"; } }
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(s.varschema) AS schema,
  s.varname AS name,
  'Variable' AS type,
  s.create_time

FROM syscat.variables s

WHERE s.owner <> 'SYSIBM' and s.VARMODULENAME is null
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
      }

      /// <summary>
      /// Lists column masks and row permissions from syscat.controls, under version string 10.0.
      /// With no constructor, nothing is added to list_Details.
      /// </summary>
      class FilterMaskRowPermission_UDB_V10 : FilterQuery_UDB
      {
        public override string VersionObject
        {
          get
          {
            return "10.0";
          }
        }
        public override string Name { get { return "syscat.controls"; } }
        protected override string Query
        {
          get
          {
            // Column names are upper case, but DB2 folds unquoted identifiers, so a predicate in
            // {0} written as schema or name still matches. A CONTROLTYPE of 'R' becomes
            // RowPermission and every other value becomes Mask. The derived table needs no alias
            // because only one source is involved.
            return @"
SELECT * FROM
   (SELECT SYSIBM.RTRIM(CONTROLSCHEMA) AS SCHEMA, SYSIBM.RTRIM(CONTROLNAME) AS NAME,
    CASE CONTROLTYPE WHEN 'R' THEN 'RowPermission' ELSE 'Mask' END AS TYPE,
    CREATE_TIME
    FROM SYSCAT.CONTROLS)
WHERE 
  {0}
FOR READ ONLY WITH UR";
          }
        }
      }

      /// <summary>
      /// Lists modules not owned by SYSIBM, placed under the database node.
      /// </summary>
      class FilterModules_UDB : FilterQuery_UDB
      {
        public FilterModules_UDB()
        {
          sqlObj = SQLObject.Database;
          list_Details.Add(SQLObject.Module);
        }
        public override string Name { get { return "syscat.modules"; } }
        public override string VersionObject { get { return "9.7.0"; } }
        /// <summary>
        /// An alias module gets '(M)' appended to its name, so an alias MYMOD is listed as
        /// MYMOD(M). Moduletype 'A' maps to Alias, 'M' to Module and 'P' to PL/SQL Package. The
        /// CASE has no ELSE, so any other moduletype yields a NULL type.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  SYSIBM.RTRIM(s.moduleschema) AS schema,
  case when moduletype='A' then s.modulename||'(M)' else s.modulename end AS name,
  case when moduletype='A' then 'Alias' when moduletype='M' then 'Module' when moduletype='P' then 'PL/SQL Package' end AS type,
  s.create_time

FROM syscat.modules s

WHERE s.owner <> 'SYSIBM'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists audit policies. These have no schema, so the query returns only name, type and
      /// create_time.
      /// </summary>
      class FilterAuditPolicies_UDB : FilterQuery_UDB
      {
        public FilterAuditPolicies_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.AuditPolicy);
        }
        public override string VersionObject { get { return "9.5.0"; } }
        public override string Name { get { return "syscat.auditpolicies"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ap.auditpolicyname AS name,
  'AuditPolicy' AS type,
  ap.create_time	
     
FROM syscat.auditpolicies ap
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        /// <summary>
        /// Null matches the schema column that the audit-policy result does not have.
        /// </summary>
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists histogram templates, leaving out those whose names start with SYS. The objects are
      /// schema-less, so only name, type and create_time are returned.
      /// </summary>
      class FilterHistogramTemplates_UDB : FilterQuery_UDB
      {
        public FilterHistogramTemplates_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.HistogramTemplate);
        }
        public override string Name { get { return "syscat.histogramtemplates"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @" 
SELECT name, type, create_time
FROM (
SELECT
  ht.TEMPLATENAME AS name,
  'HistogramTemplate' AS type,
  ht.create_time	
   
FROM syscat.histogramtemplates ht

WHERE ht.TEMPLATENAME NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists every threshold from syscat.thresholds as a schema-less object with a creation time.
      /// </summary>
      class FilterThresholds_UDB : FilterQuery_UDB
      {
        public FilterThresholds_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.Threshold);
        }
        public override string Name { get { return "syscat.thresholds"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.thresholdname AS name,
  'Threshold' AS type,
  ts.create_time	
     
FROM syscat.thresholds ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists security label components as schema-less objects, under version string 9.0.0.
      /// </summary>
      class FilterSecurityLabelComponents_UDB : FilterQuery_UDB
      {
        public FilterSecurityLabelComponents_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.SecurityLabelComponent);
        }
        public override string VersionObject { get { return "9.0.0"; } }
        public override string Name { get { return "syscat.securitylabelcomponents"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.compname AS name,
  'SecurityLabelComponent' AS type,
  ts.create_time	
     
FROM syscat.securitylabelcomponents ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists security labels. Each label is joined to its policy through secpolicyid.
      /// </summary>
      class FilterSecurityLabels_UDB : FilterQuery_UDB
      {
        public FilterSecurityLabels_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.SecurityLabel);
        }
        public override string VersionObject { get { return "9.0.0"; } }
        public override string Name { get { return "syscat.securitylabels"; } }
        /// <summary>
        /// The schema column carries the owning security policy name, so labels are listed under
        /// their policy instead of a real schema.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  sp.secpolicyname AS schema,
  ts.seclabelname AS name,
  'SecurityLabel' AS type,
  ts.create_time	
     
FROM syscat.securitylabels ts
INNER JOIN syscat.securitypolicies sp
  ON sp.secpolicyid = ts.secpolicyid

) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
      }

      /// <summary>
      /// Lists security policies as schema-less objects, under version string 9.0.0.
      /// </summary>
      class FilterSecurityPolicies_UDB : FilterQuery_UDB
      {
        public FilterSecurityPolicies_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.SecurityPolicy);
        }
        public override string VersionObject { get { return "9.0.0"; } }
        public override string Name { get { return "syscat.securitypolicies"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.secpolicyname AS name,
  'SecurityPolicy' AS type,
  ts.create_time	
     
FROM syscat.securitypolicies ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists wrappers. The result has only name and type, so CreationTimeField, DatabaseNameField
      /// and SchemaNameField all return null.
      /// </summary>
      class FilterWrappers_UDB : FilterQuery_UDB
      {
        public FilterWrappers_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.Wrapper);
        }
        public override string Name { get { return "syscat.wrappers"; } }
        protected override string Query { get { return @"
SELECT name, type
FROM (
SELECT
  ts.wrapname AS name,
  'Wrapper' AS type
     
FROM syscat.wrappers  ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string CreationTimeField { get { return null; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists workloads, leaving out those whose names start with SYS, such as the built-in
      /// default workloads.
      /// </summary>
      class FilterWorkloads_UDB : FilterQuery_UDB
      {
        public FilterWorkloads_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.Workload);
        }
        public override string Name { get { return "syscat.workloads"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.workloadname AS name,
  'WorkLoad' AS type,
  ts.create_time	
     
FROM syscat.workloads ts

WHERE ts.workloadname NOT LIKE 'SYS%'
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists every work class set as a schema-less object with a creation time.
      /// </summary>
      class FilterWorkclasSets_UDB : FilterQuery_UDB
      {
        public FilterWorkclasSets_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.WorkClassSet);
        }
        public override string Name { get { return "syscat.workclasssets"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.workclasssetname AS name,
  'WorkClassSet' AS type,
  ts.create_time	
     
FROM syscat.workclasssets ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists trusted contexts. Name gives the view in lower case while the query uses upper case;
      /// DB2 treats the unquoted names the same.
      /// </summary>
      class FilterTrustedContexts_UDB : FilterQuery_UDB
      {
        public FilterTrustedContexts_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.TrustedContext);
        }
        public override string Name { get { return "syscat.contexts"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.CONTEXTNAME AS name,
  'TrustedContext' AS type,
  ts.create_time	
     
FROM syscat.CONTEXTS ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists event monitors using only name and type, so all three field-name properties return
      /// null.
      /// </summary>
      class FilterEventMonitors_UDB : FilterQuery_UDB
      {
        public FilterEventMonitors_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.EventMonitor);
        }
        public override string Name { get { return "syscat.eventmonitors"; } }
        protected override string Query { get { return @"
SELECT name, type
FROM (
SELECT
  ts.evmonname AS name,
  'EventMonitor' AS type
     
FROM syscat.eventmonitors ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string CreationTimeField { get { return null; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists roles as schema-less objects with a creation time.
      /// </summary>
      class FilterRoles_UDB : FilterQuery_UDB
      {
        public FilterRoles_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.Role);
        }
        public override string Name { get { return "syscat.roles"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type, create_time
FROM (
SELECT
  ts.rolename AS name,
  'Role' AS type,
  ts.create_time	
     
FROM syscat.ROLES ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists federated remote servers using only name and type, with no schema or creation-time
      /// column.
      /// </summary>
      class FilterRemoteServers_UDB : FilterQuery_UDB
      {
        public FilterRemoteServers_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.RemoteServer);
        }
        public override string Name { get { return "syscat.servers"; } }
        protected override string Query { get { return @"
SELECT name, type
FROM (
SELECT
  ts.servername AS name,
  'RemoteServer' AS type
     
FROM syscat.servers ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string CreationTimeField { get { return null; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists work action sets using only name and type, so creation time, database name and
      /// schema name are all null.
      /// </summary>
      class FilterWorkActionSets_UDB : FilterQuery_UDB
      {
        public FilterWorkActionSets_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.WorkActionSet);
        }
        public override string Name { get { return "syscat.workactionsets"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT name, type
FROM (
SELECT
  ts.ACTIONSETNAME AS name,
  'WorkActionSet' AS type
     
FROM syscat.WORKACTIONSETS ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string CreationTimeField { get { return null; } }
        protected override string DatabaseNameField { get { return null; } }
        protected override string SchemaNameField
        {
          get
          {
            return null;
          }
        }
      }

      /// <summary>
      /// Lists service classes. The schema column carries PARENTSERVICECLASSNAME, so subclasses
      /// group under their parent. DatabaseNameField and SchemaNameField are not overridden.
      /// </summary>
      class FilterServiceClasses_UDB : FilterQuery_UDB
      {
        public FilterServiceClasses_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.ServiceClass);
        }
        public override string Name { get { return "syscat.serviceclasses"; } }
        public override string VersionObject { get { return "9.5.0"; } }
        protected override string Query { get { return @"
SELECT schema, name, type, create_time
FROM (
SELECT
  ts.PARENTSERVICECLASSNAME AS schema,
  ts.SERVICECLASSNAME AS name,
  'ServiceClass' AS type,
  ts.create_time	
     
FROM syscat.SERVICECLASSES ts
) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
      }

      /// <summary>
      /// Lists user mappings from syscat.useroptions, with the server name in the schema column and
      /// the authorization ID as the name.
      /// </summary>
      class FilterUserMappings_UDB : FilterQuery_UDB
      {
        public FilterUserMappings_UDB()
        {
          sqlObj = SQLObject.Database;
          is_Checked = false;
          list_Details.Add(SQLObject.UserMapping);
        }
        public override string Name { get { return "syscat.useroptions"; } }
        /// <summary>
        /// The result has no create_time, which is why CreationTimeField is set to null below.
        /// </summary>
        protected override string Query { get { return @"
SELECT schema, name, type
FROM (
SELECT
  ts.servername AS schema,
  ts.authid AS name,
  'UserMapping' AS type
     
FROM syscat.useroptions ts

) t
WHERE 
  {0}

FOR READ ONLY WITH UR"; } }
        protected override string CreationTimeField { get { return null; } }
      }
    }
  }
}
