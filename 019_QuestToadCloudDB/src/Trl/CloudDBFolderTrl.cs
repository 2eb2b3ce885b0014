/*
 * Turns a folder node into the drop script, the tree icons and the names for one folder in the hub
 * catalog. The folder id comes from Parser.DatabaseObject. GetAllFolderIds loads every folder's id
 * and parent pair, then walks the subtree under this folder through GetSubFolders. GetDropSql uses
 * that id list to emit snapshot drops, then per-object drop calls, then the folder drop itself.
 * CanDrop separately refuses when the folder still holds objects or sub-folders. Name, FolderPath
 * and DisplayName are read from Parser.Extra, where index 0 is the parent path and index 1 the
 * folder name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

namespace Quest.Toad.CloudDB.Trl
{
  public class CloudDBFolderTrl : BaseTrl, ITrlDrop, ITrlImagesExpandable, ITrlImages, ITrlObject
  {
    public static readonly string ProjectIdentifier = "Project___";

    public CloudDBFolderTrl(string trl, IConnection conn)
      : base(trl, conn) { }

    /// <summary>
    /// Depth-first walk that collects every descendant of folder_id, adding each child after its
    /// own descendants. Each match is removed from allFolders so a later recursive pass cannot
    /// collect it again. Example: with 2 under 1 and 3 under 2, a call for 1 adds 3, then 2.
    /// </summary>
    private void GetSubFolders(int folder_id, List<FolderInfo> allFolders, List<FolderInfo> result_set)
    {
      IterIsolate folderList = new IterIsolate(allFolders);
      foreach (FolderInfo folderInfo in folderList)
      {
        if (folder_id == folderInfo.FolderParent)
        {
          FolderInfo temp = folderInfo;
          allFolders.Remove(folderInfo);
          GetSubFolders(temp.FolderId, allFolders, result_set);
          result_set.Add(temp);
        }
      }
    }
    public class FolderInfo
    {
      public int FolderId { get; set; }
      public int FolderParent { get; set; }
      /// <summary>
      /// A NULL id or parent column leaves -1 here, so a row with a NULL parent only matches a walk
      /// started from -1.
      /// </summary>
      public FolderInfo()
      {
        FolderId = -1;
        FolderParent = -1;
      }
    }

    /// <summary>
    /// Returns this folder's id followed by all descendant ids, comma-separated, in GetSubFolders
    /// order. With the example above the result is "1,3,2". Parser.DatabaseObject must parse as an
    /// integer or Int32.Parse throws.
    /// </summary>
    public string GetAllFolderIds()
    {
      List<FolderInfo> folderInfos = new List<FolderInfo>();
      string sqlfolderInfo = "select folder_id, folder_parent from hub_information_schema.ui_get_all_folders";
      using (IDataReader reader = Connection.Query(ConnectionType.Default, sqlfolderInfo, (object[])null))
      {
        while (reader.Read())
        {
          FolderInfo folderInfo = new FolderInfo();
          if (!reader.IsDBNull(0))
          {
            folderInfo.FolderId = reader.GetInt32(0);
          }
          if (!reader.IsDBNull(1))
          {
            folderInfo.FolderParent = reader.GetInt32(1);
          }
          folderInfos.Add(folderInfo);
        }
      }

      List<FolderInfo> subFolders = new List<FolderInfo>();
      GetSubFolders(Int32.Parse(Parser.DatabaseObject), folderInfos, subFolders);

      StringBuilder folderIdsbuilder = new StringBuilder();
      folderIdsbuilder.Append(Parser.DatabaseObject);
      foreach (FolderInfo subFolder in subFolders)
      {
        folderIdsbuilder.Append("," + subFolder.FolderId.ToString());
      }

      return folderIdsbuilder.ToString();
    }

    /// <summary>
    /// Doubles backslashes and single quotes so the value can sit inside a quoted SQL literal; null
    /// passes through as null.
    /// </summary>
    private static string QuoteLiteral(string value)
    {
      return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "''");
    }

    /// <summary>
    /// Builds the script in dependency order. Snapshot schedule drops come first, then a
    /// hub_drop_object call for each object in the folder tree, and the folder drop comes last.
    /// </summary>
    public string GetDropSql(object options)
    {
      StringBuilder sb = new StringBuilder();

      string folderIds = GetAllFolderIds();
      //  Drop object snapshots
      string sqlForSnapshots = string.Format(@"select ds.create_ddl from hub_information_schema.hub_get_snapshot_schedule_drop_ddl ds
              join hub_information_schema.ui_get_folder_objects obj on obj.database_name = ds.database_name and obj.object_name = ds.snapshot_name
              where obj.folder_id in ( {0} )
              order by obj.folder_id, obj.database_name, obj.object_name, ds.sequence;", folderIds);
      using (IDataReader reader = Connection.Query(ConnectionType.Default, sqlForSnapshots, (object[])null))
      {
        while (reader.Read())
        {
          if (!reader.IsDBNull(0))
          {
            // Each DDL fragment is terminated here, because the rows carry no trailing semicolon
            // of their own.
            sb.AppendLine(reader.GetString(0) + ";");
          }
        }
      }

      // drop objects
      List<Object> canvasObjects = new List<Object>();
      string sqlForCanvasObjects = string.Format("select object_name, database_name from hub_information_schema.ui_get_folder_objects where folder_id in ({0})", folderIds);
      using (IDataReader reader = Connection.Query(ConnectionType.Default, sqlForCanvasObjects, (object[])null))
      {
        while (reader.Read())
        {
          String objectName = reader.GetString(0);
          String dbName = reader.GetString(1);
          canvasObjects.Add(new { object_name = objectName, database_name = dbName });
        }
      }

      foreach (dynamic containerObject in canvasObjects)
      {
        String objectName = containerObject.object_name;
        String databaseName = containerObject.database_name;

        // The name match ignores case but the database name must match exactly. One CALL is
        // emitted per matching type row, so an object with no hub entry adds nothing.
        string sqlForhubObjects = "SELECT object_type FROM hub_information_schema.hub_get_objects WHERE LOWER(object_name) = LOWER(?) and database_name = ?";
        using (IDataReader reader = Connection.Query(ConnectionType.Default, sqlForhubObjects, new object[] { objectName, databaseName }))
        {
          while (reader.Read())
          {
            string objectType = reader.GetString(0);
            sb.AppendFormat("CALL hub_information_schema.hub_drop_object('{0}', '{1}', '{2}');\r\n", QuoteLiteral(databaseName), QuoteLiteral(objectName), QuoteLiteral(objectType));
          }
        }
      }
      // Drop the folder at the end use the parser FolderId
      // When this statement is issued, the object dependency table would also be modified. It will be handled by Server
      sb.AppendFormat("CALL hub_information_schema.ui_folder_drop( {0} );", Int32.Parse(Parser.DatabaseObject));
      return sb.ToString();
    }

    /// <summary>
    /// The literal string "null" in DatabaseObject marks a node without a folder id. Only an empty
    /// folder can be dropped: one that holds no objects and no sub-folders.
    /// </summary>
    public bool CanDrop()
    {
      if (Parser.DatabaseObject == "null")
      {
        return false;
      }

      //return false if the folder contains some canvas objects

      string sql = "select 1 from hub_information_schema.ui_get_folder_objects  WHERE folder_id = ?";

      using (IDataReader reader = ((Connection)Connection).Query(ConnectionType.Default, sql, new object[] { Parser.DatabaseObject }))
      {
        if (reader.Read())
        {
          return false;
        }
      }

      //return false if the folder contains a sub folder

      string sql_sub_folders = "select 1 from hub_information_schema.ui_get_all_folders  WHERE folder_parent = ?";
      using (IDataReader reader = ((Connection)Connection).Query(ConnectionType.Default, sql_sub_folders, new object[] { Parser.DatabaseObject }))
      {
        if (reader.Read())
        {
          return false;
        }
      }

      return true;
    }

    public ITrl[] GetDropExtraTrls(object options)
    {
      return null;
    }

    #region ITrlImages Members

    public virtual int ImageIndex
    {
      get
      {
        // Project folders, whose names carry ProjectIdentifier, get a different icon pair from
        // plain folders.
        if (Name.StartsWith(ProjectIdentifier))
        {
          return 953;
        }
        else
        {
          return 163;
        }
      }
    }

    public virtual int SelectedImageIndex
    {
      get
      {
        return ImageIndex;
      }
    }
    #endregion

    #region ITrlImagesExpandable Members

    public virtual int StateImageIndex
    {
      get
      {
        return -1;
      }
    }

    public virtual int CollapsedImageIndex
    {
      get
      {
        if (Name.StartsWith(ProjectIdentifier))
        {
          return 952;
        }
        else
        {
          return 162;
        }
      }
    }
    #endregion

    /// <summary>
    /// The getter ignores base.Name and always reads Parser.Extra[1]; the setter only updates the
    /// base value.
    /// </summary>
    public override string Name
    {
      get
      {
        return Parser.Extra[1];
      }
      set
      {
        base.Name = value;
      }
    }

    /// <summary>
    /// Joins the parent path and the name with "/", e.g. "a" and "b" give "a/b"; a root folder with
    /// an empty parent path gives just "b".
    /// </summary>
    public string FolderPath
    {
      get
      {
        if (Parser.Extra[0].Length == 0)
        {
          return Parser.Extra[1];
        }
        else
        {
          return Parser.Extra[0] + "/" + Parser.Extra[1];
        }
      }
    }
    /// <summary>
    /// Returns null for the "null" marker. Any other text that fails to parse yields 0, because
    /// TryParse sets the out value to 0 on failure.
    /// </summary>
    public int? FolderId
    {
      get
      {
        if (Parser.DatabaseObject == "null")
          return null;

        int id = -1;
        Int32.TryParse(Parser.DatabaseObject, out id);
        return id;
      }
    }
    #region ITrlObject Members

    public bool SystemObject
    {
      get { return false; }
    }

    public string FilterName
    {
      get { return DisplayName; }
    }

    public string DisplayName
    {
      get { return StripProjectName(Name); }
    }

    /// <summary>
    /// Removes the prefix, e.g. "Project___Sales" becomes "Sales". The name must not be null, since
    /// StartsWith is called on it.
    /// </summary>
    public static string StripProjectName(string name)
    {
      if (name.StartsWith(ProjectIdentifier))
      {
        return name.Substring(ProjectIdentifier.Length, name.Length - ProjectIdentifier.Length);
      }
      else
      {
        return name;
      }
    }

    #endregion
  }
}
