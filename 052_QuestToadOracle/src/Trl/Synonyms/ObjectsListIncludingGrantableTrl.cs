/*
 * Lists objects of one given type owned by the location's schema, together with objects of that
 * type on which the grantee holds privileges, optionally filtered by a LIKE pattern. Init
 * registers a DBA and a non-DBA text, and the rows are wrapped in a DBObjectLiveCache.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class ObjectsListIncludingGrantableTrl : SqlTrl
    {
        private static Sql ObjectsListWithGrantable = new Sql(typeof(ObjectsListIncludingGrantableTrl), "ObjectsListWithGrantable", "Get list of specified objects, including grantable");
        /// <summary>
        /// Both branches filter on the same type and pattern; UNION merges owned and granted
        /// objects without duplicates. An empty or null pattern matches every name through the
        /// NVL(LENGTH(..),0) &lt; 1 test.
        /// </summary>
        private static string GetObjectsList =
@"SELECT DISTINCT OBJ.OWNER ""Owner"", OBJ.OBJECT_NAME ""Object"", OBJ.OBJECT_TYPE ""ObjectType"" 
 FROM {0} OBJ
 WHERE  OBJ.OWNER = :f1
 AND OBJ.OBJECT_TYPE = :f2
 AND (OBJ.OBJECT_NAME LIKE :f3 OR NVL(LENGTH(:f4), 0) < 1)
 UNION
 SELECT DISTINCT OBJ.OWNER ""Owner"", OBJ.OBJECT_NAME ""Object"", OBJ.OBJECT_TYPE ""ObjectType"" 
 FROM {0} OBJ, {1} PRIV
 WHERE PRIV.GRANTEE = :f5
 AND OBJ.OWNER = PRIV.OWNER
 AND OBJ.OBJECT_NAME = PRIV.TABLE_NAME
 AND OBJ.OBJECT_TYPE = :f6
 AND (OBJ.OBJECT_NAME LIKE :f7 OR NVL(LENGTH(:f8), 0) < 1)";

        public ObjectsListIncludingGrantableTrl(string uri, IConnection conn, string object_type, string expression, string grantee) : base(uri, conn)
        {
            Sql = ObjectsListWithGrantable;
            TrlParser p = new TrlParser(uri);
            // The values go to :f1 to :f8 in order: schema, type, pattern, pattern, grantee, type,
            // pattern, pattern.
            Parameters = new Object[] { p.Schema, object_type, expression, expression, grantee, object_type, expression, expression };
        }

        public static void Init()
        {
            ObjectsListWithGrantable.Add(
                string.Format(GetObjectsList, "SYS.DBA_OBJECTS", "SYS.DBA_TAB_PRIVS"),
                "Oracle", "8.1", "DBA"
            );
            // The non-DBA variant reads privileges from USER_TAB_PRIVS, which is joined on its
            // OWNER column like the DBA view.
            ObjectsListWithGrantable.Add(
                string.Format(GetObjectsList, "SYS.ALL_OBJECTS", "SYS.USER_TAB_PRIVS"),
                "Oracle", "8.1", "NONDBA"
            );
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
