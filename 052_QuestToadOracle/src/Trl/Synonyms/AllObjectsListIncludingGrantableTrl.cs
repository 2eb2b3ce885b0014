/*
 * Lists the schema's own objects of eleven fixed types plus objects of those types on which a
 * given grantee holds privileges, optionally narrowed by a name pattern. The constructor binds the
 * schema, pattern and grantee, Init registers the query text, and fetched rows are wrapped in a
 * DBObjectLiveCache.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class AllObjectsListIncludingGrantableTrl : SqlTrl
    {
        private static Sql AllObjectsListWithGrantable = new Sql(typeof(AllObjectsListIncludingGrantableTrl), "ObjectsListWithGrantable", "Get list of specified objects, including grantable");
        /// <summary>
        /// The first branch returns owned objects and the second returns granted ones; UNION
        /// removes rows found by both. A null or empty pattern makes NVL(LENGTH(..),0) &lt; 1 true,
        /// so every name matches, while a pattern such as 'EMP%' keeps EMP and EMPLOYEES.
        /// </summary>
        private static string GetAllObjectsList =
@"SELECT DISTINCT OBJ.OWNER ""Owner"", OBJ.OBJECT_NAME ""Object"", OBJ.OBJECT_TYPE ""ObjectType"" 
 FROM {0} OBJ
 WHERE  OBJ.OWNER = :f1
 AND OBJ.OBJECT_TYPE IN ('VIEW', 'SYNONYM', 'MATERIALIZED VIEW', 'SNAPSHOT', 'SEQUENCE', 'TABLE', 'FUNCTION', 'JAVA CLASS', 'PACKAGE', 'PROCEDURE', 'TYPE')
 AND (OBJ.OBJECT_NAME LIKE :f2 OR NVL(LENGTH(:f3), 0) < 1)
 UNION
 SELECT DISTINCT OBJ.OWNER ""Owner"", OBJ.OBJECT_NAME ""Object"", OBJ.OBJECT_TYPE ""ObjectType"" 
 FROM {0} OBJ, {1} PRIV
 WHERE PRIV.GRANTEE = :f4
 AND OBJ.OWNER = PRIV.{2}
 AND OBJ.OBJECT_NAME = PRIV.TABLE_NAME
 AND OBJ.OBJECT_TYPE IN ('VIEW', 'SYNONYM', 'MATERIALIZED VIEW', 'SNAPSHOT', 'SEQUENCE', 'TABLE', 'FUNCTION', 'JAVA CLASS', 'PACKAGE', 'PROCEDURE', 'TYPE')
 AND (OBJ.OBJECT_NAME LIKE :f5 OR NVL(LENGTH(:f6), 0) < 1)";

        public AllObjectsListIncludingGrantableTrl(string uri, IConnection conn, string expression, string grantee) : base(uri, conn)
        {
            Sql = AllObjectsListWithGrantable;
            TrlParser p = new TrlParser(uri);
            // Each placeholder has its own bind name, so the pattern is repeated for :f2, :f3, :f5
            // and :f6.
            Parameters = new Object[] { p.Schema, expression, expression, grantee, expression, expression };
        }

        public static void Init()
        {
            AllObjectsListWithGrantable.Add(
                string.Format(GetAllObjectsList, "SYS.DBA_OBJECTS", "SYS.DBA_TAB_PRIVS", "OWNER"),
                "Oracle", "8.1", "DBA"
            );
            // The ALL_TAB_PRIVS view names the owning schema TABLE_SCHEMA where DBA_TAB_PRIVS uses
            // OWNER, so that column goes in as the third format argument.
            AllObjectsListWithGrantable.Add(
                string.Format(GetAllObjectsList, "SYS.ALL_OBJECTS", "SYS.ALL_TAB_PRIVS", "TABLE_SCHEMA"),
                "Oracle", "8.1", "NONDBA"
            );
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
