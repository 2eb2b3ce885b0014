// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The top nodes of a hub connection: one per kind of hub object.</summary>
    public class CloudTypeListTrl : BaseTrl
    {
        public CloudTypeListTrl(string location, IConnection conn) : base(location, conn) { }

        public override string Name { get { return Connection == null ? "Hub" : Connection.Name; } }

        /// <summary>The hub's databases (and the objects published in them).</summary>
        public override TrlCollection GetTrls()
        {
            var result = new TrlCollection();
            var parser = new TrlParser(Location);
            parser.Type = "DATABASE";
            result.Add(new CloudDatabaseListTrl(parser.Trl, Connection));
            parser.Type = "FOLDER";
            result.Add(new CloudFolderListTrl(parser.Trl, Connection));
            parser.Type = "NOTIFICATION";
            result.Add(new CloudNotificationListTrl(parser.Trl, Connection));
            return result;
        }
    }
}
