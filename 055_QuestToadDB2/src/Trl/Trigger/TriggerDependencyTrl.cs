/*
 * Builds the "uses" and "used by" dependency lists for a DB2 trigger. Init creates the catalog
 * queries once, as static Sql objects shared by every instance. Each query is tagged for LUW
 * ("DB2") or z/OS ("DB2ZOS"), and some get extra texts for later versions through Add. The
 * constructor turns the trigger's schema and name into a parameter pair that binds to the two
 * placeholders of each query. The generate methods choose queries by connection type and pass each
 * one, with a QueryDone callback, to TrlUtil.CreateDependencyCollection; the callback then fixes
 * column names, captions and row values. The generate methods pass the static fields as they are,
 * so Init has to have run first.
 */
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.DB2.Trl.Trigger
{
    /// <summary>
    /// trigger dependency
    /// </summary>
    internal sealed class TriggerDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Shared across all instances and filled only by Init. Each field holds one logical query,
        /// which may carry several platform or version texts.
        /// </summary>
        private static Sql sqlUsesTrigDep;
        private static Sql sqlUsesRoutines;
        private static Sql sqlUsesSchema;
        private static Sql sqlUsesAlias;
        private static Sql sqlUsesPackage;
        private static Sql sqlUsesTable;
        private static Sql sqlUsesView;
        private static Sql sqlUsesFunction;
        private static Sql sqlUsesProcedure;
        private static Sql sqlUsesSynonym;
        private static Sql sqlUsesSequence;
        private static Sql sqlUsesVariable;
        private static Sql sqlUsedByPackage;
        /// <summary>
        /// Holds the trigger schema, then the trigger name. This order matches the first and second
        /// ? placeholder in every query below.
        /// </summary>
        private readonly object[] parameters;

        public static void Init()
        {
            // Only sqlUsesTrigDep is tested because it is assigned first. Any later call returns
            // before building or re-adding texts, so Add never appends a duplicate.
            if (sqlUsesTrigDep != null)
                return;
            // LUW objects listed in Syscat.TrigDep. BType 'F' rows are left out because
            // sqlUsesRoutines resolves them. 'Q' is spelled out as 'Sequence' and other codes pass
            // through raw for TranslateDB2ObjectTypeName. The empty SpecificName keeps the same
            // columns as the routine query.
            sqlUsesTrigDep = new Sql(typeof(TriggerDependencyTrl), "UsesTrigDep", "Uses TrigDep", @" select d.BSchema as Schema, d.BName as Name, 
    cast('' as varchar(128)) as SpecificName, 
    case d.BType
    when 'Q' then 'Sequence'
    else d.BType
    end as TYPE
    from Syscat.TrigDep d
    where TrigSchema = ? and TrigName = ? and BType <> 'F'
    for fetch only with UR", "DB2", "8.1");
            // Text registered for version 10.0. It adds DISTINCT and the table's control column.
            // It also joins DATATYPES for 'R' rows so user types show as DistinctType (METATYPE
            // 'T') or ArrayType ('A' or 'L').
            sqlUsesTrigDep.Add(@" SELECT distinct d.BSchema AS Schema,
       d.BName AS Name,
       CAST ('' AS VARCHAR (128)) AS SpecificName,
       CASE
            WHEN d.BType = 'Q' THEN 'Sequence'
            WHEN dt.METATYPE = 'T' THEN 'DistinctType'
            WHEN dt.METATYPE in ('A','L') THEN 'ArrayType'
       ELSE d.BType END AS TYPE,
       t.control,
       dt.METATYPE
  FROM Syscat.TrigDep d
       LEFT OUTER JOIN Syscat.Tables t
          ON BSchema = t.TabSchema AND BName = t.TabName
       LEFT OUTER JOIN SYSCAT.DATATYPES dt ON d.BTYPE = 'R' 
            AND dt.TYPESCHEMA = d.BSCHEMA AND dt.TYPENAME = d.BNAME 
 WHERE TrigSchema = ? and TrigName = ? and BType <> 'F'
 for fetch only with UR", "DB2", "10.0");

            // Resolves 'F' dependencies by joining BName to the routine's specific name. The row
            // then carries both the routine name and the specific name, which QueryDone_LUW uses
            // to build the displayed name.
            sqlUsesRoutines = new Sql(typeof(TriggerDependencyTrl), "UsesRoutines", "Uses Routines", @" select d.BSchema as Schema, r.RoutineName as Name, r.SpecificName as SpecificName, r.RoutineType as Type
    from Syscat.TrigDep d, Syscat.Routines r
    where d.TrigSchema = ? and d.TrigName = ? and d.BType = 'F' and 
    d.BSchema = r.RoutineSchema and d.BName = r.SpecificName  
 for fetch only with UR", "DB2", "8.1");

            // Returns exactly one row that echoes the bound schema as a 'Schema' dependency. For
            // example, parameters ("S1", "TRG") give Name "S1". The name parameter is selected but
            // unused, which keeps two placeholders like every other query.
            sqlUsesSchema = new Sql(typeof(TriggerDependencyTrl), "UsesSchema", "Uses Schema", @" with Param (Schema, Name) as 
(
  select cast(? as varchar(128)), cast(? as varchar(128)) from SysIbm.SysDummy1
)
  select cast(null as varchar(128)) as Schema, p.Schema as Name, cast('' as varchar(128)) as SpecificName, 'Schema' as Type
    from Param p
 for fetch only with UR", "DB2", "8.1");

            // Finds packages that depend on the trigger's subject table, not on the trigger
            // itself, by matching PackageDep BSchema/BName to the trigger's TabSchema/TabName.
            // Name becomes "PKG.VERSION" after trimming both parts, and SpecificName becomes a hex
            // literal of the package's unique id, such as X'...'.
            sqlUsedByPackage = new Sql(typeof(TriggerDependencyTrl), "UsedByPackage", "Used By Package", @" select d.PkgSchema as Schema, 
 cast(SYSIBM.rtrim(d.PkgName) || '.' || SYSIBM.rtrim(p.PkgVersion) as varchar(254)) as Name, 
 cast('X''' || HEX(d.Unique_ID) || '''' as varchar(128)) as SpecificName, 
 'Package' as Type 
  from Syscat.Triggers, Syscat.PackageDep d, Syscat.Packages p
 where TrigSchema = ? and TrigName = ? 
  and d.BSchema = TabSchema and d.BName = TabName
 and d.BType in ('T', 'S', 'U', 'V', 'W')
 and p.PkgSchema = d.PkgSchema and p.PkgName = d.PkgName 
 and p.Unique_id = d.Unique_id
 order BY 1, 2, 3  
    for fetch only with UR", "DB2", "8.1");

            // From here on the z/OS queries bind schema and name to dcollid and dname of
            // SYSPACKDEP, that is, the collection and name of the trigger's own package, with
            // dtype 'T'.
            sqlUsesAlias = new Sql(typeof(TriggerDependencyTrl), "UsesAlias", "Uses Alias", @" SELECT 
  SYSIBM.RTRIM(bqualifier) as SCHEMA, 
  cast(SYSIBM.RTRIM(bname) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as""SPECIFIC NAME"", 
  'Alias' as ""OBJECT TYPE"" 
FROM 
  sysibm.syspackdep 
WHERE 
  dcollid = ? and dname = ? 
  AND bType = 'A ' 
  AND dtype = 'T ' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Lists the trigger's own package from SYSPACKAGE (collid = schema, name = trigger
            // name, type 'T'). NAME is name.version and SPECIFIC NAME is the consistency token as
            // a hex literal. QueryDone_ZOS's "Package" branch runs CheckPkgVersion on these rows.
            sqlUsesPackage = new Sql(typeof(TriggerDependencyTrl), "UsesPackage", "Uses Package", @" SELECT DISTINCT
  SYSIBM.RTRIM(collid) as SCHEMA,
  cast(SYSIBM.RTRIM(name) || '.' || SYSIBM.RTRIM(version) as varchar(254)) as NAME,
  cast('X''' || hex(contoken) || '''' as varchar(128)) as ""SPECIFIC NAME"",
  'Package' as ""OBJECT TYPE""
FROM
  sysibm.syspackage 
WHERE 
  collid = ? and name = ?
  AND type = 'T '
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // The first branch gives the trigger's subject table from SYSTRIGGERS, labelled by
            // table type. The second gives tables the trigger package depends on (btype 'T' or
            // 'G'). UNION drops rows that match in all columns.
            sqlUsesTable = new Sql(typeof(TriggerDependencyTrl), "UsesTable1", "Uses Table1", @" with Param (Schema, Name) as 
(
  select cast(? as varchar(128)), cast(? as varchar(128)) from SysIbm.SysDummy1
)
  SELECT SYSIBM.RTRIM(t.creator) as SCHEMA, 
  cast(SYSIBM.RTRIM(t.name) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  case(t.type) 
    when 'T' then 'Table' 
    when 'V' then 'View' 
    when 'A' then 'Alias' 
    when 'M' then 'MQ Table' 
    when 'G' then 'Global temp table' 
    when 'X' then  'Auxiliary Table' 
  end as ""OBJECT TYPE"" 
  FROM sysibm.systriggers g, sysibm.systables t, Param p 
  WHERE g.schema = p.Schema and g.name = p.Name 
  AND g.tbowner = t.creator 
  AND g.tbname = t.name 
  UNION
  SELECT DISTINCT SYSIBM.RTRIM(t.creator) as SCHEMA, 
  cast(SYSIBM.RTRIM(t.name) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  case(t.type) 
    when 'T' then 'Table' 
  end as ""OBJECT TYPE"" 
  FROM sysibm.syspackdep p, sysibm.systables t, Param r 
 WHERE p.dcollid = r.Schema and p.dname = r.Name 
  AND p.bqualifier = t.creator 
  AND p.bname = t.name 
  AND (p.btype = 'T' 
  OR p.btype = 'G')
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Version 10.0 text: it is the same as the 8.1 query, with t.control added to both
            // UNION branches.
            sqlUsesTable.Add(@" with Param (Schema, Name) as 
(
  select cast(? as varchar(128)), cast(? as varchar(128)) from SysIbm.SysDummy1
)
  SELECT SYSIBM.RTRIM(t.creator) as SCHEMA, 
  cast(SYSIBM.RTRIM(t.name) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  case(t.type) 
    when 'T' then 'Table' 
    when 'V' then 'View' 
    when 'A' then 'Alias' 
    when 'M' then 'MQ Table' 
    when 'G' then 'Global temp table' 
    when 'X' then  'Auxiliary Table' 
  end as ""OBJECT TYPE"", t.control 
  FROM sysibm.systriggers g, sysibm.systables t, Param p 
  WHERE g.schema = p.Schema and g.name = p.Name 
  AND g.tbowner = t.creator 
  AND g.tbname = t.name 
  UNION
  SELECT DISTINCT SYSIBM.RTRIM(t.creator) as SCHEMA, 
  cast(SYSIBM.RTRIM(t.name) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  case(t.type) 
    when 'T' then 'Table' 
  end as ""OBJECT TYPE"",t.control 
  FROM sysibm.syspackdep p, sysibm.systables t, Param r 
 WHERE p.dcollid = r.Schema and p.dname = r.Name 
  AND p.bqualifier = t.creator 
  AND p.bname = t.name 
  AND (p.btype = 'T' 
  OR p.btype = 'G')
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "10.0");

            // View dependencies of the trigger package (bType 'V').
            sqlUsesView = new Sql(typeof(TriggerDependencyTrl), "UsesView", "Uses View", @" SELECT 
  SYSIBM.RTRIM(bqualifier) as SCHEMA, 
  cast(SYSIBM.RTRIM(bname) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  'View' as ""OBJECT TYPE"" 
FROM 
  sysibm.syspackdep 
WHERE 
  dcollid = ? and dname = ? 
  AND bType = 'V' 
  AND dtype = 'T' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // z/OS text added to the same sqlUsesSchema object as the LUW one. Here the schema is
            // read from SYSTRIGGERS, so a row comes back only when the trigger exists.
            sqlUsesSchema.Add(@" SELECT 
  cast(null as varchar(128)) as SCHEMA, 
  cast(schema as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  'Schema' as ""OBJECT TYPE"" 
FROM sysibm.systriggers 
  where 
  schema = ? and name = ? 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // The row-value IN lists (DNAME, DCOLLID) against (objNAME, objQUALIFIER), swapped
            // from the CTE's column order so name meets name. The SYSPARMS left join adds no
            // columns but repeats a routine once per matching parameter row, and DISTINCT folds
            // those repeats back to one.
            sqlUsesFunction = new Sql(typeof(TriggerDependencyTrl), "UsesFunction", "Uses Function", @" with Params (objQUALIFIER, objNAME ) 
  as (select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1)

SELECT DISTINCT
  SYSIBM.RTRIM(D.BQUALIFIER) as SCHEMA, 
  cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as NAME, 
  SYSIBM.RTRIM(R.SPECIFICNAME) as ""SPECIFIC NAME"", 
  'Function' as ""OBJECT TYPE"" 
FROM SYSIBM.SYSPACKDEP D 
  JOIN SYSIBM.SYSROUTINES R 
  ON D.BQUALIFIER = R.SCHEMA 
  AND D.BNAME = R.SPECIFICNAME 
  LEFT OUTER JOIN SYSIBM.SYSPARMS P 
  ON D.BQUALIFIER = P.SCHEMA
  AND D.BNAME = P.SPECIFICNAME
  AND P.ROWTYPE = 'P'
WHERE (D.DNAME, D.DCOLLID) in (select objNAME, objQUALIFIER from Params) 
  AND D.DTYPE = 'T' 
  AND D.BTYPE = 'F' 
  AND R.ROUTINETYPE = 'F' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Procedure dependencies use BTYPE 'O' and are filtered to ROUTINETYPE 'P ' inside the
            // join. Otherwise they follow the same Params and DISTINCT pattern as the function
            // query.
            sqlUsesProcedure = new Sql(typeof(TriggerDependencyTrl), "UsesProcedure", "Uses Procedure", @" with Params (objQUALIFIER, objNAME ) 
  as (select cast(? as varchar(128)), cast(? as varchar(128)) from sysibm.sysdummy1)
SELECT DISTINCT
  SYSIBM.RTRIM(R.SCHEMA) as SCHEMA, 
  cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as NAME, 
  SYSIBM.RTRIM(R.SPECIFICNAME) as ""SPECIFIC NAME"", 
  'Procedure' as ""OBJECT TYPE"" 
FROM SYSIBM.SYSPACKDEP D 
  JOIN SYSIBM.SYSROUTINES R 
  ON D.BQUALIFIER = R.SCHEMA 
  AND D.BNAME = R.SPECIFICNAME 
  AND R.ROUTINETYPE = 'P ' 
  LEFT OUTER JOIN SYSIBM.SYSPARMS P 
  ON D.BQUALIFIER = P.SCHEMA
  AND D.BNAME = P.SPECIFICNAME
  AND P.ROUTINETYPE = 'P '
WHERE (D.DNAME, D.DCOLLID) in (select objNAME, objQUALIFIER from Params) 
  AND D.DTYPE = 'T ' 
  AND D.BTYPE = 'O ' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Synonym dependencies of the trigger package (bType 'S').
            sqlUsesSynonym = new Sql(typeof(TriggerDependencyTrl), "UsesSynonym", "Uses Synonym", @" SELECT 
  SYSIBM.RTRIM(bqualifier) as SCHEMA, 
  cast(SYSIBM.RTRIM(bname) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as ""SPECIFIC NAME"", 
  'Synonym' as ""OBJECT TYPE"" 
FROM 
  sysibm.syspackdep 
WHERE 
  dcollid = ? and dname = ? 
  AND bType = 'S' 
  AND dtype = 'T' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Sequence dependencies of the trigger package (bType 'Q ').
            sqlUsesSequence = new Sql(typeof(TriggerDependencyTrl), "UsesSequence", "Uses Sequence", @" SELECT 
  SYSIBM.RTRIM(bqualifier) as SCHEMA, 
  cast(SYSIBM.RTRIM(bname) as varchar(254)) as NAME, 
  cast('' as varchar(128)) as""SPECIFIC NAME"", 
  'Sequence' as ""OBJECT TYPE"" 
FROM 
  sysibm.syspackdep 
WHERE 
  dcollid = ? and dname = ? 
  AND bType = 'Q ' 
  AND dtype = 'T ' 
  order by 4, 1, 2 
  FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");

            // Reads SYSDEPENDENCIES directly rather than SYSPACKDEP and is registered for z/OS
            // 11.1. Its result has no SPECIFIC NAME column, so QueryDone_ZOS gets -1 for that
            // index here. Only "Function" rows read that index, and this query yields only
            // "Variable" rows.
            sqlUsesVariable = new Sql(typeof(TriggerDependencyTrl), "UsesVariable", "Uses Variable", @"
SELECT 
  DEP.BSCHEMA SCHEMA, 
  DEP.BNAME NAME,
  'Variable' as ""OBJECT TYPE""
FROM SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'B'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
", "DB2ZOS", "11.1");
        }

        public TriggerDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            // The caption uses the base class's Parser. The query parameters below come from a
            // separate TrlParser built over the same trl string.
            Description = Global.GetString("{0} {1}.{2}",
                        GlobalString.Trigger,
                        Parser.Schema,
                        Parser.DatabaseObject);

            TrlParser trlParser = new TrlParser(trl);
            parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
        }

        /// <summary>
        /// A used-by list exists only for LUW. For any other connection type the collection is
        /// returned empty.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection theCollection = new TrlCollection();

            if (Connection.Type == "DB2")
            {
                // The Location suffix names each query's node under the trigger, for example
                // ".../USEDBY/SQL1".
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1",
                            Connection, sqlUsedByPackage, parameters, new QueryDoneProcessing(QueryDone_LUW)));
            }

            return theCollection;
        }

        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection theCollection = new TrlCollection();

            // Only the exact type "DB2" takes the LUW branch. Every other connection type gets the
            // z/OS set.
            if (Connection.Type == "DB2")
            {
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1",
                            Connection, sqlUsesTrigDep, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2",
                            Connection, sqlUsesRoutines, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3",
                            Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_LUW)));
            }
            else
            {
                // The ten z/OS queries are numbered SQL1 to SQL10 in the order they are added, and
                // each uses QueryDone_ZOS.
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1",
                            Connection, sqlUsesAlias, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2",
                            Connection, sqlUsesPackage, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3",
                            Connection, sqlUsesTable, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4",
                            Connection, sqlUsesView, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL5",
                            Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL6",
                            Connection, sqlUsesFunction, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL7",
                            Connection, sqlUsesProcedure, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL8",
                            Connection, sqlUsesSynonym, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL9",
                            Connection, sqlUsesSequence, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
                theCollection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL10",
                            Connection, sqlUsesVariable, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
            }
            return theCollection;
        }

        /// <summary>
        /// Query done, set some column headers.
        /// </summary>
        public void QueryDone_LUW(object sender, EventArgs e)
        {
            // If the sender carries no table, the method leaves without changes.
            FastTable theDataTable = TrlUtil.GetDataTable(sender);
            if (theDataTable == null)
                return;

            TrlUtil.SetColumnCaption(theDataTable, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(theDataTable, "NAME", DB2Captions.Name);
            // TYPE is renamed to OBJECT TYPE here. Every later step, including the translation at
            // the end, looks the column up by its new name, so this rename must come first.
            TrlUtil.SetColumnName(theDataTable, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // DB2 folds the unquoted alias SpecificName to SPECIFICNAME. All three LUW "uses"
            // queries return it, and the used-by query does too.
            if (theDataTable.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(theDataTable, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.HideColumn(theDataTable, "SPECIFIC NAME");
                // This runs after the rename and the hide, so it must address the specific-name
                // column by its new name, "SPECIFIC NAME".
                TrlUtil.BuildNameWithSpecificID(theDataTable, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }
            // Object type codes are translated last, so the name building above still sees the raw
            // type value.
            TranslateDB2ObjectTypeName(theDataTable, "OBJECT TYPE");
        }

        public void QueryDone_ZOS(object sender, EventArgs e)
        {
            FastTable theDataTable = TrlUtil.GetDataTable(sender);
            if (theDataTable == null)
                return;

            TrlUtil.SetColumnCaption(theDataTable, "NAME", Quest.Toad.DB2.Common.GlobalString.Name);
            TrlUtil.SetColumnCaption(theDataTable, "SCHEMA", Quest.Toad.DB2.Common.GlobalString.Schema);
            TrlUtil.SetColumnCaption(theDataTable, "OBJECT TYPE", DB2Captions.ObjectType);

            // IndexOf returns -1 for a missing column. Only TYPEIndex is checked; the other two
            // are passed to the helpers as they are.
            int TYPEIndex = theDataTable.Columns.IndexOf("OBJECT TYPE");
            int NAMEIndex = theDataTable.Columns.IndexOf("NAME");
            int SPECIFICNAMEIndex = theDataTable.Columns.IndexOf("SPECIFIC NAME");

            if (TYPEIndex >= 0)
            {
                foreach (FastRow r in theDataTable.Rows)
                {
                    // Trim ensures padded type strings still match the case labels.
                    switch (r[TYPEIndex].ToString().Trim())
                    {
                        case "Function":
                            TrlUtil.BuildNameWithSpecificID(r, NAMEIndex, SPECIFICNAMEIndex);
                            break;
                        case "Package":
                            TrlUtil.CheckPkgVersion(r, NAMEIndex);
                            break;
                    }
                }
            }
            // Called once after the loop, so the edits made by the per-row helpers are accepted
            // together before the column is hidden.
            theDataTable.AcceptChanges();
            TrlUtil.HideColumn(theDataTable, "SPECIFIC NAME");
        }

        /// <summary>
        /// Icon indexes for the tree node: the same image whether selected or not, and -1 for the
        /// state image.
        /// </summary>
        public int ImageIndex
        {
            get { return 113; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
    }
}
