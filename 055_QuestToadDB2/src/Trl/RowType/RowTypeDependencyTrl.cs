/*
 * Builds the "Uses" and "Used By" dependency lists for one DB2 row type, identified by the schema
 * and object name parsed from its locator string. A static Init call prepares seven catalog
 * queries once. Each instance then pairs those shared queries with its own parameter arrays and
 * hands them to TrlUtil.CreateDependencyCollection, one child collection per query, with QueryDone
 * as the completion callback. QueryDone normalizes each returned table's captions and column names
 * so every result shows a schema, a name and a translated object type, folding the specific name
 * into the name where a query returns one. Init must run before GenerateDependUses or
 * GenerateDependUsedBy, because both read the static queries.
 */
using System;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.RowType
{
    #region Trl Used By and Uses

    /// <summary>
    /// Dependency node for a row type; through ITrlImages it reports a fixed icon for every
    /// instance.
    /// </summary>
    sealed class RowTypeDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// These seven query fields are shared by every instance and stay null until Init runs; the
        /// two Uses queries list what the row type depends on, and the five UsedBy queries list
        /// objects that depend on it.
        /// </summary>
        static Sql sqlUsesSchema;
        static Sql sqlUsesAnchor;
        static Sql sqlUsedByRoutine;
        static Sql sqlUsedByStructuredType;
        static Sql sqlUsedByPackage;
        static Sql sqlUsedByCursorType;
        static Sql sqlUsedByVariable;

        /// <summary>
        /// Holds the schema and then the object name, matching the two placeholders in every query
        /// except the routine one.
        /// </summary>
        private readonly object[] parameters;
        /// <summary>
        /// The routine query is a UNION with two placeholder pairs, so it needs the schema and the
        /// name twice, in that order.
        /// </summary>
        private readonly object[] unionParameters;

        public RowTypeDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";

            var parser = new TrlParser(trl);

            parameters = new object[] { parser.Schema, parser.DatabaseObject };
            unionParameters = new object[] { parser.Schema, parser.DatabaseObject, parser.Schema, parser.DatabaseObject };
            // For example, a locator parsed to schema APP and object ADDR gives the description
            // "Row Type APP.ADDR".
            Description = "Row Type " + parser.Schema + "." + parser.DatabaseObject;
        }

        /// <summary>
        /// The initialization that is required for this object.
        /// </summary>
        public static void Init()
        {
            // Only sqlUsesSchema is tested, but all seven fields are assigned in this one block,
            // so a second call leaves every existing query in place.
            if (sqlUsesSchema == null)
            {
                // Returns a row with a null schema and the row type's own schema as its name when
                // a DATATYPES row matches with METATYPE 'F'; otherwise the result is empty.
                sqlUsesSchema = new Sql(typeof(RowTypeDependencyTrl),
                "SchemaUses",
                "Schema Uses",
                "SELECT cast(null as varchar(128)) AS SCHEMA, TYPESCHEMA AS NAME, 'SCHEMA' AS OBJTYPE"
                + " FROM SYSCAT.DATATYPES"
                + " WHERE TYPESCHEMA = ?"
                + " AND TYPENAME = ?"
                + " AND METATYPE = 'F' FOR FETCH ONLY WITH UR",
                "DB2", "9.7");


                // Lists the objects the row type's definition is anchored to, skipping dependency
                // rows with BTYPE '*'. It turns each BTYPE code into a readable label and passes
                // unknown codes through unchanged, and DISTINCT removes repeats before sorting by
                // schema and name.
                sqlUsesAnchor = new Sql(typeof(RowTypeDependencyTrl),
                    "AnchorUses",
                    "Anchor Uses",
                    "WITH ANCHORS AS \r\n"
                    + "(\r\n"
                    + "SELECT SYSIBM.RTRIM(D.BSCHEMA) AS SCHEMA, D.BNAME AS NAME,                    \r\n"
                    + "CASE D.BTYPE \r\n"
                    + "     WHEN 'A' THEN 'Alias'               \r\n"
                    + "     WHEN 'R' THEN 'Distinct type'\r\n"
                    + "     WHEN 'T' THEN 'Table'\r\n"
                    + "     WHEN 'U' THEN 'Typed table'\r\n"
                    + "     WHEN 'V' THEN 'View'\r\n"
                    + "     WHEN 'W' THEN 'Typed view'\r\n"
                    + "     WHEN 'v' THEN 'Variable'\r\n"
                    + "     ELSE D.BTYPE      \r\n"
                    + "END AS BASETYPE\r\n"
                    + "\r\n"
                    + "FROM SYSCAT.DATATYPES T       \r\n"
                    + "JOIN SYSCAT.DATATYPEDEP D\r\n"
                    + "        ON T.TYPESCHEMA = D.TYPESCHEMA\r\n"
                    + "        AND T.TYPENAME = D.TYPENAME\r\n"
                    + "        AND D.BTYPE <> '*'\r\n"
                    + "WHERE T.METATYPE = 'F'  \r\n"
                    + "  AND T.TYPESCHEMA = ? AND T.TYPENAME = ?\r\n"
                    + ")  \r\n"
                    + "SELECT DISTINCT SCHEMA, NAME, BASETYPE AS \"OBJECT TYPE\" FROM ANCHORS\r\n"
                    + "ORDER BY 1, 2\r\n"
                    + "FOR FETCH ONLY WITH UR ", "DB2", "9.7");
                #region Used By

                // Reverses the anchor lookup: finds types whose dependency rows point at this row
                // type with BTYPE 'R', labels METATYPE 'C' as a cursor type and shows any other
                // METATYPE code as it is.
                sqlUsedByCursorType = new Sql(typeof(RowTypeDependencyTrl),
                   "CursorTypesUsedBy",
                   "Row type used by Cursor type",
                   "WITH ANCHORS AS \r\n"
                   + "(\r\n"
                   + "SELECT SYSIBM.RTRIM(D.TYPESCHEMA) AS SCHEMA, D.TYPENAME AS NAME,                    \r\n"
                   + "CASE T.METATYPE \r\n"
                   + "     WHEN 'C' THEN 'Cursor type'\r\n"
                   + "     ELSE T.METATYPE      \r\n"
                   + "END AS BASETYPE\r\n"
                   + "\r\n"
                   + "FROM SYSCAT.DATATYPES T       \r\n"
                   + "JOIN SYSCAT.DATATYPEDEP D\r\n"
                   + "        ON T.TYPESCHEMA = D.TYPESCHEMA\r\n"
                   + "        AND T.TYPENAME = D.TYPENAME\r\n"
                   + "        AND D.BTYPE <> '*'\r\n"
                   + "WHERE D.BTYPE = 'R'  \r\n"
                   + "  AND D.BSCHEMA = ? AND D.BNAME = ?\r\n"
                   + ")  \r\n"
                   + "SELECT DISTINCT SCHEMA, NAME, BASETYPE AS \"OBJECT TYPE\" FROM ANCHORS\r\n"
                   + "ORDER BY 1, 2\r\n"
                   + "FOR FETCH ONLY WITH UR ", "DB2", "9.7");

                // Merges routines that take a parameter of this type, excluding ORIGIN 'N' and
                // 'S', with functions and procedures that record a dependency on it. UNION drops
                // rows found by both halves, ORDER BY 4, 1, 2 sorts by routine type, then schema,
                // then name, and SPECIFICNAME is kept as its own column.
                sqlUsedByRoutine = new Sql(typeof(RowTypeDependencyTrl),
                   "RoutineUsedBy",
                   "Routine Used By",
                   "SELECT DISTINCT \r\n"
                   + "R.ROUTINESCHEMA AS SCHEMA,\r\n"
                   + "CAST (R.ROUTINENAME AS VARCHAR (254)) AS NAME,\r\n"
                   + "R.SPECIFICNAME AS SPECIFICNAME,\r\n"
                   + "R.ROUTINETYPE AS OBJTYPE\r\n"
                   + "  FROM SYSCAT.ROUTINEPARMS P, SYSCAT.ROUTINES R\r\n"
                   + " WHERE     P.TYPESCHEMA = ?\r\n"
                   + "       AND P.TYPENAME = ?\r\n"
                   + "       AND R.ORIGIN != 'N'\r\n"
                   + "       AND R.ORIGIN != 'S'\r\n"
                   + "       AND (P.ROUTINESCHEMA, P.SPECIFICNAME) = (R.ROUTINESCHEMA, R.SPECIFICNAME)\r\n"
                   + "UNION\r\n"
                   + "SELECT DISTINCT \r\n"
                   + "D.ROUTINESCHEMA AS SCHEMA,\r\n"
                   + "CAST (SYSIBM.RTRIM (R.ROUTINENAME) AS VARCHAR (254)) AS NAME,\r\n"
                   + "CAST (R.SPECIFICNAME AS VARCHAR (128)) AS SPECIFICNAME,\r\n"
                   + "R.ROUTINETYPE AS OBJTYPE\r\n"
                   + "  FROM SYSCAT.ROUTINEDEP D, SYSCAT.ROUTINES R\r\n"
                   + " WHERE     D.SPECIFICNAME = R.SPECIFICNAME\r\n"
                   + "       AND D.ROUTINESCHEMA = R.ROUTINESCHEMA\r\n"
                   + "       AND D.BSCHEMA = ?\r\n"
                   + "       AND D.BNAME = ?\r\n"
                   + "       AND (R.ROUTINETYPE = 'F' OR R.ROUTINETYPE = 'P')\r\n"
                   + "       AND D.BTYPE = 'R'\r\n"
                   + "ORDER BY 4, 1, 2\r\n"
                   + "FOR FETCH ONLY WITH UR", "DB2", "9.7");

                // Finds structured types that have an attribute of this type; the empty
                // SPECIFICNAME gives it the same four-column layout as the routine and package
                // queries.
                sqlUsedByStructuredType = new Sql(typeof(RowTypeDependencyTrl),
                                                  "StructuredTypeUsedBy",
                                                  "Structured Type Used By",
                                                  "SELECT DISTINCT TYPESCHEMA AS SCHEMA, CAST(TYPENAME AS VARCHAR(254)) AS NAME, CAST('' AS VARCHAR(128)) AS SPECIFICNAME, 'Structured type' AS OBJTYPE FROM SYSCAT.ATTRIBUTES WHERE ATTR_TYPESCHEMA = ? AND ATTR_TYPENAME = ? ORDER BY 4, 1, 2 FOR FETCH ONLY WITH UR",
                                                  "DB2", "9.7");

                // Names each package as name.version and puts its UNIQUE_ID into SPECIFICNAME as a
                // hex literal of the form X'...', written by doubling the quote characters inside
                // the SQL string.
                sqlUsedByPackage = new Sql(typeof(RowTypeDependencyTrl),
                                           "PackageUsedBy",
                                           "Package Used By",
                                           "SELECT DISTINCT PKGSCHEMA AS SCHEMA, CAST(SYSIBM.RTRIM(PKGNAME) || '.' || SYSIBM.RTRIM(PKGVERSION) AS VARCHAR(254)) AS NAME, " +
                                           "CAST('X''' || HEX(UNIQUE_ID) || '''' AS VARCHAR(128)) AS SPECIFICNAME, 'Package' AS OBJTYPE" +
                                           " FROM\tSYSCAT.PACKAGEDEP WHERE BSCHEMA = ? AND BNAME = ? AND BTYPE = 'R' ORDER BY 4, 1, 2 FOR FETCH ONLY WITH UR",
                                           "DB2", "9.7");
                // Returns the object type as the literal 'v', already under the "OBJECT TYPE"
                // alias, and has no SPECIFICNAME column, so the specific-name steps in
                // CommonUsedByQueryDone skip its result.
                sqlUsedByVariable = new Sql(typeof(RowTypeDependencyTrl), "VariableUsedBy", "Variable Used By",
                    "\r\n" +
                    "SELECT SYSIBM.RTRIM(VARSCHEMA) as SCHEMA,\r\n" +
                    "       VARNAME as NAME,\r\n" +
                    "       'v' as \"OBJECT TYPE\",\r\n" +
                    "       BTYPE,\r\n" +
                    "       BSCHEMA,\r\n" +
                    "       BNAME\r\n" +
                    "FROM SYSCAT.VARIABLEDEP\r\n" +
                    "WHERE \r\n" +
                    "    BTYPE = 'R' AND BSCHEMA = ? AND BNAME = ?\r\n" +
                    "ORDER BY 1, 2\r\nFOR FETCH ONLY WITH UR ;\r\n", "DB2", "9.7");
                #endregion Used By
            }
        }

        /// <summary>
        /// Each query becomes its own child collection under Location/USEDBY/SQL1 through SQL5; a
        /// connection whose Type is not "DB2" gets an empty collection.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection trls = new TrlCollection();
            if (this.Connection.Type == "DB2")
            {
                // Only the routine query takes unionParameters; every other query takes the
                // two-element array.
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByRoutine, unionParameters, QueryDone));
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL2", Connection, sqlUsedByStructuredType, parameters, QueryDone));
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL3", Connection, sqlUsedByPackage, parameters, QueryDone));
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL4", Connection, sqlUsedByCursorType, parameters, QueryDone));
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL5", Connection, sqlUsedByVariable, parameters, QueryDone));

            }
            return trls;
        }

        /// <summary>
        /// Follows the same pattern as GenerateDependUsedBy, with the two Uses queries placed under
        /// Location/USES.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection trls = new TrlCollection();
            if (this.Connection.Type == "DB2")
            {
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesSchema, parameters, QueryDone));
                trls.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesAnchor, parameters, QueryDone));
            }
            return trls;
        }

        /// <summary>
        /// Completion callback shared by every query; if TrlUtil.GetDataTable yields null for the
        /// sender, the table is left as it came.
        /// </summary>
        private void QueryDone(object sender, EventArgs e)
        {
            FastData.FastTable ft = TrlUtil.GetDataTable(sender);
            if (ft == null)
                return;

            FastData.FastUtil.RenameCaption(ft, "SCHEMA", DB2Captions.Schema);
            CommonUsedByQueryDone(ft);
        }

        private void CommonUsedByQueryDone(FastData.FastTable ft)
        {
            FastData.FastUtil.RenameCaption(ft, "NAME", DB2Captions.Name);
            // The steps in this block run in a fixed order: columns are renamed first, because the
            // hide and name-building calls refer to the new names "SPECIFIC NAME" and "OBJECT
            // TYPE".
            if (ft.Columns.Contains("SPECIFICNAME"))
            {

                TrlUtil.SetColumnName(ft, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
                ft.AcceptChanges();

                TrlUtil.HideColumn(ft, "SPECIFIC NAME");


                // Rebuilds NAME from NAME, the now hidden SPECIFIC NAME column and OBJECT TYPE.
                TrlUtil.BuildNameWithSpecificID(ft, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }

            // Runs for every table. For the schema query, which has OBJTYPE but no SPECIFICNAME,
            // this is where the column gets its final name; the anchor, cursor-type and variable
            // queries already use "OBJECT TYPE".
            TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);

            // Works on the "OBJECT TYPE" column left by the steps above, whichever query produced
            // it.
            TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
        }


        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 707; }
        }

        public int SelectedImageIndex
        {
            // Returns the same index as ImageIndex, so the icon does not change when the node is
            // selected.
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

    }
    #endregion Trl Used By and Uses
}
