/*
 * Builds the folder tree for cloud objects, grouped by object type. Before the base query runs,
 * PreExecuteCommand seeds the shared live cache with a fixed list of top-level object types.
 * GetFolderList gives every top type a "No folder assigned" placeholder folder. It also gives
 * every top type a copy of each folder path held in the cache, so each type shows the same
 * hierarchy. CreateTrl prefixes each created object's subfolder with the parent folder taken from
 * the row's third column.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.CloudDB.Trl
{
   public class CloudObjectFolderListTrl : CloudDefaultFolderListTrl
   {
      public CloudObjectFolderListTrl(string trl, IConnection conn) : base (trl, conn)
      {
         
      }
      public CloudObjectFolderListTrl(Toad.Trl.TrlParser trl, IConnection conn) : base(trl, conn)
      {
      }

      protected override ITrl CreateTrl(FastRow row)
      {
         var newTrl = base.CreateTrl(row) as ObjectTrl;
         // Rows that the base turns into null or into something other than an ObjectTrl produce no
         // child.
         if (null == newTrl)
         {
            return null;
         }

         // For example, parent "Sales" with subfolder "Q1" gives "Sales" + separator + "Q1", and
         // an empty subfolder becomes just "Sales".
         string parentFolder = (string)row[2];
         if (string.IsNullOrEmpty(newTrl.SubFolder))
         {
            newTrl.SubFolder = parentFolder;
         }
         else
         {
            newTrl.SubFolder = parentFolder + CloudDBScheme.FolderSeparator + newTrl.SubFolder;
         }

         return newTrl;
      }

      public override string Name => Global.GetString("Object Type");

      protected override void PreExecuteCommand(System.Data.IDbConnection connection)
      {
         var liveCache = (CloudListCache)GetLiveCache();

         // The list is filled only while the cache has none, so an existing list is kept, and the
         // base query runs afterwards in either case.
         if (null == liveCache.TopFolders)
         {
            liveCache.TopFolders = new List<string> {
               "DATASET",
               "TABLE",
               "SNAPSHOT", 
               "VIEW", 
               "SCRIPT", 
               "PIVOT", 
               "DIAGRAM", 
               "QUERYBUILDER", 
               "REPORT", 
               "COMPARE",
               "VISUALIZE",
               "TRANSFORM",
               "PROFILING",
               "IMPORT",
               "EXPORT",
               "SQL",
               "GENERICFILE",
               "PROJECTMANAGER",
               "URL",
               "DBCONNECTION",
               "DBOBJECT",
               "FTP",
               "NAMEDSQL",
               "DIMENSIONAL",
               "ETLRULE"}.ToArray();
         }

         base.PreExecuteCommand(connection);
      }

      public override List<TrlFolderInfo> GetFolderList(FilterInfo info)
      {
         var liveCache = (CloudListCache)GetLiveCache();

         var trlFolderInfoList = new List<TrlFolderInfo>(liveCache.GetFolderInfo(this));
         var folderInfoList = new List<TrlFolderInfo>();
         // Unless the cache has both top folders and folder info, an empty list is returned.
         if (null != liveCache.TopFolders && liveCache.HasFolderInfo)
         {
            // a top folder with no subfolder to display
            foreach (var folderString in liveCache.TopFolders) 
            {
               // The placeholder's location has type FOLDER, the encoded location of this list as
               // its schema, the literal text "null" as its object, and two empty extra slots.
               TrlParser parser = new TrlParser(this);
               parser.Type = "FOLDER";
               parser.Schema = TrlParser.Encode(Parser.Trl);
               parser.DatabaseObject = "null";
               parser.Extra = new string[2];
               parser.Extra[0] = string.Empty;
               parser.Extra[1] = string.Empty;
               folderInfoList.Add(new TrlFolderInfo(folderString + CloudDBScheme.FolderSeparator + "No folder assigned", new string[] { folderString, "No folder assigned"}, Connection.Scheme.ImplementTrl(parser.Trl, Connection)){AutoExpand = true});
            }
            // the same folders with subfolders to display
            foreach (var folderInfo in trlFolderInfoList)
            {
               foreach (var folderString in liveCache.TopFolders)
               {
                  // For example, type "TABLE" with cached path ["Sales","Q1"] gives parts
                  // ["TABLE","Sales","Q1"], joined by the separator, while the folder object is
                  // shared with the cached entry.
                  var parts = new string[folderInfo.PathParts.Length + 1];
                  parts[0] = folderString;
                  folderInfo.PathParts.CopyTo(parts, 1);
               
                  folderInfoList.Add(new TrlFolderInfo(string.Join(CloudDBScheme.FolderSeparator, parts), parts, folderInfo.FolderTrl){AutoExpand = true});
               }
            }
         }

         return folderInfoList;
      }

   }
}
