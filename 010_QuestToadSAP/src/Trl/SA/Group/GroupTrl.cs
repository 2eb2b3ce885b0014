/*
 * Represents one group and supplies its tabs, a creation script and a drop statement. The group
 * name comes from the string trl built in the constructor and is read back through Name. GroupData
 * only carries the object passed in from the list.
 */
using Quest.Toad.Db;
using Quest.Toad.Prv;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Quest.Toad.SAP.Trl.SA.Group {
  public sealed class GroupTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop {
    public GroupTrl(string database, string userName, Object userData, IConnection conn)
        : base(TrlStrings.CreateNewStringTrl(typeof(GroupTrl), database, userName, null, userData, conn), conn) {
      // The cast throws if userData is not a GroupData; a null value stays null.
      GroupData = (GroupData)userData;
    }

    public GroupData GroupData { get; set; }

    /// <summary>
    /// Each read builds a new tab through UserInfoTab.
    /// </summary>
    public SybaseShowTrl TablePermissions { get { return (SybaseShowTrl)UserInfoTab.CreateTablePermissions(this, Connection); } }
    public SybaseShowTrl ViewPermissions { get { return (SybaseShowTrl)UserInfoTab.CreateViewPermissions(this, Connection); } }
    public SybaseShowTrl ProcedureAndFunctionPermissions { get { return (SybaseShowTrl)UserInfoTab.CreateProcedureAnfFunctionPermissions(this, Connection); } }
    public SybaseShowTrl DBSpacePermissions { get { return (SybaseShowTrl)UserInfoTab.CreateDbspacePermissions(this, Connection); } }

    // this init must be CALLED before any of the ToadSAPProvider method 
    public static void Init() { }

    public override TrlCollection GetTrls() {

      TrlCollection tabs = base.GetTrls();

      // Every tab is inserted at position 0. The final order is user info, DBSpace, procedure and
      // function, view, then table permissions, followed by permission info on SybaseProvider
      // only, and then the base tabs.
      if (Connection.Provider is SybaseProvider )
        tabs.Insert(0, PermissionInfoTab.CreateTrl(this, Connection));

      tabs.Insert(0, UserInfoTab.CreateTablePermissions(this, Connection));
      tabs.Insert(0, UserInfoTab.CreateViewPermissions(this, Connection));
      tabs.Insert(0, UserInfoTab.CreateProcedureAnfFunctionPermissions(this, Connection));
      tabs.Insert(0, UserInfoTab.CreateDbspacePermissions(this, Connection));
      tabs.Insert(0, UserInfoTab.CreateTrl(this, Connection));
      
      return tabs;

    }

    public override int ImageIndex { get { return (int)IconHelper.SybaseImage.GroupIndex; } }

    public override String Description
    {
      get { return Global.GetString("Group - ") + Parser.DatabaseObject; }
    }

    public override List<TrlExtraColumnValue> ExtraColumns
    {
      get { return new List<TrlExtraColumnValue>(); }
    }

    protected override string GetTrlSource()
    {
      StringBuilder source = new StringBuilder();
      // For a group named G1 the script is create user "G1", followed by grant group to "G1" on a
      // second line.
      source.AppendLine(string.Format(@"create user ""{0}""", Name));
      source.Append(string.Format(@"grant group to ""{0}""", Name));
      return source.ToString();
    }

    public override string ObjectListDescription { get { return Name; } }

    public string GetDropSql(object options) {
      AseSqlBuilder builder = new AseSqlBuilder(Connection) {Batch = false};

      // Only SybaseProvider goes through the builder's DropUser; other providers get plain drop
      // user text with the unquoted name.
      if (Connection.Provider is SybaseProvider)
        builder.DropUser(Name);
      else // For any other provider
        builder.Append(string.Format("drop user {0}\n", Name));

      return builder.ToString();
    }

    public ITrl[] GetDropExtraTrls(object options) {
      // Returns null, so no further objects are dropped together with a group.
      return null;
    }

    public bool IsSupportScheduleJob() { return true; }
  }
}
