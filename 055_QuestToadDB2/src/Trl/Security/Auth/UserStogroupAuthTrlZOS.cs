/*
 * Lists the storage group privileges a grantee holds on DB2 for z/OS, read from SYSIBM.SYSRESAUTH
 * rows of object type 'S'. Init stores the query in a static Sql object that the constructor
 * copies, so Init must run first. GenerateData skips the query and yields an empty table when the
 * parser names no database object; otherwise the base class runs it. Done condenses, hides and
 * captions the rows through ProcessDone before the base Done, and Show hands the result to a grid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using GlobalString = Quest.Toad.DB2.Common.GlobalString;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
  internal sealed class UserStogroupAuthTrlZOS : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
  {
    #region SQL

    #region fields
    private static Sql _sqlStogroupAuthzos;

    /// <summary>
    /// RTRIM removes trailing blanks from the name columns. USEAUTH is renamed USEOFAUTH, the
    /// column name that ProcessDone and the empty tables use.
    /// </summary>
    private const string StrStogroupAuthzos = @"SELECT
  SYSIBM.RTRIM(NAME) as NAME,
  SYSIBM.RTRIM(GRANTOR) as GRANTOR,
  SYSIBM.RTRIM(GRANTEE) as GRANTEE,
  USEAUTH AS USEOFAUTH
FROM SYSIBM.SYSRESAUTH 
WHERE GRANTEEtype = ? AND GRANTEE = ? AND OBTYPE = 'S'
ORDER BY NAME, GRANTOR
FOR FETCH ONLY with UR";

    #endregion
    #endregion

    public UserStogroupAuthTrlZOS(string trl, IConnection conn)
      : base(trl, conn)
    {
      // If non-shared trl need to set
      // Title and Tab
      Sql = _sqlStogroupAuthzos;
      Name = Global.GetString("Storage Group");
    }

    public static void Init()
    {
      // Registered for "DB2ZOS" only, with the same string for both name and title.
      _sqlStogroupAuthzos = new Sql(typeof (UserStogroupAuthTrlZOS), "Stogroup Authorities",
        "Stogroup Authorities", StrStogroupAuthzos, "DB2ZOS", "8.1");
    }

    protected override object GenerateData
    {
      get
      {
        // With a null or empty object name, this returns a table that has every expected column
        // but no rows, so later processing still finds the columns it names.
        if (string.IsNullOrEmpty(Parser.DatabaseObject))
        {
          var table = new FastTable();
          table.Columns.AddRange(StogroupAuthColumns);
          return table;
        }

        return base.GenerateData;
      }
    }

    #region overridden methods
    protected override void Done(object sender, EventArgs args)
    {
      ProcessDone(FastTable);
      base.Done(sender, args);
    }

    private void ProcessDone(FastTable table)
    {
      // Condenses on NAME first while GRANTEE is still present, then AcceptChanges clears pending
      // edits, and only then is GRANTEE hidden.
      DBUtil.CondenseGrants(table, true, true, "NAME");
      table.AcceptChanges();
      TrlUtil.HideColumn(table, "GRANTEE");
      SetColumnCaptions(new Dictionary<string, string>
      {
        {"GRANTOR", DB2Captions.Grantor},
        {"NAME", DB2Captions.StorageGroup},
        {"USEOFAUTH", DB2Captions.Use}
      }
      );
      var grantColumn = new[] {"USEOFAUTH"};
      DBUtil.ReplaceGrant(table, grantColumn);
    }

    /// <summary>
    /// One static array is shared by GenerateData and Show, and both add the same FastColumn
    /// instances to their new tables.
    /// </summary>
    private static readonly FastColumn[] StogroupAuthColumns = new FastColumn[]
    {
      new FastColumn("NAME", typeof (string)),
      new FastColumn("GRANTOR", typeof (string)),
      new FastColumn("GRANTEE", typeof (string)),
      new FastColumn("USEOFAUTH", typeof (string))
    };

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
        table.Columns.AddRange(StogroupAuthColumns);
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
