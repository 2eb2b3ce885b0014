/*
 * Reports what a DB2 row permission depends on by running catalog queries keyed on the
 * permission's schema and name, then shaping the result tables for display. Init builds the shared
 * static queries. The constructor turns the node path into the schema/name pair that fills the two
 * placeholders in every query. GenerateDependUses picks the LUW or z/OS query pair by connection
 * type and passes each one to TrlUtil with QueryDone as the callback. The used-by side is always
 * empty.
 */
using System;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.DB2.ToadUtilities;
using Quest.Toad.DB2.DB;
using System.Collections.Generic;

namespace Quest.Toad.DB2.Trl.RowPermission
{
    internal sealed class RowPermissionDependencyTrl : DB2DependencyTrl, ITrlImages
    {
        /// <summary>
        /// Schema, then object name, in the same order as the two ? placeholders in all four
        /// queries, for example CONTROLSCHEMA = ? AND CONTROLNAME = ?.
        /// </summary>
        private readonly object[] parameters;
        private static Sql sqlUsesRowPermissionDep;
        private static Sql sqlUsesRowPermissionDepZos;
        private static Sql sqlUsesVariable;
        private static Sql sqlUsesFunction;

        #region ntrl init
        public new static void Init()
        {
            // The null checks leave an already built query in place when Init is called again.
            if(sqlUsesRowPermissionDep == null)
                sqlUsesRowPermissionDep = new Sql(typeof(RowPermissionDependencyTrl), "RowPermissionDepUses", "RowPermissionDep Uses", @"SELECT T.TYPE AS ""OBJECT TYPE"", SYSIBM.RTRIM(C.CONTROLSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(C.CONTROLNAME) AS BNAME, 'T' AS BTYPE, SYSIBM.RTRIM(C.TABSCHEMA) AS SCHEMA, SYSIBM.RTRIM(C.TABNAME) AS NAME, SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME FROM SYSCAT.CONTROLS C INNER JOIN SYSCAT.TABLES T ON T.TABSCHEMA = C.TABSCHEMA AND T.TABNAME = C.TABNAME  WHERE CONTROLTYPE LIKE 'R' AND CONTROLSCHEMA = ? AND CONTROLNAME = ? FOR READ ONLY WITH UR", "DB2", "10.0");
            // The z/OS variant reads SYSIBM.SYSCONTROLS. A table type of 'C' is passed through,
            // and every other type is reported as 'T'.
            if(sqlUsesRowPermissionDepZos == null)
                sqlUsesRowPermissionDepZos = new Sql(typeof(RowPermissionDependencyTrl), "RowPermissionDepUsesZos", "RowPermissionDep UsesZos", @"SELECT 
  case
    when t.TYPE = 'C' then 'C'
    else 'T'
  end as ""OBJECT TYPE"",
  c.CONTROL_TYPE, SYSIBM.RTRIM(c.SCHEMA) AS DSCHEMA, SYSIBM.RTRIM(c.NAME) AS DNAME,
  SYSIBM.RTRIM(c.TBSCHEMA) AS SCHEMA, SYSIBM.RTRIM(c.TBNAME) AS NAME,
  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
FROM SYSIBM.SYSCONTROLS c
inner join sysibm.systables t on t.creator = c.TBSCHEMA and t.name = c.tbname
WHERE  c.CONTROL_TYPE LIKE 'R' AND
c.SCHEMA = ? AND c.NAME = ? FOR READ ONLY WITH UR", "DB2ZOS", "10.0");

            // This query is registered for DB2ZOS 11.1 and has no null check, so every Init call
            // rebuilds it. It selects dependency rows with BTYPE 'H' and DTYPE 'X' for the
            // permission.
            sqlUsesVariable = new Sql(typeof(RowPermissionDependencyTrl), "UsesVariable", "Uses Variable", @"
SELECT 
  DEP.BSCHEMA SCHEMA, 
  DEP.BNAME NAME,
  'Variable' as ""OBJECT TYPE""
FROM SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'X'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
", "DB2ZOS", "11.1");
            // SYSCAT.CONTROLDEP rows with DTYPE 'y' are joined to SYSCAT.ROUTINES by specific
            // name, so both the routine name and its specific name are returned.
            if(sqlUsesFunction == null)
                sqlUsesFunction = new Sql(typeof(RowPermissionDependencyTrl), "UsesFunction", "Uses Function", @"
      SELECT     
      'Function' as ""OBJECT TYPE"",
      CD.BSCHEMA AS SCHEMA,
      CAST(R.ROUTINENAME as varchar(254)) as NAME,
      R.SPECIFICNAME AS ""SPECIFIC NAME""
      FROM SYSCAT.CONTROLDEP CD
      INNER JOIN SYSCAT.ROUTINES R ON  R.ROUTINESCHEMA = CD.BSCHEMA AND R.SPECIFICNAME = CD.BNAME
      WHERE 
        CD.DTYPE='y' AND
        CD.DSCHEMA= ? AND CD.DNAME= ? ;", "DB2", "10.0");
        }
        #endregion

        public RowPermissionDependencyTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            HelpFile = "Toad.chm";
            HelpTopic = "1003";
            // Example: a path with schema S and object P gives parameters {"S", "P"} and the
            // description "Row Permission S.P".
            TrlParser parser = new TrlParser(trl);
            parameters = new object[] { parser.Schema, parser.DatabaseObject };
            Description = "Row Permission " + parser.Schema + "." + parser.DatabaseObject;
        }

        protected override TrlCollection GenerateDependUsedBy()
        {
            TrlCollection collection = new TrlCollection();
            return collection;
        }

        protected override TrlCollection GenerateDependUses()
        {
            TrlCollection collection = new TrlCollection();

            // Any connection type other than "DB2" takes the z/OS query pair.
            if (Connection.Type == "DB2")
            {
                // The SQL1 and SQL2 suffixes give each query's result its own location under USES.
                // Both queries share the parameters array and the QueryDone callback.
                collection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesRowPermissionDep, parameters, QueryDone));
                collection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesFunction, parameters, QueryDone));
            }
            else
            {
                collection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesRowPermissionDepZos, parameters, QueryDone));
                collection.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesVariable, parameters, QueryDone));
            }

            return collection;
        }

        public void QueryDone(object sender, EventArgs e)
        {
            FastTable table = TrlUtil.GetDataTable(sender);
            if (null == table)
                return;

            TrlUtil.SetColumnCaption(table, "SCHEMA", DB2Captions.Schema);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            // OBJECT TYPE is relabelled here and then rewritten from catalog codes by
            // TranslateDB2ObjectTypeName.
            TrlUtil.SetColumnCaption(table, "OBJECT TYPE", DB2Captions.ObjectType);

            this.TranslateDB2ObjectTypeName(table, "OBJECT TYPE");

            table.AcceptChanges();
            table.AcceptChanges();
        }

        /// <summary>
        /// The selected image reuses 756, and -1 gives no state image index.
        /// </summary>
        public int ImageIndex => 756;

        public int SelectedImageIndex => ImageIndex;

        public int StateImageIndex => -1;
    }
}
