/*
 * Lists the sequence privileges held by one grantee, choosing between two catalog queries by
 * connection type. Init registers both query variants in a shared static Sql object, and each
 * constructor copies that object, so Init has to run before any instance is built or Sql is set to
 * null. When data arrives, Done post-processes the rows through ProcessDone and then hands off to
 * the base class. Show puts the result in a grid, either bound to this instance or as a separate
 * table. ProcessDone is the single post-processing step for both loaded results and the empty copy
 * table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
  internal sealed class UserSequenceAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
  {

    #region SQL

    #region fields

    /// <summary>
    /// LUW variant. The GROUP BY over every selected column collapses identical privilege rows. The
    /// two ? markers take the grantee type, then the grantee.
    /// </summary>
    private const string StrSequenceAuthLuw = @"SELECT
  SEQSCHEMA AS SCHEMA,
  SEQNAME AS NAME,
  GRANTOR,
  ALTERAUTH,
  USAGEAUTH
FROM SYSCAT.SEQUENCEAUTH
WHERE GRANTEETYPE = ? AND GRANTEE = ?
GROUP BY SEQSCHEMA, SEQNAME, GRANTOR, ALTERAUTH, USAGEAUTH
ORDER BY SEQSCHEMA, SEQNAME, GRANTOR
FOR FETCH ONLY WITH UR";

    /// <summary>
    /// The z/OS variant also returns GRANTEE and has no GROUP BY, so repeated rows are condensed
    /// later in ProcessDone.
    /// </summary>
    private const string StrSequenceAuthZos = @"SELECT
  SCHEMA,
  NAME,
  GRANTOR,
  GRANTEE,
  ALTERAUTH,
  USEAUTH
FROM SYSIBM.SYSSEQUENCEAUTH
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY SCHEMA, NAME, GRANTOR
FOR FETCH ONLY WITH UR";

    #endregion

    private static Sql _sqlSequenceAuth;

    public static void Init()
    {
      // Both variants share one Sql object. The connection type strings "DB2" and "DB2ZOS" select
      // the text, and ProcessDone and Show test the same values.
      _sqlSequenceAuth = new Sql(typeof (UserSequenceAuthTrl), "ShowPrivilegesOnSequence",
        "Show Privileges", StrSequenceAuthLuw, "DB2", "8.1");
      _sqlSequenceAuth.Add(StrSequenceAuthZos, "DB2ZOS", "8.1");
    }

    #endregion


    /// <summary>
    /// Column layouts for the empty copy table. They match the aliases each query returns, so Show
    /// must pick the layout for the current connection.
    /// </summary>
    private readonly FastColumn[] _sequenceAuthColumnsLuw = new[]
    {
      new FastColumn("SCHEMA", typeof (string)),
      new FastColumn("NAME", typeof (string)),
      new FastColumn("GRANTOR", typeof (string)),
      new FastColumn("ALTERAUTH", typeof (string)),
      new FastColumn("USAGEAUTH", typeof (string))
    };

    private readonly FastColumn[] _sequenceAuthColumnsZos = new[]
    {
      new FastColumn("SCHEMA", typeof (string)),
      new FastColumn("NAME", typeof (string)),
      new FastColumn("GRANTOR", typeof (string)),
      new FastColumn("GRANTEE", typeof (string)),
      new FastColumn("ALTERAUTH", typeof (string)),
      new FastColumn("USEAUTH", typeof (string))
    };


    public UserSequenceAuthTrl(string trl, IConnection conn)
      : base(trl, conn)
    {
      // If non-shared trl need to set
      // Title and Tab
      Sql = _sqlSequenceAuth;
      Name = GlobalString.Sequences;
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
      // Only the z/OS rows carry GRANTEE and can repeat per object, so condensing and hiding
      // happen only here. AcceptChanges follows the condense so the table keeps no pending edits
      // from it.
      if (Connection.Type == "DB2ZOS")
      {
        DBUtil.CondenseGrants(table, true, true, "NAME");
        table.AcceptChanges();
        TrlUtil.HideColumn(table, "GRANTEE");
      }
      // One map covers both layouts: USAGEAUTH is the LUW name and USEAUTH the z/OS name for the
      // same usage privilege.
      SetColumnCaptions(new Dictionary<string, string>
      {
        {"SCHEMA", DB2Captions.Schema},
        {"GRANTOR", DB2Captions.Grantor},
        {"NAME", DB2Captions.Name},
        {"ALTERAUTH", DB2Captions.Alter},
        {"USAGEAUTH", DB2Captions.Usage},
        {"USEAUTH", DB2Captions.Usage},
      }
      );
      SetColumnCaptions(table);
      // Lists the privilege columns from both layouts, though any one table holds only two of
      // them.
      var grantColumns = new[] {"ALTERAUTH", "USAGEAUTH", "USEAUTH"};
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
      // table when nothing has loaded yet (IsNew), otherwise a copy of the loaded rows.
      if (!copy)
        grdView.Trl = this;
      else if (IsNew)
      {
        var table = new FastTable();
        table.Columns.AddRange(Connection.Type == "DB2ZOS" ? _sequenceAuthColumnsZos : _sequenceAuthColumnsLuw);
        ProcessDone(table);
        grdView.Grid.DataSource = table;
      }
      else
        grdView.Grid.DataSource = FastTable.Copy();
      return grdView;
    }

    Control ITrlShow.Show()
    {
      // null is not a BaseGridViewControl, so this path always creates a new grid.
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
