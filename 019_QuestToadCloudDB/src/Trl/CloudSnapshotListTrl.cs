/*
 * Lists the snapshots of one cloud database by joining the hub snapshot and object views on
 * database name and snapshot name. The query keeps only SNAPSHOT objects and sorts them by name.
 * Each row becomes a CloudSnapshotTrl located at this location with DatabaseObject set to the
 * snapshot name, and the row's status is passed along. Visibility is offered as an optional extra
 * column, and schema availability is decided by CloudDatabaseTrl.IsKeyAvailable.
 */
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using FastData = Quest.FastData;

namespace Quest.Toad.CloudDB.Trl
{
	public class CloudSnapshotListTrl : SqlTrl, ITrlImages, ITrlExtraColumnsAvailable, ITrlTypeExtended, ITrlType, ITrlHasColumnList, ITrlHelpTopic
   {
      /// <summary>
      /// Column order matters: CreateTrl reads object_name at index 0 and status at index 2, while
      /// visibility at index 1 is named by the extra column.
      /// </summary>
      private static Sql sql = new Sql(typeof(CloudSnapshotListTrl), "SnapshotList", "Remote list of snapshots for a specific database", 
         @"SELECT
         hub_get_objects.object_name
        ,hub_get_objects.visibility
        ,hub_get_snapshots.status
        FROM
         hub_information_schema.hub_get_snapshots hub_get_snapshots
         INNER JOIN hub_information_schema.hub_get_objects hub_get_objects
           ON (hub_get_snapshots.database_name = hub_get_objects.database_name) AND
              (hub_get_snapshots.snapshot_name = hub_get_objects.object_name)
         WHERE hub_get_objects.database_name = ? && hub_get_objects.object_type = 'SNAPSHOT'
        ORDER BY
         hub_get_objects.object_name ASC", 
         "MySQL", "5.0.0");
      
      public CloudSnapshotListTrl(string trl, IConnection conn) : base(trl, conn)
      {
         Sql = sql;
         this.Parameters = new[] { Parser.Schema };
      }

      public CloudSnapshotListTrl(ITrlParser parser, IConnection conn) : base(parser, conn)
      {
         Sql = sql;
         this.Parameters = new[] { Parser.Schema };
      }

      protected override object EncapsulateData(object data)
      {
         return new DBObjectLiveCache(this, data);
      }

      public override string Name
      {
         get => Global.GetString("Snapshots");
      }

      protected override ITrl CreateTrl(FastData.FastRow row)
      {
         // Parsing Location and replacing only DatabaseObject keeps the rest of this list's
         // location in each child.
         TrlParser trlParser = new TrlParser(Location);
         trlParser.DatabaseObject = row[0].ToString();
         return new CloudSnapshotTrl(trlParser.ToString(), Connection, row[2].ToString());
      }

      internal static void Init() { }
      public int ImageIndex { get => 809; }
      public int SelectedImageIndex { get => ImageIndex; }
      public int StateImageIndex { get => -1; }
      public List<TrlExtraColumn> ExtraColumnsAvailable
      {
         get {
            // A new list is built on each read, so callers may change it freely.
            List<TrlExtraColumn> result = new List<TrlExtraColumn>();
            result.Add(new SimpleExtraColumn(Global.GetString("Visibility"), "visibility", true));
            return result;
         }
      }
      public bool AvailableInSchema(string schema) { return CloudDatabaseTrl.IsKeyAvailable(this, schema); }
      /// <summary>
      /// The list is scoped to one schema: it does not span all schemas or use column categories,
      /// but it does provide a column list.
      /// </summary>
      public bool SupportsAllSchemas { get => false; }
      public bool SupportsColumnCategories { get => false; }
      public bool InSchema { get => true; }
		public string ParentDescription {  get => null; } 
		public string SubFolder { get => null; }
      public bool HasColumnList { get => true; }
      
      string ITrlHelpTopic.HelpTopic { get => "1132"; }
      string ITrlHelpTopic.HelpFile { get => "Toad.chm"; }
   }
}
