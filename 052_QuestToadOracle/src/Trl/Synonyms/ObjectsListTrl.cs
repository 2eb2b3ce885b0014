/*
 * Lists objects of one given type in the location's schema whose names match an optional LIKE
 * pattern, and wraps the rows in a DBObjectLiveCache.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class ObjectsListTrl : SqlTrl
    {
        private static Sql ObjectsList = new Sql(typeof(ObjectsListTrl), "ObjectsList", "Get list of specified objects");
        /// <summary>
        /// :f3 serves as both the pattern and the empty test; a null or empty value lists every
        /// object of the type.
        /// </summary>
        private static string GetObjectsList =
@"SELECT DISTINCT OWNER ""Owner"", OBJECT_NAME ""Object"", OBJECT_TYPE ""ObjectType"" 
 FROM {0}
 WHERE  OWNER = :f1
 AND OBJECT_TYPE = :f2
 AND (OBJECT_NAME LIKE :f3 OR NVL(LENGTH(:f3), 0) < 1)";

        public ObjectsListTrl(string uri, IConnection conn, string objectType, string expression) : base(uri, conn)
        {
            Sql = ObjectsList;
            TrlParser p = new TrlParser(uri);
            // There is one value per distinct bind name: schema for :f1, object type for :f2 and
            // pattern for :f3.
            Parameters = new Object[] { p.Schema, objectType, expression };
        }

        public static void Init()
        {
            ObjectsList.Add(
                string.Format(GetObjectsList, @"SYS.DBA_OBJECTS"),
                "Oracle", "8.1", "DBA"
            );
            ObjectsList.Add(
                string.Format(GetObjectsList, @"SYS.ALL_OBJECTS"),
                "Oracle", "8.1", "NONDBA"
            );
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
