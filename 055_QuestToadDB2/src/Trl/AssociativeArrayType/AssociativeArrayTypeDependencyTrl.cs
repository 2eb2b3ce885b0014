/*
 * Builds the dependency lists of a DB2 associative array type: the objects it uses and the objects
 * that use it. Init fills shared static Sql objects. Each holds a LUW catalog query, and some also
 * get a z/OS text added to the same object. An instance parses its TRL into schema and name
 * parameters. GenerateDependUses and GenerateDependUsedBy pick the LUW or z/OS queries by
 * connection type and hand each one, with a completion handler, to
 * TrlUtil.CreateDependencyCollection. Both handlers caption the schema column for their platform,
 * then share CommonUsedByQueryDone to rename, hide, merge and translate the other columns.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.FastData;
using Quest.Toad.Img;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Common;

using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.AssociativeArrayType
{
    /// <summary>
    /// Also supplies the tree image indexes through ITrlImages. The static Sql fields below are
    /// shared by every instance and stay null until Init runs.
    /// </summary>
    internal sealed class AssociativeArrayTypeDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Also serves as the run-once flag for Init: the whole set is built only while this field
        /// is null.
        /// </summary>
        private static Sql _sqlUsesSchema;
        private static Sql _sqlUsesSchemaZOS;
        /// <summary>
        /// Table1 matches columns declared with this type, Table2 matches columns whose target type
        /// is it, and Table3 matches tables whose row type is it.
        /// </summary>
        private static Sql _sqlUsedByTable1;
        private static Sql _sqlUsedByTable2;
        private static Sql _sqlUsedByTable3;
        private static Sql _sqlUsedByRoutine1;
        /// <summary>
        /// Combines three sources with UNION: dependency records, routine parameters, and routines
        /// whose return type is this type. Each branch has its own schema and name placeholders, so
        /// the query takes six parameters.
        /// </summary>
        private static Sql _sqlUsedByRoutineZOS;
        private static Sql _sqlUsedByIndexExtension;
        private static Sql _sqlUsedBySequence;
        private static Sql _sqlUsedByStructuredType;
        private static Sql _sqlUsedByPackage;

        /// <summary>
        /// Must run before any dependency list is generated, because the Generate methods pass
        /// these fields on without checking them. Once _sqlUsesSchema is set, later calls do
        /// nothing.
        /// </summary>
        public static void Init()
        {
            if (_sqlUsesSchema == null)
            {
                // Each query binds two positional parameters, schema first and type name second,
                // in the order of _parameters. This one only matches catalog rows with METATYPE L.
                _sqlUsesSchema = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "SchemaUses", "Schema Uses",
              @" select cast(null as varchar(128)) as SCHEMA, TYPESCHEMA as NAME, 'Schema' as objtype 
 from SysCat.Datatypes 
 where METATYPE in ('L') 
 and 
 TYPESCHEMA = ? and 
 TYPENAME = ? 
 for fetch only with UR", "DB2", "8.1");

                _sqlUsesSchemaZOS = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "SchemaUsesZOS", "Schema Uses",
              @" select cast(null as varchar(128)) as SCHEMA, SCHEMA as NAME, 'Schema' as objtype 
 from SYSIBM.SYSDATATYPES 
 where METATYPE in ('L') 
 and 
 SCHEMA = ? and 
 NAME = ? 
 for fetch only with UR", "DB2ZOS", "11.0");

                // The used-by queries return the columns schema, name, specificname and objtype,
                // ordered by object type, then schema, then name. The completion handlers look the
                // columns up by these names.
                _sqlUsedByTable1 = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "Table1UsedBy", "Table Used By",
              @" select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name , cast('' as varchar(128)) as specificname, t.TYPE as objtype
from syscat.columns c, syscat.tables t
 where c.typeschema= ?
 and c.typename = ?
 and 
 (c.tabschema, c.tabname) = (t.tabschema, t.tabname)
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedByTable2 = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "Table2UsedBy", "Table Used By",
              @" select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name , cast('' as varchar(128)) as specificname, t.TYPE as objtype
from syscat.columns c, syscat.tables t
 where target_typeschema = ?
 and target_typename = ?
 and 
 (c.tabschema, c.tabname) = (t.tabschema, t.tabname)
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedByTable3 = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "Table3UsedBy", "Table Used By",
              @" select distinct t.tabschema as schema, cast(t.tabname as varchar(254)) as name,  cast('' as varchar(128)) as specificname, t.type as objtype
from syscat.tables t
 where t.rowtypeschema = ?
 and t.rowtypename = ?
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                // Routines whose Origin is N or S are left out of the result.
                _sqlUsedByRoutine1 = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "Routine1UsedBy", "Routine Used By",
              @" select distinct r.routineschema as schema, cast(r.routinename as varchar(254)) as name, 
          r.specificname as specificname,   r.routinetype as objtype
 from syscat.routineparms p, syscat.routines r
 where p.typeschema = ?
 and p.typename = ?
 and  r.Origin != 'N' and r.Origin != 'S'
 and
 (p.routineschema, p.specificname) = (r.routineschema, r.specificname)
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedByIndexExtension = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "IndexExtensionUsedBy", "Index Used By",
              @" select distinct ieschema as schema, cast(iename as varchar(254)) as name,
          cast('' as varchar(128)) as specificname, 'Index Extension' as objtype
 from syscat.indexextensionparms
 where typeschema = ?
 and typename = ?
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedBySequence = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "SequenceUsedBy", "Routine Used By",
              @" select distinct seqschema as schema, cast(seqname as varchar(254)) as name,
          cast('' as varchar(128)) as specificname, 'Sequence' as objtype
 from syscat.sequences s, syscat.datatypes d
 where d.typeschema = ?
 and d.typename = ?
 and
 s.datatypeid = d.typeid
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedByStructuredType = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "StructuredTypeUsedBy", "Structured Type Used By",
              @" select distinct typeschema as schema, cast(typename as varchar(254)) as name,
          cast('' as varchar(128)) as specificname, 'Structured Type' as objtype
 from syscat.attributes
 where attr_typeschema = ?
 and attr_typename = ?
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                _sqlUsedByPackage = new Sql(typeof(AssociativeArrayTypeDependencyTrl),
                    "PackageUsedBy", "Package Used By",
                  @" select distinct pkgschema as schema, 
 cast(SYSIBM.rtrim(pkgname) || '.' || SYSIBM.rtrim(pkgversion) as varchar(254)) as name, 
 cast('X''' || HEX(unique_id) || '''' as varchar(128)) as specificname,
 'Package' as objtype
 from
	syscat.packagedep
 where bschema = ?
 and bname = ?
btype = 'R'
 order by 4, 1, 2
 for fetch only with UR", "DB2", "8.1");

                // Registers a DB2ZOS text on the same Sql object, which lets the z/OS branch of
                // GenerateDependUsedBy use _sqlUsedByTable1 as well. It reads SYSIBM.SYSTABLES
                // with the creator as schema and trims padded names.
                _sqlUsedByTable1.Add(
              @" select	DISTINCT SYSIBM.RTRIM(t.creator) as schema, 
cast(SYSIBM.RTRIM(t.name) as varchar(254)) as name, 
 cast('' as varchar(128)) as specificname,
 t.type as objtype
from sysibm.syscolumns c, sysibm.systables t
 where c.typeschema = ?
 and c.typename = ?
AND c.tbcreator = t.creator	AND c.tbname = t.name
AND (t.type = 'T' OR t.type = 'G' OR t.type = 'M' OR t.type = 'X' OR 
 t.type = 'V' OR t.type = 'A')
 order by 4, 1, 2
 for fetch only with UR","DB2ZOS","11.0");

                _sqlUsedByTable1.Add(
              @" select	DISTINCT SYSIBM.RTRIM(t.creator) as schema, 
cast(SYSIBM.RTRIM(t.name) as varchar(254)) as name, 
 cast('' as varchar(128)) as specificname,
 t.type as objtype, t.control
from sysibm.syscolumns c, sysibm.systables t
 where c.typeschema = ?
 and c.typename = ?
AND c.tbcreator = t.creator	AND c.tbname = t.name
AND (t.type = 'T' OR t.type = 'G' OR t.type = 'M' OR t.type = 'X' OR 
 t.type = 'V' OR t.type = 'A')
 order by 4, 1, 2
 for fetch only with UR", "DB2ZOS", "11.0");

                _sqlUsedByRoutineZOS = new Sql(typeof(AssociativeArrayTypeDependencyTrl), "RoutineUsedByZOS", "Routine Used By",
              @"
          SELECT distinct
            SYSIBM.RTRIM(DEP.DSCHEMA) SCHEMA,
            SYSIBM.RTRIM(DEP.DNAME) NAME,
            SYSIBM.RTRIM(R.SPECIFICNAME) AS SPECIFICNAME,
            case
              WHEN DEP.DTYPE = 'O'
              THEN 'P' 
              ELSE DEP.DTYPE
            END
              AS objtype
          FROM
            SYSIBM.SYSDEPENDENCIES DEP
            join SYSIBM.SYSDATATYPES DT on DEP.BSCHEMA = DT.SCHEMA and DEP.BNAME = DT.NAME
            join SYSIBM.SYSROUTINES R ON DEP.DSCHEMA = R.SCHEMA AND DEP.DNAME = R.NAME
          WHERE
            BTYPE = 'U' 
            AND DTYPE IN ('O','F')
            AND DEP.BSCHEMA = ?
            AND DEP.BNAME = ?
UNION
select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, 
 SYSIBM.RTRIM(R.SPECIFICNAME) as specificname,  R.ROUTINETYPE as objtype
from SYSIBM.SYSROUTINES R, SYSIBM.SYSPARMS P
 where P.TYPESCHEMA = ?
 and p.typename = ?
AND r.Origin != 'S' AND 
(p.schema, p.specificname) = (r.schema, r.specificname)
UNION
select distinct SYSIBM.RTRIM(R.SCHEMA) as schema, cast(SYSIBM.RTRIM(R.NAME) as varchar(254)) as name, 
 SYSIBM.RTRIM(R.SPECIFICNAME) as specificname,  R.ROUTINETYPE as objtype
from SYSIBM.SYSROUTINES R , SYSIBM.SYSDATATYPES D
 where D.SCHEMA = ?
 and D.name = ?
AND r.Origin != 'S' AND 
R.RETURN_TYPE = D.DATATYPEID
 order by 4, 1, 2
 for fetch only with UR", "DB2ZOS", "11.0");

                // Gives _sqlUsedBySequence its z/OS text, joining sequences to data types on
                // DATATYPEID much as the LUW text joins on typeid.
                _sqlUsedBySequence.Add(
              @" select distinct SYSIBM.RTRIM(S.SCHEMA) as schema, 
 cast(SYSIBM.RTRIM(S.NAME) as varchar(254)) as name, 
 cast('' as varchar(128)) as specificname, 'Sequence' as objtype
from SYSIBM.SYSSEQUENCES S, SYSIBM.SYSDATATYPES D
 where D.SCHEMA = ?
 and D.name = ?
AND
S.DATATYPEID = D.DATATYPEID
 order by 4, 1, 2
 for fetch only with UR", "DB2ZOS", "11.0");

            }
        }

        /// <summary>
        /// Parses the TRL once and keeps the schema and object name as the bound values for every
        /// later query run.
        /// </summary>
        public AssociativeArrayTypeDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = @"Toad.chm";
            HelpTopic = @"1003";
            TrlParser p = new TrlParser(trl);
            _parameters = new object[] { p.Schema, p.DatabaseObject };
            // The pair is repeated three times, once for each UNION branch of the z/OS routine
            // query. For type ADMIN.ARR1 the array is ADMIN, ARR1, ADMIN, ARR1, ADMIN, ARR1.
            _paramRoutineZOS = new object[] { p.Schema, p.DatabaseObject, p.Schema, p.DatabaseObject, p.Schema, p.DatabaseObject };
            this.Description = @"Associative Array Type " + p.Schema + @"." + p.DatabaseObject;
        }

        private readonly object[] _parameters;
        private readonly object[] _paramRoutineZOS;

        /// <summary>
        /// Each query gets its own location under USEDBY, and the results are appended in call
        /// order: seven queries on DB2 LUW, three otherwise.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection coll = new TrlCollection();

            // Any connection type other than DB2 takes the z/OS queries.
            if (this.Connection.Type == "DB2")
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL1", Connection, _sqlUsedByTable1, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL2", Connection, _sqlUsedByTable2, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL3", Connection, _sqlUsedByTable3, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL4", Connection, _sqlUsedByRoutine1, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL5", Connection, _sqlUsedByIndexExtension, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL6", Connection, _sqlUsedBySequence, _parameters, QueryDone_LUW));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL7", Connection, _sqlUsedByStructuredType, _parameters, QueryDone_LUW));
            }
            else
            {
                // The z/OS branch reuses the SQL1, SQL4 and SQL6 subpaths of the LUW table,
                // routine and sequence queries.
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL1", Connection, _sqlUsedByTable1, _parameters, QueryDone_ZOS));
                // This is the only call that needs the six-value parameter array.
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL4", Connection, _sqlUsedByRoutineZOS, _paramRoutineZOS, QueryDone_ZOS));
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USEDBY/SQL6", Connection, _sqlUsedBySequence, _parameters, QueryDone_ZOS));
            }

            return coll;
        }


        /// <summary>
        /// Yields one collection whose query returns the type's own schema as a row of object type
        /// Schema.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection coll = new TrlCollection();
            if (this.Connection.Type == "DB2")
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL1", Connection, _sqlUsesSchema, _parameters, QueryDone_LUW));
            }
            else
            {
                coll.AddRange(TrlUtil.CreateDependencyCollection(Location + @"/USES/SQL1", Connection, _sqlUsesSchemaZOS, _parameters, QueryDone_ZOS));
            }
            return coll;
        }


        /// <summary>
        /// Runs when a LUW query finishes and returns early if the sender yields no data table.
        /// Here SCHEMA is captioned Schema; the z/OS handler captions it Owner.
        /// </summary>
        public void QueryDone_LUW(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null) return;
            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Schema);
            CommonUsedByQueryDone(ft);
        }

        public void QueryDone_ZOS(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null) return;
            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Owner);
            CommonUsedByQueryDone(ft);
        }

        /// <summary>
        /// Applies the captions and column changes common to both platforms, after the platform
        /// handler has set the schema caption.
        /// </summary>
        private void CommonUsedByQueryDone(FastTable ft)
        {
            FastUtil.RenameCaption(ft, "NAME", DB2Captions.Name);

            // The uses query returns only SCHEMA, NAME and OBJTYPE, so its results skip this
            // block; only used-by results carry SPECIFICNAME.
            if (ft.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(ft, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
                // The renames are committed before the column is hidden and combined into the name,
                // and the later steps look them up under the new names.
                ft.AcceptChanges();
                // The specific name is hidden from view, then BuildNameWithSpecificID combines it
                // and the object type into the NAME column.
                TrlUtil.HideColumn(ft, "SPECIFIC NAME");
                TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }

            TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // Runs after the renames, because it looks the column up under its final name, OBJECT
            // TYPE.
            this.TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
        }

        #region Support ITrlImages Members
        /// <summary>
        /// Specifies the image to display in cases where no image is
        /// available for the node.
        /// </summary>
        public int ImageIndex
        {
            get { return 734; }
        }

        /// <summary>
        /// Specifies the image to display when the node is selected.
        /// The selected image is displayed if the Selected property is true.
        /// </summary>
        public int SelectedImageIndex
        {
            // A selected node shows the same image as an unselected one.
            get { return ImageIndex; }
        }

        /// <summary>
        /// Specifies which state image to display at any one time.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion
    }
}
