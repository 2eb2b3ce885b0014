// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A hub database.</summary>
    public class CloudDatabaseTrl : ObjectTrl
    {
        public CloudDatabaseTrl(string location, IConnection conn) : base(location, conn) { }

        public override string Name { get { return string.IsNullOrEmpty(Parser.DatabaseObject) ? Parser.Schema : Parser.DatabaseObject; } }

        /// <summary>The objects published in the database (its hub objects), each with its information row.</summary>
        public override TrlCollection GetTrls()
        {
            var result = new TrlCollection();
            if (!string.IsNullOrEmpty(Parser.DatabaseObject))
            {
                result.Add(new CloudInformationTrl(Location + "/INFORMATION", Connection));
                return result;
            }
            using (IDataReader reader = Connection.Query("SELECT object_name, object_type FROM hub_information_schema.hub_objects WHERE database_name = ? AND object_type <> 'DATABASE' ORDER BY object_name", Parser.Schema))
                while (reader.Read())
                {
                    var parser = new TrlParser(Location);
                    parser.Type = reader.GetString(1);
                    parser.DatabaseObject = reader.GetString(0);
                    result.Add(Connection.Scheme.ImplementTrl(parser.Trl, Connection));
                }
            return result;
        }

        /// <summary>Whether the user may open the database's objects: no object-level key is asked for here.</summary>
        public static bool IsKeyAvailable(ITrl trl, string schema)
        {
            return true;
        }
    }

    /// <summary>
    /// A published data set, table or view of a hub database: dropped (its data and its hub registration) by the
    /// hub's drop call a folder's drop makes for each of its objects.
    /// </summary>
    public class CloudDatabaseObjectTrl : CloudDatabaseTrl, ITrlDrop
    {
        public CloudDatabaseObjectTrl(string location, IConnection conn) : base(location, conn) { }

        public string GetDropSql(object options)
        {
            return string.Format("CALL hub_information_schema.hub_drop_object({0}, {1}, {2})", Connection.Scheme.Quote(Connection, Parser.Schema, false),
                Connection.Scheme.Quote(Connection, Parser.DatabaseObject, false), Connection.Scheme.Quote(Connection, Parser.Type, false));
        }
    }
}
