/*
 * Lists the objects of eleven fixed types owned by the schema in the location, optionally filtered
 * by a LIKE pattern on the name, and wraps the rows in a DBObjectLiveCache.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class AllObjectsListTrl : SqlTrl
    {
        private static Sql AllObjectsList = new Sql(typeof(AllObjectsListTrl), "AllObjectsList", "Get all objects list");
        /// <summary>
        /// :f2 appears twice, once as the LIKE pattern and once in the empty test. With a null or
        /// empty pattern, LENGTH gives NULL, NVL turns it into 0, and every name passes.
        /// </summary>
        private static string GetAllObjectsList =
@"SELECT DISTINCT OWNER ""Owner"", OBJECT_NAME ""Object"", OBJECT_TYPE ""ObjectType"" 
 FROM {0}
 WHERE OWNER = :f1
 AND OBJECT_TYPE IN ('VIEW', 'SYNONYM', 'MATERIALIZED VIEW', 'SNAPSHOT', 'SEQUENCE', 'TABLE', 'FUNCTION', 'JAVA CLASS', 'PACKAGE', 'PROCEDURE', 'TYPE')
 AND (OBJECT_NAME LIKE :f2 OR NVL(LENGTH(:f2), 0) < 1)";

        public AllObjectsListTrl(string uri, IConnection conn, string expression ) : base(uri, conn)
        {
            Sql = AllObjectsList;
            TrlParser p = new TrlParser(uri);
            // There is one value for each distinct bind name, so :f1 gets the schema and :f2 gets
            // the pattern.
            Parameters = new Object[] { p.Schema, expression };
        }

        public static void Init()
        {
            AllObjectsList.Add(
                string.Format(GetAllObjectsList, @"SYS.DBA_OBJECTS"),
                "Oracle", "8.1", "DBA"
            );
            AllObjectsList.Add(
                string.Format(GetAllObjectsList, @"SYS.ALL_OBJECTS"),
                "Oracle", "8.1", "NONDBA"
            );
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
