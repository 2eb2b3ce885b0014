/*
 * Builds the dependency lists for one array type: the objects that use it and the things it uses.
 * Init fills a set of shared Sql definitions once, each with query texts tagged by platform (DB2
 * or DB2ZOS) and version. The constructor parses the location into schema and type name and stores
 * them as query parameters. GenerateDependUsedBy and GenerateDependUses pick queries by
 * Connection.Type and pass each to TrlUtil.CreateDependencyCollection with QueryDone_LUW, which
 * reshapes the columns and captions of every result table. Init must have run before either list
 * is generated, because the constructor does not build the queries.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Trl.MasterDetail;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.ArrayType
{
    internal sealed class ArrayTypeDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// These static definitions are shared by every instance and are all assigned together
        /// inside Init, so a null here means Init has not run yet.
        /// </summary>
        private static Sql _sqlUsesSchema;
        private static Sql _sqlUsedByTable1;
        private static Sql _sqlUsedByTable2;
        private static Sql _sqlUsedByTable3;
        private static Sql _sqlUsedByRoutine1;
        private static Sql _sqlUsedByIndexExtension;
        private static Sql _sqlUsedBySequence;
        private static Sql _sqlUsedByStructuredType;
        private static Sql _sqlUsedByPackage;
        private static Sql _sqlUsedByPackageZos;

        /// <summary>
        /// Holds the schema and type name, in the order of the two ? placeholders that most of the
        /// queries use.
        /// </summary>
        private readonly object[] _parameters;
        /// <summary>
        /// Holds the schema and type name twice, for the z/OS 10.0 routine query whose UNION has
        /// four placeholders: two for the dependency branch and two for the parameter branch.
        /// </summary>
        private readonly object[] _dualParameters;

        public static void Init()
        {
            // Checking one field guards all of them, because they are assigned in the same block;
            // a second call leaves the existing definitions in place.
            if (_sqlUsesSchema == null)
            {
                // Returns the type's own schema as the only thing it uses. A row comes back only
                // when the name matches an array type (METATYPE 'A'), so any other type gives an
                // empty list.
                _sqlUsesSchema = new Sql(typeof(ArrayTypeDependencyTrl), "SchemaUses", "Schema Uses",
                 " select cast(null as varchar(128)) as SCHEMA, TYPESCHEMA as NAME, 'Schema' as objtype " +
                                          " from SysCat.Datatypes " +
                                          " where METATYPE in ('A') " +
                                          " and  TYPESCHEMA = ? and  TYPENAME = ? " +
                                          " for fetch only with UR", "DB2", "8.1");

                // Finds tables and views with a column of this type. Every used-by query returns
                // schema, name, specificname and objtype, and sorts by objtype, then schema, then
                // name (order by 4, 1, 2).
                _sqlUsedByTable1 = new Sql(typeof(ArrayTypeDependencyTrl), "Table1UsedBy", "Table Used By",
                                           " select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name " +
                                           ", cast('' as varchar(128)) as specificname, t.TYPE as objtype" +
                                           " from syscat.columns c, syscat.tables t " +
                                           " where c.typeschema= ? and c.typename = ? and " +
                                           " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) " +
                                           " order by 4, 1, 2 " +
                                           " for fetch only with UR", "DB2", "8.1");

                // Has the same shape as the previous query but matches on the column's target
                // type.
                _sqlUsedByTable2 = new Sql(typeof(ArrayTypeDependencyTrl), "Table2UsedBy", "Table Used By",
                                           " select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name " +
                                           ", cast('' as varchar(128)) as specificname, t.TYPE as objtype" +
                                           " from syscat.columns c, syscat.tables t " +
                                           " where target_typeschema = ? and target_typename = ? and " +
                                           " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) " +
                                           " order by 4, 1, 2 " +
                                           " for fetch only with UR", "DB2", "8.1");
                
                // Finds typed tables whose row type is this type; specificname is an empty string
                // so the column set matches the other queries.
                _sqlUsedByTable3 = new Sql(typeof(ArrayTypeDependencyTrl), "Table3UsedBy", "Table Used By", 
                                           " select distinct t.tabschema as schema, cast(t.tabname as varchar(254)) as name, " +
                                           "cast('' as varchar(128)) as specificname, t.type as objtype " +
                                           "from syscat.tables t " +
                                           " where t.rowtypeschema = ? and t.rowtypename = ? " +
                                           " order by 4, 1, 2 " +
                                           " for fetch only with UR", "DB2", "8.1");
     
                // Finds routines with a parameter of this type, joined on schema and specific
                // name; routines with origin N or S are left out.
                _sqlUsedByRoutine1 = new Sql(typeof(ArrayTypeDependencyTrl), "Routine1UsedBy", "Routine Used By",
                                             " select distinct r.routineschema as schema, cast(r.routinename as varchar(254)) as name, " +
                                             "r.specificname as specificname, r.routinetype as objtype" +
                                             " from syscat.routineparms p, syscat.routines r " +
                                             " where p.typeschema = ? and p.typename = ? and " +
                                             " r.Origin != 'N' and r.Origin != 'S' and "+
                                             " (p.routineschema, p.specificname) = (r.routineschema, r.specificname) " +
                                             " order by 4, 1, 2 " +
                                             " for fetch only with UR", "DB2", "8.1");

                // Finds index extensions with a parameter of this type; objtype is a fixed label,
                // not a catalog code.
                _sqlUsedByIndexExtension = new Sql(typeof(ArrayTypeDependencyTrl), "IndexExtensionUsedBy", "Index Used By",
                                               " select distinct ieschema as schema, cast(iename as varchar(254)) as name, cast('' as varchar(128)) as specificname, " +
                                               "'Index Extension' as objtype " +
                                               " from syscat.indexextensionparms " +
                                               " where typeschema = ? and typename = ? " +
                                               " order by 4, 1, 2 " +
                                               " for fetch only with UR", "DB2", "8.1");


                // Finds sequences whose data type id equals the type id of the named type.
                _sqlUsedBySequence = new Sql(typeof(ArrayTypeDependencyTrl), "SequenceUsedBy", "Routine Used By",
                                             " select distinct seqschema as schema, cast(seqname as varchar(254)) as name, cast('' as varchar(128)) as specificname, " +
                                             "'Sequence' as objtype " +
                                             " from syscat.sequences s, syscat.datatypes d " +
                                             " where d.typeschema = ? and d.typename = ? and " +
                                             " s.datatypeid = d.typeid " +
                                             " order by 4, 1, 2 " +
                                             " for fetch only with UR", "DB2", "8.1");


                // Finds structured types with an attribute of this type.
                _sqlUsedByStructuredType = new Sql(typeof(ArrayTypeDependencyTrl), "StructuredTypeUsedBy", "Structured Type Used By",
                                             " select distinct typeschema as schema, cast(typename as varchar(254)) as name, cast('' as varchar(128)) as specificname, " +
                                             "'Structured Type' as objtype " +
                                             " from syscat.attributes " +
                                             " where attr_typeschema = ? and attr_typename = ? " +
                                             " order by 4, 1, 2 " +
                                             " for fetch only with UR", "DB2", "8.1");

                // Builds the name from the trimmed package name, a dot and the trimmed version;
                // for example, 'PKG1  ' and 'V2' give 'PKG1.V2'. The unique id is written into
                // specificname as a hex literal of the form X'…'.
                _sqlUsedByPackage = new Sql(typeof(ArrayTypeDependencyTrl), "PackageUsedBy", "Package Used By",
                                             " select distinct pkgschema as schema, " +
                                             " cast(SYSIBM.rtrim(pkgname) || '.' || SYSIBM.rtrim(pkgversion) as varchar(254)) as name, " +
                                             " cast('X''' || HEX(unique_id) || '''' as varchar(128)) as specificname, " +
                                             "'Package' as objtype " +
                                             " from\tsyscat.packagedep " +
                                             " where bschema = ? and bname = ? and btype = 'R' " +
                                             " order by 4, 1, 2 " +
                                             " for fetch only with UR", "DB2", "8.1");

                 // The z/OS form returns only schema, name and objtype, with no specificname, so
                 // QueryDone_LUW skips its specific-name handling for this result.
                 _sqlUsedByPackageZos = new Sql(typeof(ArrayTypeDependencyTrl), "PackageUses", "Package Uses",
                                                     "select dcollid as schema, dname as name, 'Package' as objtype\r\n" +
                                                     "            from SYSIBM.SYSPACKDEP\r\n" +
                                                     "            where bqualifier = ? and bname = ?\r\n" +
                                                     "            for fetch only with UR", "DB2ZOS", "8.1");

                // The variants added to the routine definition keep the same two placeholders in
                // the same order but read the z/OS catalog tables, trimming names with RTRIM.
                _sqlUsedByRoutine1.Add(" select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, " +
                                       " SYSIBM.RTRIM(R.SPECIFICNAME) as specificname, R.ROUTINETYPE as objtype" +
                                       " from SYSIBM.SYSROUTINES R, SYSIBM.SYSPARMS P " +
                                       " where P.TYPESCHEMA = ? and p.typename = ? AND " +
                                       " r.Origin != 'S' AND (p.schema, p.specificname) = (r.schema, r.specificname) " +
                                       " order by 4, 1, 2 " +
                                       " for fetch only with UR", "DB2ZOS", "8.1");


                // Same as the previous variant plus the routine version column, tagged for z/OS 9.
                _sqlUsedByRoutine1.Add(" select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, " +
                                       " SYSIBM.RTRIM(R.SPECIFICNAME) as specificname, R.ROUTINETYPE as objtype, R.version" +
                                       " from SYSIBM.SYSROUTINES R, SYSIBM.SYSPARMS P " +
                                       " where P.TYPESCHEMA = ? and p.typename = ? AND " +
                                       " r.Origin != 'S' AND (p.schema, p.specificname) = (r.schema, r.specificname) " +
                                       " order by 4, 1, 2 " +
                                       " for fetch only with UR", "DB2ZOS", "9");

                // The z/OS 10.0 variant unions routines found through the dependency catalog with
                // routines that have a parameter of this type; DTYPE 'O' is reported as 'P' and
                // 'F' is kept as is. The first branch binds BSCHEMA and BNAME and the second binds
                // TYPESCHEMA and typename, which is why the caller passes four parameters.
                _sqlUsedByRoutine1.Add("\r\n" +
"SELECT SYSIBM.RTRIM(DEP.DSCHEMA) SCHEMA,\r\n" +
"       SYSIBM.RTRIM(DEP.DNAME) NAME,\r\n" +
"       SYSIBM.RTRIM(R.SPECIFICNAME) AS SPECIFICNAME,\r\n" +
"       case\r\n" +
"        WHEN DEP.DTYPE = 'O'\r\n" +
"          THEN 'P' \r\n" +
"          ELSE DEP.DTYPE\r\n" +
"        END\r\n" +
"         AS objtype,\r\n" +
"       R.VERSION\r\n" +
"       FROM\r\n" +
"          SYSIBM.SYSDEPENDENCIES DEP\r\n" +
"          join SYSIBM.SYSDATATYPES DT on DEP.BSCHEMA = DT.\"SCHEMA\" and DEP.BNAME = DT.NAME\r\n" +
"          join SYSIBM.SYSROUTINES R ON DEP.DSCHEMA = R.\"SCHEMA\" AND DEP.DNAME = R.NAME\r\n" +
"        WHERE\r\n" +
"          BTYPE = 'U' \r\n" +
"          AND DTYPE IN ('O','F')\r\n" +
"          AND DEP.BSCHEMA = ?\r\n" +
"          AND DEP.BNAME = ?\r\n" +
"UNION select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, " +
                                       " SYSIBM.RTRIM(R.SPECIFICNAME) as specificname, R.ROUTINETYPE as objtype, R.version" +
                                       " from SYSIBM.SYSROUTINES R, SYSIBM.SYSPARMS P " +
                                       " where P.TYPESCHEMA = ? and p.typename = ? AND " +
                                       " r.Origin != 'S' AND (p.schema, p.specificname) = (r.schema, r.specificname) " +
                                       " order by 4, 1, 2 " +
                                       " for fetch only with UR", "DB2ZOS", "10.0");
            }

        }

        /// <summary>
        /// Parses the location once; for example, schema MYSCHEMA and type NUMS give the
        /// description 'Array Type MYSCHEMA.NUMS'.
        /// </summary>
        public ArrayTypeDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            TrlParser parser = new TrlParser(trl);
            _parameters = new object[] { parser.Schema, parser.DatabaseObject };
            _dualParameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Schema, parser.DatabaseObject };

            Description = "Array Type " + parser.Schema + "." + parser.DatabaseObject;

        }


        /// <summary>
        /// Each query gets its own child location suffix (SQL1, SQL2, …), so the two branches reuse
        /// the same suffixes for different queries.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection childs = new TrlCollection();

            var type = Connection.Type;
            // Only the exact string DB2 takes this branch; every other connection type, not only
            // z/OS, goes to the else branch.
            if (type == "DB2")
            {
                // All seven queries in this branch bind the two-element parameter array and share
                // one completion handler; their results are appended in this order.
                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1",
                    Connection, _sqlUsedByTable1, _parameters, QueryDone_LUW));

                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2",
                    Connection, _sqlUsedByTable2, _parameters, QueryDone_LUW));

                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3",
                    Connection, _sqlUsedByTable3, _parameters, QueryDone_LUW));

                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4",
                    Connection, _sqlUsedByRoutine1, _parameters, QueryDone_LUW));


                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5",
                    Connection, _sqlUsedByIndexExtension, _parameters, QueryDone_LUW));

                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6",
                    Connection, _sqlUsedBySequence, _parameters, QueryDone_LUW));

                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL7",
                    Connection, _sqlUsedByStructuredType, _parameters, QueryDone_LUW));
            }

            // ZOS
            else
            {
                // The routine definition gets four parameters to cover both placeholder pairs of
                // the 10.0 UNION variant.
                childs.AddRange(
                   TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1",
                   Connection, _sqlUsedByRoutine1, _dualParameters, QueryDone_LUW));

                // Package dependents bind the plain two-element parameters.
                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2",
                    Connection, _sqlUsedByPackageZos, _parameters, QueryDone_LUW));
            }

            return childs;
        }


        /// <summary>
        /// Only DB2 connections get a uses entry, which is the schema holding the type; other
        /// connection types return an empty collection.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection childs = new TrlCollection();

            if (Connection.Type == "DB2")
            {
                childs.AddRange(
                    TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1",
                    Connection, _sqlUsesSchema, _parameters, QueryDone_LUW));
            }

            return childs;
        }

        
        /// <summary>
        /// Handles completion for every dependency query, including the z/OS ones. It returns
        /// without changes when the sender yields no table.
        /// </summary>
        public void QueryDone_LUW(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            if (table == null) return;

            // The captions for SCHEMA and NAME are set on every result, since all the queries
            // return those two columns.
            FastUtil.RenameCaption(table, "SCHEMA", DB2Captions.Schema);
            FastUtil.RenameCaption(table, "NAME", DB2Captions.Name);
           
            // Only results with SPECIFICNAME get the rename, hide and name rebuild; the z/OS
            // package result lacks that column.
            if (table.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(table, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.SetColumnName(table, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
                // Changes are accepted after the renames so the new column names hold before hiding
                // and reading them.
                table.AcceptChanges();

                TrlUtil.HideColumn(table, "SPECIFIC NAME");
                // Rebuilds NAME from itself, the hidden SPECIFIC NAME and OBJECT TYPE.
                TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }

            // Renames OBJTYPE for results that skipped the block above; results that went through
            // it were renamed there already.
            TrlUtil.SetColumnName(table, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // Replaces the catalog object type codes in the renamed column with readable names.
            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");
        }

        /// <summary>
        /// Returns the same index that ArrayTypeTrl and ArrayTypeListTrl pass, so the dependency
        /// node shares their image.
        /// </summary>
        public int ImageIndex
        {
            get { return 733; }
        }

        /// <summary>
        /// Reuses ImageIndex, so a selected node shows the same image.
        /// </summary>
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
