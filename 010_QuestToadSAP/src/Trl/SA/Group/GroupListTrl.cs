/*
 * Lists the groups of a database. The constructor binds Sql to CommonSql.ListGroups, which Init
 * fills with one query for both IQ from 12.7.0 and SQLAnywhere from 9.0.0. CreateTrl turns each
 * row into a GroupTrl using only the row's name. GroupData carries no values and is passed through
 * to the GroupTrl.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Prv;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.Group {

  public sealed class GroupData {
    public GroupData() {}
  }

  public sealed class GroupListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType, ISupportScheduleJob {

    private readonly string _database;

    public GroupListTrl(string database, IConnection conn)
        : base(TrlStrings.CreateNewStringTrl(typeof(GroupListTrl), database, null, null, null, conn), conn) {
      _database = database;
      Sql = CommonSql.ListGroups;
    }

    /// <summary>
    /// Creating a new instance of group trl from toad provider
    /// </summary>
    /// <param name="row">contains the current used row by the creator trl from toad</param>
    /// <returns>specific group trl</returns>
    protected override ITrl CreateTrl(FastRow row) {

      string     group_name = string.Empty;

      // Only the name in column 0 is used; the is_group column is ignored, and a null name leaves
      // an empty string.
      if (row[0] != null)
        group_name = row[0].ToString();        

      GroupData userData = new GroupData();
      
      return new GroupTrl(_database, group_name, userData, Connection);
    }

    // this init must be CALLED before any of the ToadSAPProvider method 
    public static void Init() {
      StringBuilder data = new StringBuilder();
      // The WHERE test on g.user_group drops names that have no SYSUSERLIST match, because their
      // NULL fails <> 'N'. The distinct keyword folds repeated names into one row.
      data.AppendLine(@"select distinct u.name , g.user_group as is_group 
                      from 
                      sysusers u left join SYSUSERLIST g
                      on u.name = g.name where g.user_group <> 'N'
                      order by u.name asc");

      // The same text is registered under both server kinds.
      CommonSql.ListGroups.Add(data.ToString(), "IQ", "12.7.0");
      CommonSql.ListGroups.Add(data.ToString(), "SQLAnywhere", "9.0.0");
    }

    public int ImageIndex
    {
      get { return (int)IconHelper.SybaseImage.GroupIndex; }
    }

    public int SelectedImageIndex
    {
      get { return (int)IconHelper.SybaseImage.GroupIndex; }
    }

    public int StateImageIndex
    {
      get { return -1; }
    }

    public override String Description
    {
      get { return Global.GetString("List of Groups"); }
    }

    public override String Name
    {
      get { return Global.GetString("Groups"); }
    }

    public bool InSchema
    {
      get { return true; }
    }

    public string ParentDescription { get { return null; } }
    public string SubFolder { get { return null; } }

    protected override object EncapsulateData(object data) {
      // Wraps loaded list data in a DBObjectLiveCache bound to this list.
      return new DBObjectLiveCache(this, data);
    }

    public bool IsSupportScheduleJob() { return true; }
  }
}
