/*
 * Runs the DB2 catalog queries that list what an index depends on and what depends on it, for both
 * DB2 LUW and DB2 for z/OS. Init builds one shared set of Sql objects once, and these are reused
 * by every instance. Each instance parses its trl into a schema and an index name, which are bound
 * to the two markers of every query. GenerateDependUses and GenerateDependUsedBy pick queries by
 * platform and version and hand each one to TrlUtil. QueryDone then reshapes each result table
 * into common columns and captions.
 */
namespace Quest.Toad.DB2.Trl.Index
{
    using System;
    using Quest.FastData;
    using Quest.Toad.Db;
    using Quest.Toad.DB2.DB;
    using Quest.Toad.Trl;
    using System.Collections.Generic;

    internal sealed class IndexDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Shared by all instances and built only inside Init; each Generate method passes these
        /// fields on unchecked, so Init must have run before any dependency list is generated.
        /// </summary>
        private static Sql sqlUsesIndexDep;
        private static Sql sqlUsesFunction;
        private static Sql sqlUsesProcedure;
        private static Sql sqlUsesPackage;
        private static Sql sqlUsesTable;
        private static Sql sqlUsesTablespace;
        private static Sql sqlUsesBufferpool;
        private static Sql sqlUsesStorageGroup;
        private static Sql sqlUsesSchema;
        /// <summary>
        /// The UsedBy queries find objects that reference this index, while the Uses queries above
        /// find objects that the index itself references.
        /// </summary>
        private static Sql sqlUsedByPackage;
        private static Sql sqlUsedByRoutine;
        private static Sql sqlUsedByForeignKey;
        private static Sql sqlUsedByPlan;
        private static Sql sqlUsedByProcedure;
        private static Sql sqlUsedByNativeSQLProcedure;
        private static Sql sqlUsedByTrigger;
        private static Sql sqlUsedByTable;
        private static Sql sqlUsedByUsageList;
        /// <summary>
        /// Holds schema then index name, in that order, because every query here binds exactly two
        /// markers in that order, even where the column is named CREATOR, BQUALIFIER or
        /// REFTABSCHEMA.
        /// </summary>
        private readonly object[] parameters;

