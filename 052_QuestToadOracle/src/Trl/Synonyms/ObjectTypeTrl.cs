/*
 * Looks up the dictionary object type of the single object named by the location's schema and
 * object parts, using the DBA or the ALL objects view.
 */
using System;

using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Synonyms
{
    public sealed class ObjectTypeTrl : SqlTrl
    {
        private static Sql ObjectsList = new Sql(typeof(ObjectsListTrl), "ObjectTypeTrl", "Get object type of the specified object");
        private static string GetObjectsList =
@"SELECT OBJECT_TYPE ""ObjectType"" 
 FROM {0}
 WHERE  OWNER = :f1
 AND OBJECT_NAME = :f2";

        public ObjectTypeTrl(string uri, IConnection conn) : base(uri, conn)
        {
            Sql = ObjectsList;
            TrlParser p = new TrlParser(uri);
            // The schema binds to :f1 and the object name to :f2. Both are taken from the
            // location, so no other input is needed.
            Parameters = new Object[] { p.Schema, p.DatabaseObject };
        }

        public static void Init()
        {
            ObjectsList.Add(
                string.Format(GetObjectsList, "SYS.DBA_OBJECTS"),
                "Oracle", "8.1", "DBA"
            );
            ObjectsList.Add(
                string.Format(GetObjectsList, "SYS.ALL_OBJECTS"),
                "Oracle", "8.1", "NONDBA"
            );
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
    }
}
