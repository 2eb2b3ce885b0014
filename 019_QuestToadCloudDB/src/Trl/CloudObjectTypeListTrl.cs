/*
 * Produces the fixed child nodes under the cloud object-type node by reusing this location with
 * only its Type changed. An OBJECTFOLDER folder list is always added. A USERANDGROUPLIST node is
 * added only when IsTeamServer25 returns true for the connection.
 */
using System.Data;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Util;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using FastData = Quest.FastData;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudObjectTypeListTrl : CloudTypeListTrl
   {
      public CloudObjectTypeListTrl(string trl, IConnection conn) : base (trl, conn)
      {
      }

      public override TrlCollection GetTrls()
      {
         var collection = new TrlCollection();
         var parser = new Toad.Trl.TrlParser(this);
         
         parser.Type = "OBJECTFOLDER";
         collection.Add(new CloudObjectFolderListTrl(parser.ToString(), Connection));

         if (CloudDBConnection.IsTeamServer25(Connection, true)) {
            // The parser is reused, but the first child already received its own string, so
            // changing Type here leaves that child unchanged.
            parser.Type = "USERANDGROUPLIST";
            collection.Add(new CloudUserAndGroupListTrl(parser.ToString(), Connection));
         }
         
         return collection;
      }

      public override string Name => Global.GetString("Object Type");

   }
}
