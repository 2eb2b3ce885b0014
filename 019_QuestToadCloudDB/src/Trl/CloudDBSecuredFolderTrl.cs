/*
 * Reads a secured folder's sharing list and supplies the secured folder node itself. The group trl
 * and the user trl each run one parameterized query by folder id. Each fills a FastTable whose
 * columns follow the SELECT order, and converts the rows into VisibilityObject lists. CreateTrl
 * derives either child trl from a secured folder trl on a CloudDB connection by appending a fixed
 * suffix to its location. InvalidateAndRefetch drops the cached data and reads it again.
 * CloudDBSecuredFolderTrl adds visibility and manage flags from Parser.Extra, rights checks
 * delegated to PublishingHelper, and composite icons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.CloudDB.Publishing;
using Quest.Toad.Publishing;
using Quest.Toad.SupportBundle;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
  public class CloudDBSecuredFolderSharedGroupTrl : BaseSqlTrl
  {
    static Sql visibleGroupsSql = new Sql(typeof(CloudDBSecuredFolderSharedGroupTrl),
                                  "VisibleGroups",
                                  "Visible Groups of the folder",
                                  @"SELECT g.groupname,
                 g.fullname,
                 g.email,
                 g.win_domain,
                 f.shared_with,
                 f.can_manage,
                 f.can_publish
          FROM hub_information_schema.ui_get_folder_groups f
               INNER JOIN hub_information_schema.hub_get_groups g
                  ON g.groupname = f.shared_with
          WHERE f.folder_id = ?
          ORDER BY g.groupname",
                                  "MySQL",
                                  "5.0.0");

    public CloudDBSecuredFolderSharedGroupTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      Sql = visibleGroupsSql;
    }

    /// <summary>
    /// DatabaseObject must hold a numeric id here; the "null" marker makes Int32.Parse throw.
    /// </summary>
    public override object Data
    {
      get
      {
        return GetData(Int32.Parse(Parser.DatabaseObject), Connection);
      }
    }

    static object GetData(int? folderId, IConnection conn)
    {
      FastTable tbl = new FastTable();
      tbl.Columns.Add("groupname");
      tbl.Columns.Add("fullname");
      tbl.Columns.Add("email");
      tbl.Columns.Add("win_domain");
      tbl.Columns.Add("shared_with");
      tbl.Columns.Add("can_manage");
      tbl.Columns.Add("can_publish");

      // Any query or read failure empties the table and logs the message. Callers then see no
      // groups instead of an exception.
      try
      {
        using (IDataReader reader = ((Connection)conn).Query(ConnectionType.Default, visibleGroupsSql, new object[] { folderId }))
        {
          while (reader.Read())
          {
            // Only fullname, email and win_domain are mapped from NULL to an empty string; the
            // other columns are read as strings directly.
            tbl.AddRowAccepted(new object[] { reader.GetString(0), reader.IsDBNull(1) ? String.Empty : reader.GetString(1), reader.IsDBNull(2) ? String.Empty : reader.GetString(2), reader.IsDBNull(3) ? String.Empty : reader.GetString(3), reader.GetString(4), reader.GetString(5), reader.GetString(6) });
          }
        }
      }
      catch (Exception e)
      {
        tbl.Clear();
        DebugLogging.Debug("CloudDBSecuredFolderSharedGroupTrl", e.Message);
      }
      return tbl;
    }

    public List<VisibilityObject> GetSharedWithGroups()
    {
      int folderId = Int32.Parse(Parser.DatabaseObject);
      return GetSharedWithGroups(folderId, Connection);
    }
    /// <summary>
    /// A permission flag is true only when its text is exactly "1". A non-empty win_domain marks an
    /// Active Directory group; any other group is labelled an Intelligence Central group.
    /// </summary>
    public static List<VisibilityObject> GetSharedWithGroups(int? folderId, IConnection conn)
    {
      List<VisibilityObject> list = new List<VisibilityObject>();
      foreach (FastRow groupInfo in (FastTable)GetData(folderId, conn))
      {
        list.Add(new VisibilityObject(groupInfo["groupname"].ToString(), groupInfo["fullname"].ToString(),
          (groupInfo["email"] != null) ? groupInfo["email"].ToString() : String.Empty, groupInfo["can_manage"].ToString().Equals("1"),
          (groupInfo["win_domain"] != null && !String.IsNullOrEmpty(groupInfo["win_domain"].ToString())) ? "Active Directory Group" : "Intelligence Central Group",
          groupInfo["can_publish"].ToString().Equals("1")));
      }

      return list;
    }

    /// <summary>
    /// Returns null unless the node is a secured folder on a CloudDB connection. The child location
    /// is the folder location plus "/GROUPSHAREDWITH", and the folder id string is passed as its
    /// parameter.
    /// </summary>
    public static CloudDBSecuredFolderSharedGroupTrl CreateTrl(ITrl folderTrl)
    {
      if (!(folderTrl.Connection is CloudDBConnection) || !(folderTrl is CloudDBSecuredFolderTrl))
      {
        return null;
      }
      CloudDBSecuredFolderSharedGroupTrl trl = new CloudDBSecuredFolderSharedGroupTrl(folderTrl.Location + "/GROUPSHAREDWITH", folderTrl.Connection);
      trl.Parameters = new object[] { folderTrl.Parser.DatabaseObject };
      return trl;
    }

    /// <summary>
    /// Returns false when no trl can be built. Otherwise Data runs GetData, which always returns a
    /// table, so the result is true unless parsing the folder id throws.
    /// </summary>
    public static bool InvalidateAndRefetch(ITrl folderTrl)
    {
      CloudDBSecuredFolderSharedGroupTrl trl = CreateTrl(folderTrl);
      if (null == trl)
        return false;

      trl.InvalidateCache();
      trl.ConnectionType = ConnectionType.Default;
      return null != trl.Data;
    }
  }

  public class CloudDBSecuredFolderSharedUserTrl : BaseSqlTrl
  {
    static Sql visibleUsersSql = new Sql(typeof(CloudDBSecuredFolderSharedUserTrl),
                                  "VisibleUsers",
                                  "Visible Users of the folder",
                                  @"SELECT u.username,
               u.fullname,
               u.email,
               f.shared_with,
               f.can_manage,
               f.can_publish
        FROM hub_information_schema.ui_get_folder_shares f
             INNER JOIN hub_information_schema.hub_get_all_users u
                ON u.username = f.shared_with
        WHERE f.folder_id = ?
        ORDER BY u.username",
                                  "MySQL",
                                  "5.0.0");

    public CloudDBSecuredFolderSharedUserTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      Sql = visibleUsersSql;
    }

    public override object Data
    {
      get
      {
        return GetData(Int32.Parse(Parser.DatabaseObject), Connection);
      }
    }

    /// <summary>
    /// Same flow as the group query, but users have no win_domain column, so there are six columns
    /// and only fullname and email are mapped from NULL to empty.
    /// </summary>
    static object GetData(int? folderId, IConnection conn)
    {
      FastTable tbl = new FastTable();
      tbl.Columns.Add("username");
      tbl.Columns.Add("fullname");
      tbl.Columns.Add("email");
      tbl.Columns.Add("shared_with");
      tbl.Columns.Add("can_manage");
      tbl.Columns.Add("can_publish");

      try
      {
        using (IDataReader reader = ((Connection)conn).Query(ConnectionType.Default, visibleUsersSql, new object[] { folderId }))
        {
          while (reader.Read())
          {
            tbl.AddRowAccepted(new object[] { reader.GetString(0), reader.IsDBNull(1) ? String.Empty : reader.GetString(1), reader.IsDBNull(2) ? String.Empty : reader.GetString(2), reader.GetString(3), reader.GetString(4), reader.GetString(5) });
          }
        }
      }
      catch (Exception e)
      {
        tbl.Clear();
        DebugLogging.Debug("CloudDBSecuredFolderSharedUserTrl", e.Message);
      }
      return tbl;
    }
    
    public List<VisibilityObject> GetSharedWithUsers()
    {
      int folderId = Int32.Parse(Parser.DatabaseObject);
      return GetSharedWithUsers(folderId, Connection);
    }
    /// <summary>
    /// Users get a null type label where groups get one; the manage and publish flags again require
    /// the text "1".
    /// </summary>
    public static List<VisibilityObject> GetSharedWithUsers(int? folderId, IConnection conn)
    {
      List<VisibilityObject> list = new List<VisibilityObject>();
      foreach (FastRow userInfo in (FastTable)GetData(folderId, conn))
      {
        list.Add(new VisibilityObject(userInfo["username"].ToString(), userInfo["fullname"].ToString(),
          (userInfo["email"] != null) ? userInfo["email"].ToString() : String.Empty, userInfo["can_manage"].ToString().Equals("1"), null, userInfo["can_publish"].ToString().Equals("1")));
      }

      return list;
    }

    /// <summary>
    /// Same guards as the group version, with "/USERSHAREDWITH" as the location suffix.
    /// </summary>
    public static CloudDBSecuredFolderSharedUserTrl CreateTrl(ITrl folderTrl)
    {
      if (!(folderTrl.Connection is CloudDBConnection) || !(folderTrl is CloudDBSecuredFolderTrl))
      {
        return null;
      }
      CloudDBSecuredFolderSharedUserTrl trl = new CloudDBSecuredFolderSharedUserTrl(folderTrl.Location + "/USERSHAREDWITH", folderTrl.Connection);
      trl.Parameters = new object[] { folderTrl.Parser.DatabaseObject };
      return trl;
    }

    /// <summary>
    /// Mirrors the group refetch: false only when CreateTrl returns null.
    /// </summary>
    public static bool InvalidateAndRefetch(ITrl folderTrl)
    {
      CloudDBSecuredFolderSharedUserTrl trl = CreateTrl(folderTrl);
      if (null == trl)
        return false;

      trl.InvalidateCache();
      trl.ConnectionType = ConnectionType.Default;
      return null != trl.Data;
    }
  }

  public class CloudDBSecuredFolderTrl : CloudDBFolderTrl
  {
    public CloudDBSecuredFolderTrl(string trl, IConnection conn)
      : base(trl, conn) { }
    /// <summary>
    /// Parser.Extra[2] holds the visibility text and Extra[3] the public manage flag, after the
    /// path and name used by the base class.
    /// </summary>
    public string Visibility
    {
      get
      {
        return Parser.Extra[2];
      }
    }
    /// <summary>
    /// bool.TryParse accepts "true" or "True" in any case; any other value, including an empty one,
    /// leaves false.
    /// </summary>
    public bool PublicCanManage
    {
      get
      {
        bool result = false;
        bool.TryParse(Parser.Extra[3], out result);
        return result;
      }
    }

    public bool HasManagerRight()
    {
      return PublishingHelper.IsSecuredFolderManager(this);
    }
    public bool HasPublisherRight()
    {
      return PublishingHelper.IsSecuredFolderPublisher(this);
    }
    /// <summary>
    /// Overlays index 422 on the plain folder icon through CompositeImageManager. Unlike the base
    /// class, it ignores the project prefix.
    /// </summary>
    public override int ImageIndex
    {
      get
      {
        return CompositeImageManager.CompositeImageIndex(new int[] { 422, 163 });
      }
    }

    public override int SelectedImageIndex
    {
      get
      {
        return ImageIndex;
      }
    }
    public override int StateImageIndex
    {
      get
      {
        return -1;
      }
    }

    /// <summary>
    /// Collapsed icon uses the same overlay on the base class's collapsed plain-folder index.
    /// </summary>
    public override int CollapsedImageIndex
    {
      get
      {
        return CompositeImageManager.CompositeImageIndex(new int[] { 422, 162 });
      }
    }
  }
}
