using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.JarObjects
{
    public class JarObjectDependencyTrl : DB2DependencyTrl
    {
        private static Sql sqlUsedByProcedure;
        private static Sql sqlUsesSchema;

        /// <summary>
        /// Query parameters: jar id and jar schema.
        /// </summary>
        private readonly object[] parameters;

        /// <summary>
        /// Constructor creates the trlParser.
        /// based on the trlObject, schema and databaseobject are extracted.
        /// </summary>
        /// <param name="trl">Object containing the location string.</param>
        /// <param name="conn">Object containing toad connection details.</param>
        /// <seealso cref="TrlParser"/>
        /// <seealso cref="IConnection"/>
        public JarObjectDependencyTrl(string trl, IConnection conn) : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            var parser = new TrlParser(trl);
            // The order must match the markers, which compare JAR_ID first and JARSCHEMA second.
            parameters = new object[] { parser.DatabaseObject, parser.Schema };
            Description = "JarObject " + parser.Schema + "." + parser.DatabaseObject;
        }

        /// <summary>
        /// Initialize static variables in the class. 
        /// Used for Uses and Used BY of <c>Jar Object</c> Objects.
        /// </summary>
        public static void Init()
        {
            // The LEFT JOIN behaves like an inner join, because the WHERE tests C.JAR_ID and
            // C.JARSCHEMA and so drops routines that have no matching jar content.
            sqlUsedByProcedure = new Sql(
                typeof(JarObjectDependencyTrl),
                "UsedByProcedure",
                "Used By Procedure",
                @"SELECT 
                R.ROUTINENAME as ""NAME"", R.ROUTINESCHEMA as ""OWNER"", R.SPECIFICNAME as ""SPECIFIC NAME"", 'Procedure' as ""TYPE""
                FROM SYSCAT.ROUTINES R LEFT JOIN SYSIBM.SYSJARCONTENTS C ON
                R.CLASS = C.CLASS AND R.JAR_ID = C.JAR_ID
                 WHERE   
                 R.LANGUAGE = 'JAVA' AND 
                 C.JAR_ID = ? AND
                 C.JARSCHEMA = ?             
                 FOR FETCH ONLY WITH UR",
                "DB2",
                "8.1"
                );
            // Returns at most one row: the jar's own schema, once, because of DISTINCT. The empty
            // OWNER still leads QueryDone to rename it to SCHEMA.
            sqlUsesSchema = new Sql(
                typeof(JarObjectDependencyTrl),
                "UsesSchema",
                "Uses Schema",
                @"SELECT DISTINCT(JARSCHEMA) as ""NAME"", '' as ""OWNER"", '' as ""SPECIFICNAME"", 'Schema' as ""OBJECT TYPE""
              FROM
              SYSIBM.SYSJARCONTENTS 
              WHERE
              JAR_ID = ? AND
              JARSCHEMA = ?
              FOR FETCH ONLY WITH UR",
                "DB2",
                "8.1"
                );

            // zos
            sqlUsedByProcedure.Add(@"SELECT 
                R.NAME as ""NAME"", R.SCHEMA as ""OWNER"", R.SPECIFICNAME as ""SPECIFIC NAME"", 'Procedure' as ""TYPE"" 
                FROM SYSIBM.SYSROUTINES R LEFT JOIN SYSIBM.SYSJARCONTENTS C ON
                -- R.CLASS = C.CLASS AND 
                R.JAR_ID = C.JAR_ID
                 WHERE 
                 R.LANGUAGE = 'JAVA' AND 
                 C.JAR_ID = ? AND
                 C.JARSCHEMA = ?
                 FOR FETCH ONLY WITH UR",
                "DB2ZOS",
                "9.1"
                );
            sqlUsesSchema.Add(@"
          SELECT DISTINCT(JARSCHEMA) as ""NAME"", '' as ""OWNER"", '' as ""SPECIFICNAME"", 'Schema' as ""OBJECT TYPE""
              FROM
              SYSIBM.SYSJARCONTENTS 
              WHERE
              JAR_ID = ? AND
              JARSCHEMA = ?
              FOR FETCH ONLY WITH UR",
                "DB2ZOS",
                "9.1"
                );
        }


        /// <summary>
        /// Generates Used By Dependency collection containing list of Used by dependencies for the JarObject.
        /// </summary>
        protected override TrlCollection GenerateDependUsedBy()
        {
            var result = new TrlCollection();
            // There is no connection type check here, so the Sql object chooses the query text for
            // DB2 or DB2ZOS.
            result.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USEDBY/SQL1",
                Connection,
                sqlUsedByProcedure,
                parameters,
                QueryDone
                ));
            return result;
        }
        /// <summary>
        /// Generates Uses dependency collection containing list of uses dependencies for the JarObject.
        /// </summary>
        protected override TrlCollection GenerateDependUses()
        {
            var result = new TrlCollection();
            result.AddRange(TrlUtil.CreateDependencyCollection(
                Location + "/USES/SQL1",
                Connection,
                sqlUsesSchema,
                parameters,
                QueryDone
                ));
            return result;
        }
        /// <summary>
        /// Child trl's that needs special query cannot set captions/ names withing its own class, instead these class assigns value of QueryDone propery to the delegate QueryDone, which is invoked Query_Done event on the querytable
        /// QueryDone function sets captions of the columns based on column names in query.
        /// </summary>
        /// <param name="sender">Invokes this event when query completes execution.</param>
        public void QueryDone(object sender, System.EventArgs e)
        {
            var datatable = TrlUtil.GetDataTable(sender);
            if (datatable == null) return;

            // Both queries return OWNER, which is renamed to SCHEMA. The JARSCHEMA branch covers a
            // result that has no OWNER column.
            if (datatable.Columns.Contains("OWNER"))
            {
                TrlUtil.SetColumnName(datatable, "OWNER", "SCHEMA", DB2Captions.Owner);
            }
            else
            {
                TrlUtil.SetColumnCaption(datatable, "JARSCHEMA", DB2Captions.Schema);
            }
            TrlUtil.SetColumnCaption(datatable, "NAME", DB2Captions.Name);
            // The procedure query names its type column TYPE. It is renamed before translation,
            // which looks the types up under "OBJECT TYPE".
            TrlUtil.SetColumnName(datatable, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            TranslateDB2ObjectTypeName(datatable, "OBJECT TYPE");

        }


        #region individual

        #region ITrlImages Members

        /// <summary>
        /// Trl object's image index.
        /// </summary>
        public int ImageIndex
        {
            get { return 89; }
        }
        /// <summary>
        /// Image index when Trl object is selected in the treeview.
        /// </summary>
        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }
        /// <summary>
        /// Image index when Trl object's state is Image.
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        #endregion

        #endregion

    }
}
