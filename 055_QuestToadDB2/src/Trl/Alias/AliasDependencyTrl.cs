/*
 * Builds the dependency lists for one DB2 alias in both directions: the objects the alias points
 * at ("uses") and the objects that reference it ("used by"). Init fills a set of class-wide
 * catalog queries once; each query carries text variants tagged with a platform ("DB2" reading the
 * SYSCAT views, "DB2ZOS" reading the SYSIBM tables) and a version. The constructor parses the
 * alias's path string into a name/schema pair that every query binds in that order.
 * GenerateDependUses and GenerateDependUsedBy choose queries by connection type and version and
 * hand each one QueryDone. QueryDone then renames and re-captions the result columns.
 */
using System;
using System.Collections.Generic;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Alias
{
    /// <summary>
    /// Overrides the two Generate methods of DB2DependencyTrl and implements ITrlImages to give
    /// alias nodes a fixed image.
    /// </summary>
    internal sealed class AliasDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        //**************************************************
        //  Dependencies sql statements
        //**************************************************
        static Sql sqlUsesTable, sqlUsesModule, sqlUsesSequence, sqlUsesSchema;
        /// <summary>
        /// Used-by statements. Table, function and procedure have only "DB2" text; routine, native
        /// SQL routine, synonym and plan have only "DB2ZOS" text; package has one of each.
        /// </summary>
        static Sql sqlUsedByTable, sqlUsedByRoutine, sqlUsedByNativeSQLRoutine, sqlUsedByFunction, sqlUsedByProcedure, sqlUsedByPackage, sqlUsedByPlan, sqlUsedBySynonym;

        /// <summary>
        /// Bound to every query's two markers. Each statement in Init compares its first "?" with
        /// the alias name and its second with the schema, so index 0 must stay the name and index 1
        /// the schema.
        /// </summary>
        readonly object[] parameters;

        /// <summary>
        /// Must run before either Generate method, because both pass these static fields straight
        /// to TrlUtil.CreateDependencyCollection.
        /// </summary>
        public static void Init()
        {
            // sqlUsesTable is the first field assigned below, so a non-null value means Init has
            // already run and the statements are not built again.
            if (sqlUsesTable != null) return;

            #region Uses SQLs
            //**************************************************
            //  Uses table
            //**************************************************
            sqlUsesTable = new Sql(typeof(AliasDependencyTrl), "UsesTable",
                        "Table Dependencies (Uses)",
            #region SQL
@" select A.Base_TabSchema as SCHEMA, A.Base_TabName as NAME, T.Type as TYPE
  from Syscat.Tables A, Syscat.Tables T
 where A.TabName = ? and A.TabSchema = ?
   and A.Base_TabSchema = T.TabSchema and A.Base_TabName = T.TabName
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2", "8.1");

            // Same self-join of the alias row to its base table, with T.CONTROL as an extra
            // column. This text is tagged DB2 10.0, while the base text is tagged 8.1.
            sqlUsesTable.Add(
            #region SQL
@" select A.Base_TabSchema as SCHEMA, A.Base_TabName as NAME, T.Type as TYPE, T.CONTROL
  from Syscat.Tables A, Syscat.Tables T
 where A.TabName = ? and A.TabSchema = ?
   and A.Base_TabSchema = T.TabSchema and A.Base_TabName = T.TabName
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2", "10.0");

            // z/OS form. The alias row in SYSIBM.SYSTABLES stores its target in TBCREATOR/TBNAME,
            // which is joined back to SYSTABLES to read the target's TYPE.
            sqlUsesTable.Add(
            #region SQL
@" select A.TbCreator as SCHEMA, A.TbName as NAME, T.Type as TYPE
  from SysIbm.SysTables A, SysIbm.SysTables T
 where A.Name = ? and A.Creator = ?
   and A.TbCreator = T.Creator and A.TbName = T.Name
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "8.1");

            // z/OS text tagged 10.0, which also returns T.CONTROL.
            sqlUsesTable.Add(
            #region SQL
@" select A.TbCreator as SCHEMA, A.TbName as NAME, T.Type as TYPE, T.CONTROL
  from SysIbm.SysTables A, SysIbm.SysTables T
 where A.Name = ? and A.Creator = ?
   and A.TbCreator = T.Creator and A.TbName = T.Name
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "10.0");

            //**************************************************
            //  Uses module
            //**************************************************
            sqlUsesModule = new Sql(typeof(AliasDependencyTrl), "UsesModule",
                        "Table Dependencies (Uses)",
            #region SQL
@" SELECT A.BASE_MODULESCHEMA AS SCHEMA, A.BASE_MODULENAME AS NAME, case m.moduletype when 'A' Then 'Module Alias' else 'MODULE' end AS ""OBJECT TYPE""
  FROM SYSCAT.MODULES A JOIN SYSCAT.MODULES M on A.BASE_MODULESCHEMA = M.MODULESCHEMA AND A.BASE_MODULENAME = M.MODULENAME
 WHERE A.MODULENAME = ? AND A.MODULESCHEMA = ?  
 ORDER BY 3, 1  
 FOR FETCH ONLY WITH UR",
            #endregion SQL
               "DB2", "9.7");

            //**************************************************
            //  Uses sequence
            //**************************************************
            sqlUsesSequence = new Sql(typeof(AliasDependencyTrl), "UsesSequence",
                        "Sequence Dependencies (Uses)",
            #region SQL
@" SELECT A.BASE_SEQSCHEMA AS SCHEMA, A.BASE_SEQNAME AS NAME,
 CASE WHEN S.SEQTYPE = 'S' THEN 'SQ'
 ELSE S.SEQTYPE END AS TYPE
 FROM SYSCAT.SEQUENCES A, SYSCAT.SEQUENCES S
 WHERE A.SEQNAME = ? AND A.SEQSCHEMA = ?
 AND A.BASE_SEQSCHEMA = S.SEQSCHEMA AND A.BASE_SEQNAME = S.SEQNAME
 ORDER BY 3, 1
 FOR FETCH ONLY WITH UR",
            #endregion SQL
               "DB2", "9.7");

            // Reads no catalog view and simply echoes the bound pair. For an alias S.N the param
            // row is (N, S), so the only result row is Schema null, Name S, SpecificName empty,
            // Type 'Schema'. This lists the alias's own schema among its uses.
            sqlUsesSchema = new Sql(typeof(AliasDependencyTrl), "UsesSchema",
                        "Uses Schema",
            #region SQL
@" with
 param (name, schema) as
 (
 values (cast(? as varchar(128)), cast(? as varchar(128)))
 )
 select cast(null as varchar(128)) as Schema, cast(Schema as varchar(254)) as Name, 
 cast('' as varchar(128)) as SpecificName, 'Schema' as Type
 from param
 order by 4, 1, 2
 for fetch only with UR",
            #endregion SQL
               "DB2", "8.1");
            #endregion

            //****************************************************************************
            #region UsedBy SQLs

            //**************************************************
            //  UsedBy table
            //**************************************************
            sqlUsedByTable = new Sql(typeof(AliasDependencyTrl), "UsedByTable", "Table Dependencies (Used by)",
            #region SQL
@" select TabSchema as SCHEMA, TabName as NAME, DType as TYPE
  from Syscat.TabDep
 where BName = ? and BSchema = ?
   and BType = 'A'
 order by 3, 1
 for fetch only with UR"
            #endregion
            , "DB2", "8.1");

            //**************************************************
            //  UsedBy function
            //**************************************************
            sqlUsedByFunction = new Sql(typeof(AliasDependencyTrl), 
                                     "UsedByFunction", "Function Dependencies (Used by)",
            #region SQL
@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type
  from Syscat.Routines
 where Language = 'SQL' and 
 (RoutineSchema, SpecificName ) in
 (select RoutineSchema, RoutineName from Syscat.RoutineDep
 where BName = ? and BSchema = ? and BType = 'A' )
 and RoutineType = 'F' and Origin != 'S' and Origin != 'T'
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2", "8.1");

            // Text tagged 9.0. It differs from the 8.1 text only in its subquery, which returns
            // RoutineDep.SpecificName instead of RoutineName. That value is matched against
            // Routines.SpecificName.
            sqlUsedByFunction.Add(
            #region SQL
@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Function' as Type
  from Syscat.Routines
 where Language = 'SQL' and 
 (RoutineSchema, SpecificName ) in
 (select RoutineSchema, SpecificName from Syscat.RoutineDep
 where BName = ? and BSchema = ? and BType = 'A' )
 and RoutineType = 'F' and Origin != 'S' and Origin != 'T'
 order by 3, 1
 for fetch only with UR"
            #endregion
            , "DB2", "9.0");

            //**************************************************
            //  UsedBy procedure
            //**************************************************
            sqlUsedByProcedure = new Sql(typeof(AliasDependencyTrl), 
                                      "UsedByProcedure", "Procedure Dependencies (Used by)",
            #region SQL
@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type
  from Syscat.Routines R
 where (RoutineSchema, SpecificName) in
 (select RoutineSchema, RoutineName from Syscat.RoutineDep
 where BName in 
 (select PkgName from Syscat.PackageDep where Bname = ? and BSchema = ? and BType = 'A')
 and BType = 'K' )
 and RoutineType = 'P' and Origin != 'S' and Origin != 'T'
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2", "8.1");

            // Two-step chain: first the packages whose PackageDep rows name the alias (BType 'A'),
            // then the routines whose RoutineDep rows name those packages (BType 'K'). The 9.0
            // text differs from 8.1 only by selecting SpecificName in the middle subquery.
            sqlUsedByProcedure.Add(
            #region SQL
@" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type
  from Syscat.Routines R
 where (RoutineSchema, SpecificName) in
 (select RoutineSchema, SpecificName from Syscat.RoutineDep
 where BName in 
 (select PkgName from Syscat.PackageDep where Bname = ? and BSchema = ? and BType = 'A')
 and BType = 'K' )
 and RoutineType = 'P' and Origin != 'S' and Origin != 'T'
 order by 3, 1
 for fetch only with UR"
            #endregion
            , "DB2", "9.0");

            //**************************************************
            //  UsedBy routine
            //**************************************************
            sqlUsedByRoutine = new Sql(typeof(AliasDependencyTrl), "UsedByRoutine", "Routine Dependencies (Used by)",
            #region SQL
@" select SYSIBM.RTRIM(Owner) as OWNER, SYSIBM.RTRIM(Name) || '.' || SYSIBM.RTRIM(SpecificName) as NAME, RoutineType as TYPE
  from Sysibm.SysRoutines
 where (External_Name) in
 ( select D.DName from Sysibm.SysPackDep D
 where D.BType = 'A' and D.BName = ? and D.BQualifier = ? )
 and Language = 'SQL' and RoutineType = 'P' 
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "8.1");

            //**************************************************
            //  UsedBy Native SQL routine
            //**************************************************
            sqlUsedByNativeSQLRoutine = new Sql(typeof(AliasDependencyTrl), "UsedByNativeSQLRoutine", "Native SQL Routine Dependencies (Used by)",
            #region SQL
@" select SYSIBM.RTRIM(r.Owner) as OWNER, SYSIBM.RTRIM(r.Name) || '.' || SYSIBM.RTRIM(r.SpecificName) as NAME, RoutineType as TYPE
  from Sysibm.SysRoutines r
 where r.origin = 'N' and (r.collid, r.specificname, r.version) in
 ( select p.collid, p.name, p.version from sysibm.syspackage p
 where (p.contoken) in
 ( select d.dcontoken from sysibm.syspackdep d
 where D.BName = ? and D.BQualifier = ? and D.BType = 'A' ) )
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "9.1");

            //**************************************************
            //  UsedBy package
            //**************************************************
            sqlUsedByPackage = new Sql(typeof(AliasDependencyTrl), 
                                    "UsedByPackage", "Package Dependencies (Used by)",
            #region SQL
@" select Pkgschema as OWNER, Pkgname as NAME, 'Package' as TYPE
  from Syscat.Packagedep
 where Bname =  ? and Bschema = ? 
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2", "8.1");
            // z/OS package query. SYSPACKDEP gives no owner here, so OWNER is a typed null and
            // only NAME identifies the package.
            sqlUsedByPackage.Add(
            #region SQL
@" select cast(null as varchar(128)) as OWNER, SYSIBM.RTRIM(DName) as NAME, 'Package' as TYPE
  from Sysibm.SysPackDep
 where BName = ? and BQualifier = ? 
 and BType = 'A'
 order by 3, 1
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "8.1");

            //**************************************************
            //  UsedBy synonym
            //**************************************************
            sqlUsedBySynonym = new Sql(typeof(AliasDependencyTrl),
                                           "UsedBySynonym", "Synonym Dependencies (Used by)",
            #region SQL
@" select SYSIBM.RTRIM(Creator) as OWNER, Name as NAME, 'Synonym' as TYPE
  from Sysibm.SysSynonyms
 where TbName = ? and TbCreator = ? 
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "8.1");

            //**************************************************
            //  UsedBy plan
            //**************************************************
            sqlUsedByPlan = new Sql(typeof(AliasDependencyTrl), "UsedByPlan", "Plan Dependencies (Used by)",
            #region SQL
@" select cast(null as varchar(128)) as OWNER, DName as NAME, 'Plan' as TYPE
  from Sysibm.SysPlanDep
 where BName = ? and BCreator = ? 
 for fetch only with UR",
            #endregion SQL
               "DB2ZOS", "8.1");
            #endregion UsedBy SQLs
            //******************************************************************
        }
        //**************************************************

        /// <summary>
        /// Constructor
        /// </summary>
        public AliasDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Fixed help file and topic for every alias node, whatever the connection type.
            HelpFile  = "Toad.chm";
            HelpTopic = "1003";

            // Set defaults
            TrlParser trlParser = new TrlParser(trl);
            // For a path that TrlParser reads as schema S and object N, this array becomes [N, S],
            // matching the name-then-schema order of the query markers.
            parameters = new object[2];
            parameters[0] = trlParser.DatabaseObject;
            parameters[1] = trlParser.Schema;

            // Schema first for display: with the example above, Description is "Alias S.N".
            Description = $"Alias {parameters[1]}.{parameters[0]}";
        }
        //**************************************************

        protected override TrlCollection GenerateDependUsedBy()
        {
            // A new collection is built on each call, so results reflect the catalog at the time
            // of the call.
            TrlCollection usedBy = new TrlCollection();
            // Only the exact type string "DB2" takes this branch; any other connection type falls
            // through to the z/OS queries.
            if (Connection.Type == "DB2")
            {
                #region DB2LW UW
								// Each call passes a location suffix, one statement, the alias
								// name/schema pair and QueryDone. Whatever it returns is appended,
								// so groups appear in call order: tables, functions, procedures,
								// packages.
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByTable, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByFunction, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByProcedure, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByPackage, parameters, QueryDone));
                #endregion DB2
            }
            else
            {
                #region DB2ZOS
								// z/OS groups are appended in the order synonyms, packages, SQL
								// routines, plans, and then native SQL routines when allowed.
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedBySynonym, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByPackage, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByRoutine, parameters, QueryDone));
								usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByPlan, parameters, QueryDone));
								// The native SQL routine query is only requested when the
								// connection's major version is 9 or higher. On version 8 the list
								// has four groups.
								if (Connection.Version.Major >= 9)
									usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByNativeSQLRoutine, parameters, QueryDone));
                #endregion DB2ZOS
            }
            return usedBy;
        }
        //**************************************************

        protected override TrlCollection GenerateDependUses()
        {
            // Same pattern as GenerateDependUsedBy, but for the objects the alias refers to.
            TrlCollection uses = new TrlCollection();
            if (Connection.Type == "DB2")
            {
                #region DB2
							uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesTable, parameters, QueryDone));
							// Always added on "DB2", so the list includes the schema row that
							// sqlUsesSchema derives from the bound parameters.
							uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesSchema, parameters, QueryDone));
							// The module and sequence queries have only text tagged 9.7, so both
							// are skipped below that version. The module query is added before the
							// sequence query even though its location ends in SQL4.
							if (Connection.Version >= Constants.Versions.V97) //9.7
              uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4", Connection, sqlUsesModule, parameters, QueryDone));
							if (Connection.Version >= Constants.Versions.V97) //9.7
							uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesSequence, parameters, QueryDone));
                #endregion DB2
            }
            else
            {
                #region DB2ZOS
							// z/OS gets only the table query; its SYSIBM texts are tagged DB2ZOS
							// 8.1 and 10.0.
							uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesTable, parameters, QueryDone));
                #endregion DB2ZOS
            }
            return uses;
        }
        //**************************************************

        public void QueryDone(object sender, EventArgs e)
        {
            // Runs once per finished query. It pulls the result table from the sender and changes
            // nothing when none is available.
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null) return;

            // Queries that label the first column OWNER (several used-by queries) have it renamed
            // to SCHEMA with the Owner caption. The rest keep SCHEMA with the Schema caption, so
            // every grid sorts and links on the same column name.
            if (table.Columns.Contains("OWNER"))
                TrlUtil.SetColumnName(table, "OWNER", "SCHEMA", DB2Captions.Owner);
            else
                TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);

            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            // TYPE becomes "OBJECT TYPE". The module query already returns a column with that
            // name.
            TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // Runs after the rename, because it looks the column up by its new name "OBJECT TYPE".
            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
        }
        //**************************************************

        #region ITrlImages Members
        public int  ImageIndex         { get { return 109; } }
        /// <summary>
        /// Same image whether the node is selected or not.
        /// </summary>
        public int  SelectedImageIndex { get { return ImageIndex; } }
        /// <summary>
        /// -1 lies outside any valid image index, so no state image is supplied.
        /// </summary>
        public int  StateImageIndex    { get { return -1; } }
        #endregion
        //**************************************************
    }
}
