/*
 * Lists the mappable data objects of one cloud database, passing the parsed Schema as the query's
 * database name. The query's first column, the object name, is encoded and appended to Location.
 * That location creates a CloudObjectFieldListTrl, which has a DatabaseObject and so runs its
 * per-object field query. Query results are wrapped in a DBObjectLiveCache.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudObjectListTrl : SqlTrl, ITrlImages, ITrlHelpTopic
   {
      private static Sql sql = new Sql(typeof(CloudObjectListTrl), "RemoteObjectList", "Remote list of objects for a specific database", 
         @"select remote_data_object, remote_object_type FROM hub_information_schema.hub_get_data_objects where database_name = ?", 
         "MySQL", "5.0.0");
      
      public CloudObjectListTrl(string trl, IConnection conn) : base(trl, conn)
      {
         Sql = sql;
         this.Parameters = new[] {Parser.Schema};
      }

      public CloudObjectListTrl(ITrlParser parser, IConnection conn) : base(parser, conn)
      {
         Sql = sql;
         this.Parameters = new[] {Parser.Schema};
      }

      public override string Name
      {
         get => Global.GetString("Mappable Objects");
      }
      
      protected override object EncapsulateData(object data)
      {
         return new DBObjectLiveCache(this, data);
      }

      protected override ITrl CreateTrl(FastData.FastRow row)
      {
         // Encoding the object name keeps separator characters in it from splitting the child
         // location.
         return new CloudObjectFieldListTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
      }

      internal static void Init() { }
      public int ImageIndex { get => 658; }
      public int SelectedImageIndex { get => ImageIndex; }
      public int StateImageIndex { get => -1; }
      
      string ITrlHelpTopic.HelpTopic { get => "1129"; }
      string ITrlHelpTopic.HelpFile { get => "Toad.chm"; }
   }
}