        public static void Init()
        {
            // Only sqlUsesIndexDep is tested because the whole block assigns all the fields
            // together, so later calls do nothing.
            if (sqlUsesIndexDep == null)
            {
                // Excludes dependency types F and K because the function, procedure and package
                // queries below handle those rows by joining to catalogs that give readable names.
                sqlUsesIndexDep = new Sql(typeof(IndexDependencyTrl), "IndexDepUses", "IndexDep Uses", @" select BSchema as SCHEMA, cast(BName as varchar(254)) as NAME, cast('' as varchar(128)) as ""SPECIFIC NAME"", BType as ""OBJECT TYPE""  from Syscat.IndexDep  where IndSchema = ? and IndName = ? and  BType not in ('F', 'K')  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // Functions and procedures both appear in IndexDep with BType F; the join to
                // Routines and the ROUTINETYPE filter ('F' here, 'P' in the next query) split them
                // apart.
                sqlUsesFunction = new Sql(typeof(IndexDependencyTrl), "UsesFunction", "Uses Function", @" select d.BSchema as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.BName as ""SPECIFIC NAME"", 'Function' ""OBJECT TYPE""  from syscat.IndexDep d, syscat.Routines r  where IndSchema = ? and IndName = ? and  BType = 'F' and  d.BSCHEMA = r.ROUTINESCHEMA and  d.BNAME = r.SPECIFICNAME and  r.ROUTINETYPE = 'F'  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                sqlUsesProcedure = new Sql(typeof(IndexDependencyTrl), "UsesProcedure", "Uses Procedure", @" select d.BSchema as SCHEMA, cast(r.ROUTINENAME as varchar(254)) as NAME, d.BName as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""  from syscat.IndexDep d, syscat.Routines r  where IndSchema = ? and IndName = ? and  BType = 'F' and  d.BSCHEMA = r.ROUTINESCHEMA and  d.BNAME = r.SPECIFICNAME and  r.ROUTINETYPE = 'P'  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // NAME joins trimmed package name and version, so 'PKG1' with version 'V2' gives
                // 'PKG1.V2'; SPECIFIC NAME wraps the hex of UNIQUE_ID in X'...' to form a hex
                // literal.
                sqlUsesPackage = new Sql(typeof(IndexDependencyTrl), "UsesPackage", "Uses Package", @" select d.BSchema as SCHEMA,  cast(SYSIBM.rtrim(d.BNAME) || '.' ||SYSIBM.rtrim(k.PKGVERSION) as varchar(254)) as NAME,  cast('X''' || HEX(k.UNIQUE_ID) || '''' as varchar(128)) as ""SPECIFIC NAME"", 'K' as ""OBJECT TYPE""  from syscat.IndexDep d, syscat.packages k  where IndSchema = ? and IndName = ? and  BTYPE = 'K' and  d.BSCHEMA = k.PKGSCHEMA and  d.BNAME = k.PKGNAME  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                sqlUsesTable = new Sql(typeof(IndexDependencyTrl), "UsesTable", "Uses Table", @" select i.TabSchema as SCHEMA, cast(i.TabName as varchar(254)) as NAME, cast('' as varchar(128)) as ""SPECIFIC NAME"", t.Type as ""OBJECT TYPE""  from Syscat.Indexes i, Syscat.Tables t  where i.IndSchema = ? and i.IndName = ? and  i.TabSchema = t.TabSchema and i.TabName = t.TabName  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // Registers a second text tagged DB2 10.0 that also returns the table's control
                // column; the 8.1 text above stays registered on the same Sql object.
                sqlUsesTable.Add(@" select i.TabSchema as SCHEMA, cast(i.TabName as varchar(254)) as NAME, cast('' as varchar(128)) as ""SPECIFIC NAME"", t.Type as ""OBJECT TYPE"",  t.control  from Syscat.Indexes i, Syscat.Tables t  where i.IndSchema = ? and i.IndName = ? and  i.TabSchema = t.TabSchema and i.TabName = t.TabName  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "10.0");
                sqlUsesTablespace = new Sql(typeof(IndexDependencyTrl), "UsesTablespace", "Uses Tablespace", @" select t.Definer as SCHEMA, cast(t.TbSpace as varchar(254)) as NAME, cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Tablespace' as ""OBJECT TYPE""  from Syscat.Tablespaces t, Syscat.Indexes i  where i.IndSchema = ? and i.IndName = ? and  i.TbSpaceID = t.TbSpaceID  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // Reads no catalog: the param CTE turns the two bound values into a one-row table,
                // and the result simply echoes the schema back as NAME.
                sqlUsesSchema = new Sql(typeof(IndexDependencyTrl), "UsesSchema", "Uses Schema", @" with  param (schema, name) as  (  values (cast(? as varchar(128)), cast(? as varchar(128)))  )  select cast(null as varchar(128)) as SCHEMA, cast(Schema as varchar(254)) as NAME,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Schema' as ""OBJECT TYPE""  from param  order by 4, 1, 2  for fetch only with UR", "DB2", "8.1");
                sqlUsedByPackage = new Sql(typeof(IndexDependencyTrl), "UsedByPackage", "Used By Package", @" select k.pkgschema as SCHEMA,  cast(SYSIBM.rtrim(k.pkgname) || '.' ||SYSIBM.rtrim(pkgversion) as varchar(254)) as NAME,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Package' as ""OBJECT TYPE"", k.pkgname  from syscat.packagedep k  where k.btype = 'I' and k.bschema = ? and k.bname = ?  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // Finds procedures in three steps: packages that depend on the index, routines
                // that depend on those packages, and then those routines themselves.
                sqlUsedByRoutine = new Sql(typeof(IndexDependencyTrl), "UsedByRoutine", "Used By Routine", @" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as ""OBJECT TYPE""  from Syscat.Routines R  where (RoutineSchema, SpecificName) in  (select RoutineSchema, RoutineName from Syscat.RoutineDep  where BName in  (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'I')  and BType = 'K' )  and RoutineType = 'P' and Origin != 'S' and Origin != 'T'  order by 4, 1, 2  for fetch only with UR", "DB2", "8.1");
                // The 9.0 text matches Syscat.RoutineDep on SpecificName where the 8.1 text uses
                // RoutineName.
                sqlUsedByRoutine.Add(@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as ""OBJECT TYPE""  from Syscat.Routines R  where (RoutineSchema, SpecificName) in  (select RoutineSchema, SpecificName from Syscat.RoutineDep  where BName in  (select PkgName from Syscat.PackageDep where BSchema = ? and Bname = ? and BType = 'I')  and BType = 'K' )  and RoutineType = 'P' and Origin != 'S' and Origin != 'T'  order by 4, 1, 2  for fetch only with UR", "DB2", "9.0");
                // The index name is bound to refkeyname, so this lists foreign keys whose parent
                // key is named like the index within its schema.
                sqlUsedByForeignKey = new Sql(typeof(IndexDependencyTrl), "UsedByForeignKey", "Used By Foreign Key", @" select tabschema as SCHEMA, cast(constname as varchar(254)) as NAME, tabname as ""SPECIFIC NAME"", 'Foreign Key' as ""OBJECT TYPE""  from syscat.references r  where r.reftabschema = ? and r.refkeyname = ?  order by 4, 1, 2 asc  for fetch only with UR", "DB2", "8.1");
                // Tagged 10.0 and, unlike the other queries, returns no SPECIFIC NAME column;
                // GenerateDependUsedBy runs it only when the major version is at least 10.
                sqlUsedByUsageList = new Sql(typeof(IndexDependencyTrl), "UsedByUsageList", "Used By Usage List", "SELECT\r\n  'USAGELIST' AS \"OBJECT TYPE\",\r\n  SYSIBM.RTRIM(USAGELISTSCHEMA) AS SCHEMA,\r\n  SYSIBM.RTRIM(USAGELISTNAME) AS NAME\r\nFROM SYSCAT.USAGELISTS\r\nWHERE OBJECTTYPE = 'I'\r\n    AND OBJECTSCHEMA = ?\r\n    AND OBJECTNAME = ?\r\nFOR READ ONLY WITH UR", "DB2", "10.0");


                // The z/OS queries name the owner column CREATOR, not SCHEMA; QueryDone renames
                // it, so both platforms reach the grid with the same column name.
                sqlUsesBufferpool = new Sql(typeof(IndexDependencyTrl), "UsesBufferpool", "Uses Bufferpool", @" SELECT DISTINCT cast(null as varchar(128)) as CREATOR, SYSIBM.rtrim(BPOOL) as NAME, 'Bufferpool' as ""OBJECT TYPE""  FROM SYSIBM.SYSINDEXES  WHERE CREATOR = ? and NAME = ?  order by 3, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                // Only partitions with STORTYPE 'I' are kept, and DISTINCT collapses repeat
                // storage group names across partitions.
                sqlUsesStorageGroup = new Sql(typeof(IndexDependencyTrl), "UsesStorageGroup", "Uses Storage Group", @" SELECT DISTINCT cast(null as varchar(128)) as CREATOR, SYSIBM.rtrim(STORNAME) as NAME, 'Storage Group' as ""OBJECT TYPE""  FROM SYSIBM.SYSINDEXPART ip  WHERE IXCREATOR = ? and IXNAME = ? AND  ip.STORTYPE = 'I'  order by 3, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                // Adds the z/OS texts to the same sqlUsesTable object that already holds the LUW
                // texts, keyed by the DB2ZOS tag and version.
                sqlUsesTable.Add(@" SELECT SYSIBM.rtrim(i.tbcreator) as CREATOR, SYSIBM.rtrim(i.tbname) as NAME, t.Type as ""OBJECT TYPE""  FROM sysibm.sysindexes i, sysibm.systables t  WHERE i.creator = ? and i.name = ? and  i.tbcreator = t.creator and i.tbname = t.name  order by 3, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                sqlUsesTable.Add(@" SELECT SYSIBM.rtrim(i.tbcreator) as CREATOR, SYSIBM.rtrim(i.tbname) as NAME, t.Type as ""OBJECT TYPE"", t.control  FROM sysibm.sysindexes i, sysibm.systables t  WHERE i.creator = ? and i.name = ? and  i.tbcreator = t.creator and i.tbname = t.name  order by 3, 1, 2 asc  for fetch only with UR", "DB2ZOS", "10.0");
                // Links packages to their dependency rows on collection, name and consistency
                // token, so each package version appears with its own token as the hex SPECIFIC
                // NAME.
                sqlUsedByPackage.Add(@" SELECT A.collid as CREATOR, cast(SYSIBM.rtrim(A.name) || '.' ||SYSIBM.rtrim(A.version) as varchar(254)) as NAME,  cast('X''' || HEX(A.contoken) || '''' as varchar(128)) as ""SPECIFIC NAME"", 'Package' as ""OBJECT TYPE""  FROM SYSIBM.SYSPACKAGE A, SYSIBM.SYSPACKDEP B  WHERE A.COLLID=B.DCOLLID AND A.NAME=B.DNAME AND A.CONTOKEN=B.DCONTOKEN AND  B.BQUALIFIER = ? and B.BNAME = ? AND  B.BTYPE = 'I'  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                sqlUsedByPlan = new Sql(typeof(IndexDependencyTrl), "UsedByPlan", "Used By Plan", @" SELECT cast(null as varchar(128)) as CREATOR, cast(SYSIBM.rtrim(A.NAME) as varchar(254)) as NAME, cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Plan' as ""OBJECT TYPE""  FROM SYSIBM.SYSPLAN A, SYSIBM.SYSPLANDEP B  WHERE A.NAME=B.DNAME AND  B.BCREATOR = ? and B.BNAME = ? AND  B.BTYPE = 'I'  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                // A procedure counts as a user here when its EXTERNAL_NAME equals the name of a
                // package that depends on the index.
                sqlUsedByProcedure = new Sql(typeof(IndexDependencyTrl), "UsedByProcedure", "Used By Procedure", @" SELECT DISTINCT SYSIBM.rtrim(P.SCHEMA) as CREATOR, cast(SYSIBM.rtrim(P.NAME) as varchar(254)) as NAME,  SYSIBM.rtrim(P.SPECIFICNAME) as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""  FROM SYSIBM.SYSROUTINES P  WHERE (P.EXTERNAL_NAME) IN (SELECT D.DNAME FROM SYSIBM.SYSPACKDEP D WHERE D.BTYPE = 'I' AND  D.BQUALIFIER = ? and D.BNAME = ? AND  P.LANGUAGE = 'SQL' AND P.ROUTINETYPE = 'P' )  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                // Matches native SQL procedures (origin 'N') through their package's collection,
                // specific name and version, keeping only packages whose consistency token appears
                // among the index's dependents.
                sqlUsedByNativeSQLProcedure = new Sql(typeof(IndexDependencyTrl), "UsedByNativeSQLProcedure", "Used By Native SQL Procedure", @" SELECT DISTINCT SYSIBM.rtrim(r.SCHEMA) as CREATOR, cast(SYSIBM.rtrim(r.NAME) as varchar(254)) as NAME,  SYSIBM.rtrim(r.SPECIFICNAME) as ""SPECIFIC NAME"", 'Procedure' as ""OBJECT TYPE""  FROM SYSIBM.SYSROUTINES r  where r.origin = 'N' and (r.collid, r.specificname, r.version) in  ( select p.collid, p.name, p.version from sysibm.syspackage p  where (p.contoken) in  ( select d.dcontoken from sysibm.syspackdep d  where D.BQualifier = ? and D.BName = ? and D.BType = 'I' ) )  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                sqlUsedByTrigger = new Sql(typeof(IndexDependencyTrl), "UsedByTrigger", "Used By Trigger", @" SELECT DISTINCT SYSIBM.rtrim(g.schema) as CREATOR, cast(SYSIBM.rtrim(g.name) as varchar(254)) as NAME,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Trigger' as ""OBJECT TYPE""  FROM sysibm.sysindexes i, sysibm.systriggers g  WHERE i.creator = ? and i.name = ? AND  i.tbcreator = g.tbowner AND  i.tbname = g.tbname  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
                // Lists tables that own relationships joined to the index's table through this
                // index; the NOT EXISTS drops indexes that appear in SYSTABCONST.
                sqlUsedByTable = new Sql(typeof(IndexDependencyTrl), "UsedByTable", "Used By Table", @" SELECT DISTINCT SYSIBM.rtrim(r.creator) as CREATOR, cast(SYSIBM.rtrim(r.tbname) as varchar(254)) as NAME,  cast('' as varchar(128)) as ""SPECIFIC NAME"", 'Table' as ""OBJECT TYPE""  FROM sysibm.sysindexes i, sysibm.sysrels r, sysibm.systables t  WHERE i.creator = ? and i.name = ? AND  i.uniquerule = 'R' AND  i.tbcreator = r.reftbcreator AND  i.tbname = r.reftbname AND  i.creator = r.ixowner AND  i.name = r.ixname AND  t.creator = r.creator AND  t.name = r.tbname AND  NOT EXISTS (SELECT tc.ixname FROM sysibm.systabconst tc  WHERE tc.ixowner = i.creator AND tc.ixname = i.name)  order by 4, 1, 2 asc  for fetch only with UR", "DB2ZOS", "8.1");
            }
        }

        /// <summary>
        /// Parses the trl once and keeps both parts for every later query; for schema MYSCHEMA and
        /// index IX1 the Description reads "Index MYSCHEMA.IX1".
        /// </summary>
        public IndexDependencyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            TrlParser parser = new TrlParser(trl);
            parameters = new object[] { parser.Schema, parser.DatabaseObject };
            Description = "Index " + parser.Schema + "." + parser.DatabaseObject;
        }

        /// <summary>
        /// Each query becomes its own entry under Location + "/USEDBY/SQLn". Numbering starts again
        /// in each branch, so the same suffix means a different query on LUW and on z/OS.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection coll = new TrlCollection();
            // The platform is chosen with IsLuw here, while GenerateDependUses compares
            // Connection.Type with "DB2"; a change to either platform test needs matching care in
            // both methods.
            if (Connection.IsLuw())
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByPackage, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByRoutine, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByForeignKey, parameters, QueryDone));
                // The usage list query is tagged only for DB2 10.0, so it is skipped on older LUW
                // servers.
                if (Connection.Version.Major >= 10)
                {
                    coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByUsageList, parameters, QueryDone));
               }
            }
            else
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByPackage, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByPlan, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByProcedure, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByTrigger, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByTable, parameters, QueryDone));
                // Native SQL procedures are queried only from major version 9 on z/OS; older
                // servers get only the package-based procedure query above.
                if (Connection.Version.Major >= 9)
                {
                    coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6", Connection, sqlUsedByNativeSQLProcedure, parameters, QueryDone));
                }
            }
            return coll;
        }

        /// <summary>
        /// Builds entries under Location + "/USES/SQLn"; LUW runs seven queries and z/OS runs
        /// three, with sqlUsesTable shared between them.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection coll = new TrlCollection();

            if (Connection.Type == "DB2")
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesIndexDep, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesFunction, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesProcedure, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4", Connection, sqlUsesPackage, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL5", Connection, sqlUsesTable, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL6", Connection, sqlUsesTablespace, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL7", Connection, sqlUsesSchema, parameters, QueryDone));
            }
            else
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesBufferpool, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesStorageGroup, parameters, QueryDone));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesTable, parameters, QueryDone));
            }
            return coll;
        }

        /// <summary>
        /// Called once per finished query, so it must cope with every column layout above: some
        /// results lack SPECIFIC NAME, and z/OS results carry CREATOR instead of SCHEMA.
        /// </summary>
        public void QueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            // Without a table there is nothing to format, so this result is left untouched.
            if (table == null)
                return;

            TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(table, "OBJECT TYPE", DB2Captions.ObjectType);

            // Runs after the SCHEMA caption is set, so a renamed CREATOR column gets the Owner
            // caption rather than the Schema one.
            TrlUtil.SetColumnName(table, "CREATOR", "SCHEMA", DB2Captions.Owner);

            // Combines NAME with SPECIFIC NAME and the object type into the shown name, so the
            // SPECIFIC NAME column is only hidden, not dropped, and only after this step.
            TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            // Turns catalog type codes such as the 'K' from the package query into readable names,
            // before the table's changes are accepted.
            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
            table.AcceptChanges();

            table.AcceptChanges();
            TrlUtil.HideColumn(table, "SPECIFIC NAME");
        }

        #region ITrlImages Members
        /// <summary>
        /// A fixed image index for index nodes, the same for every instance.
        /// </summary>
        public int ImageIndex
        {
            get { return 88; }
        }

        public int SelectedImageIndex
        {
            // Returns the normal image, so a node's icon does not change when it is selected.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            // Returns -1, so no state image is supplied.
            get { return -1; }
        }
        #endregion
    }
}
