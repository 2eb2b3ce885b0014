/*
 * Finds which DB2 catalog objects a cursor type depends on and which objects depend on it, and
 * shows each result grid with consistent captions. Init builds the shared catalog queries once
 * into static fields, and they stay null until it runs. Each instance parses its location into a
 * schema and name pair that is bound to the two ? markers of every query. GenerateDependUses and
 * GenerateDependUsedBy turn those queries into dependency collections. Each result table then
 * passes through QueryDone_LUW or QueryDone_ZOS, which rename columns and translate object-type
 * codes.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.CursorType
{
    internal sealed class CursorTypeDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Queries for objects this cursor type uses.
        /// </summary>
        private static Sql sqlUsesSchema;
        private static Sql sqlUsesAnchor;

        /// <summary>
        /// Queries for objects that use this cursor type. Most return schema, name, specificname
        /// and objtype, so the result handler can treat them alike.
        /// </summary>
        private static Sql sqlUsedByTable1;
        private static Sql sqlUsedByTable2;
        private static Sql sqlUsedByTable3;
        private static Sql sqlUsedByRoutine1;
        private static Sql sqlUsedByIndexExtension;
        private static Sql sqlUsedBySequence;
        private static Sql sqlUsedByStructuredType;
        private static Sql sqlUsedByPackage;
        private static Sql sqlUsedByVariable;

        /// <summary>
        /// Schema and name of this cursor type, in that order, to match the two ? markers in each
        /// query.
        /// </summary>
        private readonly object[] parameters;

        /// <summary>
        /// Builds every shared query the first time it runs; the check on sqlUsesSchema alone
        /// guards the whole set because all fields are assigned together inside the block.
        /// </summary>
        public static void Init()
        {
            if (sqlUsesSchema == null)
            {
                // Returns one row per matching type in SYSCAT.DATATYPES, with the type's schema as
                // NAME and a null SCHEMA, so the only object used here is the schema itself.
                sqlUsesSchema = new Sql(typeof(CursorTypeDependencyTrl), "SchemaUses", "Schema Uses",
                                        " select cast(null as varchar(128)) as SCHEMA, TYPESCHEMA as NAME, 'Schema' as objtype " +
                                        " from SysCat.Datatypes "
                                        + " where METATYPE in ('T', 'A', 'C') "
                                        + " and "
                                        + " TYPESCHEMA = ? and "
                                        + " TYPENAME = ? "
                                        + " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Joins the type to its SYSCAT.DATATYPEDEP rows other than '*' and labels each
                // base object. For a base of kind 'R', a second lookup in DATATYPES splits it by
                // METATYPE into cursor type, row type or null, and unknown codes pass through
                // unchanged. DISTINCT with ORDER BY 1, 2 gives one row per schema and name, and
                // the type column is already named "OBJECT TYPE".
                sqlUsesAnchor = new Sql(typeof(CursorTypeDependencyTrl), "AnchorUses", "Anchor Uses",
                                        @"WITH ANCHORS AS 
(
SELECT SYSIBM.RTRIM(D.BSCHEMA) AS SCHEMA, D.BNAME AS NAME,                    
CASE D.BTYPE
     WHEN 'A' THEN 'Alias'               
     WHEN 'R' THEN
      case T2.METATYPE
        WHEN 'C' THEN 'Cursor type'
        WHEN 'F' THEN 'Row type'
        ELSE NULL
      END
     WHEN 'T' THEN 'Table'
     WHEN 'U' THEN 'Typed table'
     WHEN 'V' THEN 'View'
     WHEN 'W' THEN 'Typed view'
     WHEN 'v' THEN 'Variable'
     ELSE D.BTYPE
END AS BASETYPE

FROM SYSCAT.DATATYPES T       
JOIN SYSCAT.DATATYPEDEP D
        ON T.TYPESCHEMA = D.TYPESCHEMA
        AND T.TYPENAME = D.TYPENAME
        AND D.BTYPE <> '*'
left join SYSCAT.DATATYPES T2
        ON D.BSCHEMA = T2.TYPESCHEMA
        AND D.BNAME = T2.TYPENAME
        AND D.BTYPE <> '*'
WHERE T.METATYPE = 'C'
  AND T.TYPESCHEMA = ? AND T.TYPENAME = ?
)  
SELECT DISTINCT SCHEMA, NAME, BASETYPE AS ""OBJECT TYPE"" FROM ANCHORS
ORDER BY 1, 2
FOR FETCH ONLY WITH UR ",
                     DB2TypeStrings.DB2, DB2VersionStrings.V97);



                // Tables and views with a column whose type is this cursor type. The empty
                // specificname keeps the column layout the same as the routine query. ORDER BY 4,
                // 1, 2 sorts by object type, then schema, then name.
                sqlUsedByTable1 = new Sql(typeof(CursorTypeDependencyTrl), "Table1UsedBy", "Table Used By",
                                          " select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name "
                                          + ", cast('' as varchar(128)) as specificname, t.TYPE as objtype "
                                          + "from syscat.columns c, syscat.tables t "
                                          + " where c.typeschema= ? and c.typename = ? and "
                                          + " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) "
                                          + " order by 4, 1, 2 "
                                          + " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Like the previous query, but matches the columns' target_typeschema and
                // target_typename instead of their own type.
                sqlUsedByTable2 = new Sql(typeof(CursorTypeDependencyTrl), "Table2UsedBy", "Table Used By",
                                          " select distinct t.TABSCHEMA as schema, cast(t.TABNAME as varchar(254)) as name "
                                          + ", cast('' as varchar(128)) as specificname, t.TYPE as objtype "
                                          + "from syscat.columns c, syscat.tables t "
                                          + " where target_typeschema = ? and target_typename = ? and "
                                          + " (c.tabschema, c.tabname) = (t.tabschema, t.tabname) "
                                          + " order by 4, 1, 2 "
                                          + " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Tables whose row type is this cursor type, found directly in SYSCAT.TABLES with
                // no column join.
                sqlUsedByTable3 = new Sql(typeof(CursorTypeDependencyTrl), "Table3UsedBy", "Table Used By",
                                          " select distinct t.tabschema as schema, cast(t.tabname as varchar(254)) as name, "
                                          + "cast('' as varchar(128)) as specificname, t.type as objtype from syscat.tables t "
                                          + " where t.rowtypeschema = ? and t.rowtypename = ? "
                                          + " order by 4, 1, 2 "
                                          + " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);


                // Routines with a parameter of this type, excluding origins 'N' and 'S'. The join
                // uses routineschema and specificname, and the real specific name is returned so
                // overloaded routines stay distinct rows.
                sqlUsedByRoutine1 = new Sql(typeof(CursorTypeDependencyTrl), "Routine1UsedBy", "Routine Used By",
                                            " select distinct r.routineschema as schema, cast(r.routinename as varchar(254)) as name, "
                                            + "r.specificname as specificname, r.routinetype as objtype " +
                                            " from syscat.routineparms p, syscat.routines r " +
                                            " where p.typeschema = ? and p.typename = ? and " +
                                            " r.Origin != 'N' and r.Origin != 'S' and " +
                                            " (p.routineschema, p.specificname) = (r.routineschema, r.specificname) " +
                                            " order by 4, 1, 2 " +
                                            " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Index extensions with a parameter of this type, each labelled with a constant
                // object type.
                sqlUsedByIndexExtension = new Sql(typeof(CursorTypeDependencyTrl), "IndexExtensionUsedBy", "Index Used By",
                                                  " select distinct ieschema as schema, cast(iename as varchar(254)) as name, "
                                                  + "cast('' as varchar(128)) as specificname, 'Index Extension' as objtype " +
                                                  " from syscat.indexextensionparms " +
                                                  " where typeschema = ? and typename = ? " +
                                                  " order by 4, 1, 2 " +
                                                  " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Sequences are linked to the type through the numeric type id (datatypeid =
                // typeid), not by name.
                sqlUsedBySequence = new Sql(typeof(CursorTypeDependencyTrl), "SequenceUsedBy", "Routine Used By",
                                            " select distinct seqschema as schema, cast(seqname as varchar(254)) as name, "
                                            + "cast('' as varchar(128)) as specificname, 'Sequence' as objtype " +
                                            " from syscat.sequences s, syscat.datatypes d " +
                                            " where d.typeschema = ? and d.typename = ? and " +
                                            " s.datatypeid = d.typeid " +
                                            " order by 4, 1, 2 " +
                                            " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Structured types that have an attribute of this type.
                sqlUsedByStructuredType = new Sql(typeof(CursorTypeDependencyTrl), "StructuredTypeUsedBy", "Structured Type Used By",
                                                  " select distinct typeschema as schema, cast(typename as varchar(254)) as name, "
                                                  + "cast('' as varchar(128)) as specificname, 'Structured Type' as objtype " +
                                                  " from syscat.attributes " +
                                                  " where attr_typeschema = ? and attr_typename = ? " +
                                                  " order by 4, 1, 2 " +
                                                  " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                sqlUsedByPackage = new Sql(typeof(CursorTypeDependencyTrl), "PackageUsedBy", "Package Used By",
                                           " select distinct pkgschema as schema,  "
                                           + "cast(SYSIBM.rtrim(pkgname) || '.' || SYSIBM.rtrim(pkgversion) as varchar(254)) as name, " +
                                           " cast('X''' || HEX(unique_id) || '''' as varchar(128)) as specificname, " +
                                           "'Package' as objtype " +
                                           " from\tsyscat.packagedep " +
                                           " where bschema = ? and bname = ? btype = 'R' " +
                                           " order by 4, 1, 2 " +
                                           " for fetch only with UR", DB2TypeStrings.DB2, DB2VersionStrings.V81);

                // Global variables anchored to this cursor type. DATATYPES is joined so only
                // METATYPE 'C' bases match. This query returns no specificname column, so the
                // result handler skips its specific-name steps, and ORDER BY 4 here sorts on
                // BTYPE.
                sqlUsedByVariable = new Sql(typeof(CursorTypeDependencyTrl), "VariableUsedBy", "Variable Used By",
                                            @"
                                            SELECT SYSIBM.RTRIM(vd.VARSCHEMA) as SCHEMA,
                                                   vd.VARNAME as NAME,
                                                   'v' as objtype,
                                                   vd.BTYPE,
                                                   vd.BSCHEMA,
                                                   vd.BNAME
                                            FROM SYSCAT.VARIABLEDEP vd, SYSCAT.DATATYPES dt
                                            WHERE
                                            dt.METATYPE='C' 
                                            AND vd.BSCHEMA =?
                                            AND vd.BNAME = ?
                                            and vd.BSCHEMA = dt.TYPESCHEMA  and vd.BNAME = dt.TYPENAME
                                            order by 4, 1, 2 
                                            for fetch only with UR
                                            ",
                                            DB2TypeStrings.DB2, DB2VersionStrings.V97);
            }
        }

        /// <summary>
        /// Splits the location into schema and object name. Those two values feed every query, so a
        /// location that parses differently changes what all the dependency lists return.
        /// </summary>
        public CursorTypeDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "TS90.chm";
            HelpTopic = "31";

            TrlParser location = new TrlParser(trl);

            parameters = new object[] { location.Schema, location.DatabaseObject};
            Description = "Distinct Type " + location.Schema + "." + location.DatabaseObject;
        }

        /// <summary>
        /// Returns an empty collection for any connection type other than DB2. Otherwise it appends
        /// one collection per query; the SQL1 to SQL8 suffixes keep each one's location distinct
        /// under USEDBY.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection usedBy = new TrlCollection();

            if (Connection.Type == DB2TypeStrings.DB2)
            {
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByTable1, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByTable2, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByTable3, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByRoutine1, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByIndexExtension, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL6", Connection, sqlUsedBySequence, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL7", Connection, sqlUsedByStructuredType, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                usedBy.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL8", Connection, sqlUsedByVariable, parameters, new QueryDoneProcessing(QueryDone_LUW)));
            }

            return usedBy;
        }

        /// <summary>
        /// DB2 connections get the schema and anchor lookups. Every other connection type gets only
        /// the schema lookup, with the ZOS handler so that column is captioned Owner instead of
        /// Schema.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection uses = new TrlCollection();


            if (Connection.Type == DB2TypeStrings.DB2)
            {
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_LUW)));
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesAnchor, parameters, new QueryDoneProcessing(QueryDone_LUW)));
            }
            else
            {
                uses.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSchema, parameters, new QueryDoneProcessing(QueryDone_ZOS)));
            }
            return uses;
        }

        /// <summary>
        /// Runs when a query finishes; a null table from the sender skips all caption changes.
        /// </summary>
        public void QueryDone_LUW(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null)
            {
                return;
            }
            // DB2 folds unquoted column aliases to upper case, so the lowercase "schema" in the
            // SQL arrives as SCHEMA.
            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Schema);
            CommonUsedByQueryDone(ft);
        }

        public void QueryDone_ZOS(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null)
            {
                return;
            }
            FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Owner);
            CommonUsedByQueryDone(ft);
        }

        /// <summary>
        /// Shared caption and column handling for both result handlers.
        /// </summary>
        private void CommonUsedByQueryDone(FastTable ft)
        {
            FastUtil.RenameCaption(ft, "NAME", DB2Captions.Name);

            // Only tables from queries that return SPECIFICNAME take this branch. Renames happen
            // and are committed before the column is hidden and merged into NAME, which refers to
            // it by its new name "SPECIFIC NAME".
            if (ft.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(ft, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
                ft.AcceptChanges();
                TrlUtil.HideColumn(ft, "SPECIFIC NAME");
                TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }

            // Repeated outside the branch so tables without SPECIFICNAME, such as the variable and
            // schema results, also get the OBJECT TYPE name that the translation step needs.
            TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
        }

        /// <summary>
        /// Hides the inherited ImageIndex and always reports the user-defined type image.
        /// </summary>
        public new int ImageIndex
        {
            get
            {
                return (int)Common.DB2Images.UserDefinedType;
            }
        }

        /// <summary>
        /// Same image as ImageIndex, so the node icon does not change when selected.
        /// </summary>
        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }
    }

}
