// The hub client's own code, missing from the sources; written from its callers.
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.DatabaseProviders.OBIEE
{
    /// <summary>A saved query of an OBIEE hub data source: its text and its columns.</summary>
    public class AuxOBIEEQueryTrl : ObjectTrl
    {
        public AuxOBIEEQueryTrl(string location, IConnection conn) : base(location, conn) { }

        /// <summary>The query text the hub keeps for the object (hub_views).</summary>
        public string Source
        {
            get
            {
                object queryText = ((Connection)Connection).QueryScalar("SELECT query_text FROM hub_information_schema.hub_views WHERE database_name = ? AND view_name = ?", Parser.Schema, Parser.DatabaseObject);
                return queryText == null || queryText == System.DBNull.Value ? null : queryText.ToString();
            }
        }

        public TrlCollection GetColumnTrls()
        {
            var result = new TrlCollection();
            using (IDataReader reader = Connection.Query("SELECT column_name, data_type, is_nullable, column_comment FROM information_schema.columns WHERE table_schema = ? AND table_name = ? ORDER BY ordinal_position", Parser.Schema, Parser.DatabaseObject))
                while (reader.Read())
                    result.Add(new OBIEEQueryColumnTrl(Location + "/" + TrlParser.Encode(reader.GetString(0)), Connection)
                    {
                        FieldName = reader.GetString(0),
                        Datatype = reader.GetString(1),
                        AllowNulls = reader.GetString(2) == "YES",
                        Comment = reader.IsDBNull(3) ? null : reader.GetString(3),
                    });
            return result;
        }
    }
}
