// The hub client's own code, missing from the sources; written from its callers.
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>
    /// The hub's folders (plain and secured), as the FOLDER nodes the folder lists make: the list's location as the
    /// schema, the folder id as the object, then the parent folder, the name and, for a secured folder, its visibility
    /// and whether everyone may manage it.
    /// </summary>
    public class CloudFolderListTrl : SqlTrl
    {
        private static readonly Sql sql = new Sql(typeof(CloudFolderListTrl), "FolderList", "Hub folders",
            @"SELECT f.folder_id, f.folder_name, IFNULL(p.folder_name, ''), f.is_secured, f.visibility, f.public_can_manage
FROM hub_information_schema.ui_get_all_folders f LEFT JOIN hub_information_schema.ui_get_all_folders p ON p.folder_id = f.folder_parent
ORDER BY f.folder_name", "MySQL", "5.0.0");

        public CloudFolderListTrl(string location, IConnection conn) : base(location, conn) { Sql = sql; }

        public override string Name { get { return Global.GetString("Folders"); } }

        protected override ITrl CreateTrl(FastRow row)
        {
            var parser = new TrlParser(this);
            parser.Type = "FOLDER";
            parser.Schema = TrlParser.Encode(Parser.Trl);
            parser.DatabaseObject = row[0].ToString();
            parser.Extra = System.Convert.ToBoolean(row[3])
                ? new[] { row[2].ToString(), row[1].ToString(), row[4] == null ? string.Empty : row[4].ToString(), System.Convert.ToBoolean(row[5] ?? false).ToString() }
                : new[] { row[2].ToString(), row[1].ToString() };
            return Connection.Scheme.ImplementTrl(parser.Trl, Connection);
        }
    }
}
