// The hub client's own code, missing from the sources; written from its callers.
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>The columns of a cube (the columns of its hub table).</summary>
    public class SSASCubeColumnsTrl : BaseTrl
    {
        public SSASCubeColumnsTrl(string location, IConnection conn) : base(location, conn) { }

        public override TrlCollection GetTrls()
        {
            var result = new TrlCollection();
            using (IDataReader reader = Connection.Query("SELECT column_name, data_type, column_comment FROM information_schema.columns WHERE table_schema = ? AND table_name = ? ORDER BY ordinal_position", Parser.Schema, Parser.DatabaseObject))
                while (reader.Read())
                {
                    string name = reader.GetString(0);
                    result.Add(new SSASBaseColumnTrl(Location + "/" + TrlParser.Encode(name), Connection)
                    {
                        FullFieldname = reader.IsDBNull(2) || reader.GetString(2).Length == 0 ? name : reader.GetString(2),
                        FieldCaption = name,
                        Datatype = reader.GetString(1),
                    });
                }
            return result;
        }
    }
}
