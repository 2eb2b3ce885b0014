/*
 * Registers the Jar Object type and builds its list node, which selects jars from
 * SYSIBM.SYSJAROBJECTS with one query for DB2 LUW and another for DB2 for z/OS. Init hands
 * DB2ObjectTypeInfo two factories, one for the list and one for single jar nodes. GenerateSql
 * supplies the per-platform SQL, and ExtraColumnsAvailable picks optional columns by their
 * position in the select list of the matching query.
 */
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Loading;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.JarObjects
{
    /// <summary>
    /// List of JarObjects objects
    /// </summary>
    [DB2InitStep(InitPriority.WaitForMainConnection)]
    public class JarObjectListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Takes a ready location; the overload below builds one from a connection and a schema
        /// name.
        /// </summary>
        public JarObjectListTrl(string trl, IConnection conn)
            : base(GlobalString.JarObjects, 89, "62", trl, conn)
        {
        }

        // Schema
        public JarObjectListTrl(IConnection conn, string schemaName)
            : this(CombineLocation(conn.TypeTrlPath, "JAROBJECT", schemaName), conn)
        {
        }

        /// <summary>
        /// Static method to register the JarObject with DB2ObjectTypeInfo class. 
        /// Creates isntances of <see cref="DB2ObjectTypeInfo.CreateObjectListTrlDelegate"/> which returns new JarObjectListTrl object.
        /// Creates isntances of <see cref="DB2ObjectTypeInfo.CreateObjectTrlDelegate"/> which returns new JarObjectTrl object.
        /// </summary>
        public static void Init()
        {
            // The JAROBJECT key is the same path segment the schema constructor puts into the
            // location, and the list factory passes its schema on so the list is scoped to it.
            DB2ObjectTypeInfo.Register(
                    "JAROBJECT",
                    "Jar Object",
                    "Jar Objects",
                    (conn, schema) => new JarObjectListTrl(conn, schema),
                    (trl, conn) => new JarObjectTrl(trl, conn));
        }


        /// <summary>
        /// Generate a DB2 query.
        /// It uses system table SYSJAROBJECTS and qualifies the database objects based on filterstring.
        /// </summary>
        /// <returns></returns>
        protected internal override Sql GenerateSql()
        {
            var sql = new Sql(
                typeof(JarObjectListTrl),
                "JarObjectsList",
                "List of Jar files");
            // The LUW query reads only SYSJAROBJECTS, with JAR_ID, JARSCHEMA and DEFINER at
            // positions 0, 1 and 2; WHERE 1=1 lets the schema clause and any filter text both
            // begin with AND.
            sql.Add(
                @"SELECT 
        {{Count(Start)}}
        S.JAR_ID, S.JARSCHEMA, S.DEFINER, S.ALTEREDTS, S.CREATEDTS, S.DEFINERTYPE
        {{Count(End)}}
        FROM SYSIBM.SYSJAROBJECTS S     
         WHERE 1=1 {{Schema(Start)}} AND S.JARSCHEMA = ? {{Schema(End)}}
        {{Filter}}  
        FOR FETCH ONLY WITH UR"
                , "DB2", "8.1");

            // The z/OS query left-joins SYSJARCONTENTS, so a jar holding several classes comes
            // back as several rows, and the owner column is aliased as DEFINER to match the LUW
            // column name.
            sql.Add(
                @"SELECT 
        {{Count(Start)}}
        S.JAR_ID, S.JARSCHEMA, S.JAR_DATA, S.ALTEREDTS, S.CREATEDTS,
        C.CLASS, C.CLASS_SOURCE, S.OWNER AS ""DEFINER""
        {{Count(End)}}
        FROM SYSIBM.SYSJAROBJECTS S LEFT JOIN SYSIBM.SYSJARCONTENTS C ON 
          S.JARSCHEMA = C.JARSCHEMA AND S.JAR_ID = C.JAR_ID
          WHERE  1=1 {{Schema(Start)}} AND S.JARSCHEMA = ? {{Schema(End)}}
        {{Filter}}
          FOR FETCH ONLY WITH UR", "DB2ZOS", "9.1");
            return sql;
        }


        protected override string FilterString
        {
            // AND fits the WHERE 1=1 in both queries, so filter conditions are added as extra
            // terms after it.
            get { return "AND"; }
        }

        public override string ParentDescription
        {
            get
            {
                // On LUW, jars are grouped under the additional-objects caption; any other
                // connection type keeps the caption from the base class.
                if (Connection.Type == "DB2")
                {
                    return GlobalString.AdditionalObjects;
                }
                return base.ParentDescription;
            }
        }

        /// <summary>
        /// Add new column in Explorer .
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // The second argument of each column matches its index in the query for that
                // platform. On LUW, DEFINER is the third selected column, index 2. On z/OS,
                // JAR_DATA, the timestamps and the class columns come first, so DEFINER moves to
                // index 7.
                var columns = new List<TrlExtraColumn>();
                if (Connection.IsLuw())
                {
                    columns.Add(new SimpleExtraColumn(Global.GetString("JARSCHEMA"), "1", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("DEFINER"), "2", false));
                }
                if (Connection.IsZos())
                {
                    columns.Add(new SimpleExtraColumn(Global.GetString("JARSCHEMA"), "1", false));
                    columns.Add(new SimpleExtraColumn(Global.GetString("DEFINER"), "7", false));
                }
                return columns;
            }
        }
    }
}
