/*
 * Lists the session users a trusted user may switch to, from SYSCAT.SURROGATEAUTHIDS, with the LUW
 * query registered for version 9.5. Init sets the static Sql that the constructor copies, so it
 * has to run before any instance. Done post-processes the loaded rows through ProcessDone and then
 * calls the base Done. Show displays the rows in a grid or as a copy. Unlike the other privilege
 * lists here, no rows are condensed or hidden.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using GlobalString = Quest.Toad.DB2.Common.GlobalString;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
  public sealed class UserSessionUserAuthTrl : BaseAuthTrl, ITrlShowCopy
  {

    #region SQL

    #region fields

    /// <summary>
    /// The trusted user fills the GRANTOR column and the surrogate ID fills the NAME column. The
    /// constant 'Yes' marks each returned row as a granted permission. The ? markers take the
    /// trusted ID type, then the ID.
    /// </summary>
    private const string StrSessionUserGrantsLuw = @"
SELECT SURROGATEAUTHID AS NAME, TRUSTEDID AS GRANTOR, 'Yes' AS USAGEAUTH
FROM SYSCAT.SURROGATEAUTHIDS

WHERE TRUSTEDIDTYPE = ? AND TRUSTEDID = ?
ORDER BY TRUSTEDID 
FOR FETCH ONLY WITH UR";


    #endregion

    private static Sql _sqlSessionUserAuth;

    #endregion

    /// <summary>
    /// Builds a new array on each read, so tables never share column instances obtained from this
    /// property.
    /// </summary>
    private FastColumn[] AuthColumns
    {
      get
      {
        return new[]
        {
          new FastColumn("NAME", typeof (string)),
          new FastColumn("GRANTOR", typeof (string)),
          new FastColumn("USAGEAUTH", typeof (string))
        };
      }
    }

    public static void Init()
    {
      _sqlSessionUserAuth = new Sql(typeof (UserSessionUserAuthTrl), "ShowSessionUserPrivileges",
        "Show Privileges", StrSessionUserGrantsLuw, "DB2", "9.5");
    }

    public UserSessionUserAuthTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      // If non-shared trl need to set
      // Title and Tab
      Sql = _sqlSessionUserAuth;
      Name = GlobalString.SessionUsers;
    }

    #region overridden methods

    //Work with data.  Do not use any UI stuff.  The data is primed and will be available.
    protected override void Done(object sender, EventArgs args)
    {
      ProcessDone(FastTable);
      base.Done(sender, args);
    }

    private void ProcessDone(FastTable table)
    {
      // Only NAME, GRANTOR and USAGEAUTH exist in this layout, matching the query aliases and
      // AuthColumns.
      SetColumnCaptions(new Dictionary<string, string>
      {
        {"GRANTOR", DB2Captions.Grantor},
        {"NAME", DB2Captions.Name},
        {"USAGEAUTH", DB2Captions.Usage}
      }
      );
      var grantColumns = new[] {"USAGEAUTH"};
      DBUtil.ReplaceGrant(table, grantColumns);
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
        table.Columns.AddRange(AuthColumns);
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
