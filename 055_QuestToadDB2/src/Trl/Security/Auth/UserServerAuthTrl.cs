/*
 * Lists the pass-through privileges a grantee holds on federated servers, read from the LUW
 * catalog only. Init stores the single query in a static Sql object that each constructor copies,
 * so Init must run first. Done runs ProcessDone on the loaded table before passing control to the
 * base class. Show places the result in a grid, either bound to this instance or as a copied
 * table. Each returned row means the privilege is held, so the privilege column is a constant.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using GlobalString = Quest.Toad.DB2.Common.GlobalString;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
  public sealed class UserServerAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
  {
    #region SQL

    #region fields

    /// <summary>
    /// Unquoted aliases fold to upper case in DB2, giving the NAME, GRANTOR, GRANTEE and PASSTHRU
    /// columns that the rest of this class looks up. The join keeps only grants whose server
    /// appears in SYSCAT.SERVERS.
    /// </summary>
    private const string StrServerAuth =
      @"SELECT Auth.ServerName as Name, Auth.Grantor, Auth.Grantee, 'Y' as PassThru
            FROM SYSCAT.PASSTHRUAUTH Auth, SYSCAT.SERVERS Servers
            WHERE (Auth.GranteeType, Auth.Grantee) = (?, ?) and
            Auth.ServerName = Servers.ServerName
            ORDER BY Auth.ServerName, Grantor
            FOR FETCH ONLY with UR";

    #endregion

    private static Sql _sqlServerAuth;

    public static void Init()
    {
      // Registered for "DB2" only, with no z/OS text for this query.
      _sqlServerAuth = new Sql(typeof (UserServerAuthTrl), "ShowPrivilegesOnServer",
        "Show Privileges On Server", StrServerAuth, "DB2", "8.1");
    }

    #endregion

    /// <summary>
    /// Returns a fresh array on each call, so each empty copy table gets its own column objects.
    /// </summary>
    private static FastColumn[] NewServerAuthColumns()
    {
      return new FastColumn[]
      {
        new FastColumn("NAME", typeof (string)),
        new FastColumn("GRANTOR", typeof (string)),
        new FastColumn("GRANTEE", typeof (string)),
        new FastColumn("PASSTHRU", typeof (string))
      };
    }

    public UserServerAuthTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      // If non-shared trl need to set
      // Title and Tab
      Sql = _sqlServerAuth;
      Name = DB2Captions.Servers;
    }

    #region overridden methods

    //Work with data.  Do not use any UI stuff.  The data is primed and will be available.
    protected override void Done(object sender, EventArgs args)
    {
      ProcessDone(FastTable);
      base.Done(sender, args);
    }

    private static void ProcessDone(FastTable table)
    {
      // Captions are set by column name, so the table must already contain GRANTOR, NAME and
      // PASSTHRU. Both the query result and the table Show builds meet this.
      SetColumnCaptions(table);
      // Rows are condensed on NAME while GRANTEE is still present, and AcceptChanges clears
      // pending edits before the column is hidden.
      DBUtil.CondenseGrants(table, true, true, "NAME");
      table.AcceptChanges();
      TrlUtil.HideColumn(table, "GRANTEE");
      var grantColumn = new[] {"PASSTHRU"};
      DBUtil.ReplaceGrant(table, grantColumn);
    }

    /// <summary>
    /// Static and private, so it serves only this class's ProcessDone.
    /// </summary>
    private static void SetColumnCaptions(IFastTable table)
    {
      table.Columns["GRANTOR"].Caption = DB2Captions.Grantor;
      table.Columns["NAME"].Caption = DB2Captions.Name;
      table.Columns["PASSTHRU"].Caption = DB2Captions.Passthru;
    }

    public override Control Show(Control previous)
    {
      return Show(previous, false);
    }

    public Control Show(Control previous, bool copy)
    {
      BaseGridViewControl grdView = null;
      if (previous is BaseGridViewControl)
        grdView = (BaseGridViewControl) previous;
      else
        grdView = new BaseGridViewControl();
      grdView.Grid.AllowOpenInReportDesigner = false;
      grdView.Grid.AllowOpenInTableBrowser = false;
      grdView.Grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Hide;
      grdView.Grid.ColumnAutoWidth = false;
      // Without copy, the grid is bound to this instance. With copy, it gets an empty captioned
      // table when nothing has loaded (IsNew), otherwise a copy of the loaded rows.
      if (!copy)
        grdView.Trl = this;
      else if (IsNew)
      {
        var table = new FastTable();
        table.Columns.AddRange(NewServerAuthColumns());
        ProcessDone(table);
        grdView.Grid.DataSource = table;
      }
      else
        grdView.Grid.DataSource = FastTable.Copy();
      return grdView;
    }

    Control ITrlShow.Show()
    {
      return Show(null);
    }
    #endregion

    public string HelpTopic
    {
      get { return "1003"; }
    }

    public string HelpFile
    {
      get { return "Toad.chm"; }
    }
  }
}
