/*
 * Lets the user grant or revoke the Execute permission on one stored procedure for each database
 * user, and turns those choices into SQL. Setting ProcedureTrl does three things: it shows the
 * procedure name, keeps the procedure's current user-permission table and loads the user list into
 * the picker's navigator grid. When a user row gets focus, the handler binds a permission table
 * for that user. That table is either the one already in the picker's row-to-table dictionary or a
 * new one built from the current permissions. GetScript walks the dictionary and compares each
 * checkbox with the hidden original value, so it writes only GRANT or REVOKE statements that
 * change something.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Procedure
{
  public class ProcedurePermissionEditControl : BaseUserControl
  {
    private ProcedureTrl _procedureTrl;
    /// <summary>
    /// Current per-user permission rows of the procedure, read by FindPermission; it stays null
    /// until ProcedureTrl is set.
    /// </summary>
    private FastTable _fastTableProcedurePermission;
    private IContainer components = null;
    private GroupControl groupControl1;
    private TextEdit textEdit_procedureName;
    private LabelControl labelControl1;
    private PermissionPickerControl _permissionPickerControl;

    public ProcedureTrl ProcedureTrl
    {
      get { return _procedureTrl; }
      set
      {
        // Design-time hosting and a null value both leave the earlier state as it was; the form's
        // designer code assigns null here.
        if (Global.InDesignMode)
          return;
        if (value == null)
          return;

        // _procedureTrl must be assigned before UserList runs, because UserList reads Location and
        // Connection through the ProcedureTrl getter.
        _procedureTrl = value;
        ProcedureName = _procedureTrl.Name;
        _fastTableProcedurePermission = _procedureTrl.ProcedureUserPermissions.FastTable;
        PermissionPickerControl.SqlFetchGridControlNavigatorFastTable = UserList();
      }
    }

    public PermissionPickerControl PermissionPickerControl
    {
      get { return _permissionPickerControl; }
    }

    public string ProcedureName
    {
      get { return textEdit_procedureName.Text; }
      set { textEdit_procedureName.Text = value; }
    }

    /// <summary>
    /// Query registered per database type in the static constructor; UserList hands it to a show
    /// object that runs it.
    /// </summary>
    private static readonly Quest.Toad.Db.Sql SqlListUsers = new Quest.Toad.Db.Sql(typeof(ProcedurePermissionEditControl), "SqlProcedureListUser", "List users");

    /// <summary>
    /// Permission names offered per user; only Execute is added, so each user's table has one row
    /// and GetScript writes at most one statement per user.
    /// </summary>
    private static readonly List<string> ProdedurePermissionNames;
    
    static ProcedurePermissionEditControl()
    {
      // The comment blocks inside the SELECT leave only U.user_name and R.remarks as result
      // columns while every join stays in place; the user_name column is the one read later. The
      // same text is registered for both IQ and SQLAnywhere.
      StringBuilder sb = new StringBuilder();
      sb.AppendLine("SELECT  ");
      sb.AppendLine("/*U.user_id, U.object_id,*/ U.user_name/*, IFNULL( AG.auth, 'N', 'Y' ) AS user_group,  ");
      sb.AppendLine("IFNULL( AP.auth, 'N', 'Y' ) AS publishauth, M.\"consolidate\",  ");
      sb.AppendLine("IFNULL( AD.auth, 'N', 'Y' ) AS dbaauth,  ");
      sb.AppendLine("IFNULL( AR.auth, 'N', 'Y' ) AS resourceauth,  ");
      sb.AppendLine("IFNULL( AM.auth, 'N', 'Y' ) AS remotedbaauth,  ");
      sb.AppendLine("IFNULL( AB.auth, 'N', 'Y' ) AS backupauth,  ");
      sb.AppendLine("IFNULL( AV.auth, 'N', 'Y' ) AS validateauth,  ");
      sb.AppendLine("IFNULL( AF.auth, 'N', 'Y' ) AS profileauth,  ");
      sb.AppendLine("IFNULL( ARF.auth, 'N', 'Y' ) AS readfileauth,  ");
      sb.AppendLine("IFNULL( ARCF.auth, 'N', 'Y' ) AS readclientfileauth, IFNULL( AWCF.auth, 'N', 'Y' ) AS writeclientfileauth,  ");
      sb.AppendLine("U.login_policy_id, L.login_policy_name, U.password_creation_time, U.expire_password_on_login, ");
      sb.AppendLine("S.last_login_time, S.failed_logins, S.locked, S.reason_locked, T.type_name, M.\"address\",  ");
      sb.AppendLine("M.frequency, M.send_time*/, R.remarks/* IFNULL( AUADM.auth, 'N', 'Y' ) AS useradminauth,  ");
      sb.AppendLine("IFNULL( ASADM.auth, 'N', 'Y' ) AS spaceadminauth, IFNULL( AMADM.auth, 'N', 'Y' ) AS mpxadminauth,  ");
      sb.AppendLine("IFNULL( APADM.auth, 'N', 'Y' ) AS permsadminauth,IFNULL( AOPER.auth, 'N', 'Y' ) AS operatorauth */ ");
      sb.AppendLine("FROM SYS.SYSUSER U LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AG ON AG.user_id = U.user_id AND AG.auth = 'GROUP'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AP ON AP.user_id = U.user_id AND AP.auth = 'PUBLISH'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AD ON AD.user_id = U.user_id AND AD.auth = 'DBA'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AR ON AR.user_id = U.user_id AND AR.auth = 'RESOURCE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AM ON AM.user_id = U.user_id AND AM.auth = 'REMOTE DBA'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AB ON AB.user_id = U.user_id AND AB.auth = 'BACKUP'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AV ON AV.user_id = U.user_id AND AV.auth = 'VALIDATE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AF ON AF.user_id = U.user_id AND AF.auth = 'PROFILE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARF ON ARF.user_id = U.user_id AND ARF.auth = 'READFILE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ARCF ON ARCF.user_id = U.user_id AND ARCF.auth = 'READCLIENTFILE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AWCF ON AWCF.user_id = U.user_id AND AWCF.auth = 'WRITECLIENTFILE'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AUADM ON AUADM.user_id = U.user_id AND AUADM.auth = 'User Admin'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY ASADM ON ASADM.user_id = U.user_id AND ASADM.auth = 'Space Admin'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AMADM ON AMADM.user_id = U.user_id AND AMADM.auth = 'MULTIPLEX Admin'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY APADM ON APADM.user_id = U.user_id AND APADM.auth = 'Perms Admin'  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY AOPER ON AOPER.user_id = U.user_id AND AOPER.auth = 'Operator'  ");
      sb.AppendLine("JOIN SYS.SYSLOGINPOLICY L ON L.login_policy_id = U.login_policy_id  ");
      sb.AppendLine("LEFT OUTER JOIN dbo.sa_get_user_status() S ON S.user_id = U.user_id  ");
      sb.AppendLine("LEFT OUTER JOIN ( SYS.SYSREMOTEUSER M JOIN SYS.SYSREMOTETYPE T ON T.type_id = M.type_id ) ON M.user_id = U.user_id  ");
      sb.AppendLine("LEFT OUTER JOIN SYS.SYSREMARK R ON R.object_id = U.object_id  ");
      sb.AppendLine("ORDER BY U.user_name; ");
      SqlListUsers.Add(sb.ToString(), "IQ", "15.0.0");
      SqlListUsers.Add(sb.ToString(), "SQLAnywhere", "9.0.0");
      ProdedurePermissionNames = new List<string>();
      ProdedurePermissionNames.Add("Execute");
    }
    public ProcedurePermissionEditControl()
    {
      InitializeComponent();
      // The permission grid is made editable so the Grant and Revoke checkboxes can be toggled.
      _permissionPickerControl.SqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = false;
      _permissionPickerControl.TopGroupCaption = "Users";
    }

    private FastTable UserList()
    {
      // A new show object is built on each call from the procedure's location plus a fixed suffix
      // and its connection.
      var shwTrl = new SybaseShowTrlNoCache(ProcedureTrl.Location + "/PROCEDUREUSERLIST", ProcedureTrl.Connection, null);
      shwTrl.Name = "ProcedureUsers";
      shwTrl.Sql = SqlListUsers;
      return shwTrl.FastTable;
    }

    /// <summary>
    /// Only users that have an entry in the picker's row-to-table dictionary contribute; for each
    /// one, rows whose Permission Name matches a known permission are turned into statements.
    /// </summary>
    public StringBuilder GetScript()
    {
      StringBuilder sb = new StringBuilder();
      Dictionary<FastRow, FastTable> dictionaryFastRowFastTable = _permissionPickerControl.DictionaryFastRowMapFastTable;
      foreach (FastRow userRow in dictionaryFastRowFastTable.Keys)
      {
        string login = userRow["user_name"].ToString();
        FastTable ft = dictionaryFastRowFastTable[userRow];
        foreach (string display in ProdedurePermissionNames)
        {
          foreach (FastRow fastRow in ft.Rows)
          {
            string name = fastRow["Permission Name"].ToString();
            if (display.Equals(name))
            {
              bool isGrant = false;
              bool isRevoke = false;
              // hideVal holds the original state taken from FindPermission: "1" when the
              // permission was granted and "0" when it was not. The checks below use it to skip
              // statements that would repeat the current state.
              string hideGrantRevokeValue = fastRow["hideVal"].ToString();
              bool.TryParse(fastRow["Grant"].ToString(), out isGrant);
              bool.TryParse(fastRow["Revoke"].ToString(), out isRevoke);
              // Example: original "0" with Grant checked gives a GRANT; original "1" with Grant
              // checked gives nothing, since no branch below matches.
              if (isGrant && hideGrantRevokeValue != "1")
              {
                // The schema comes from Parser.Extra[0]; each statement is followed by a newline
                // and the connection's batch terminator.
                sb.AppendLine(string.Format("GRANT {0} ON \"{1}\".\"{2}\" TO \"{3}\";\n{4} ", display, ProcedureTrl.Parser.Extra[0],
                  ProcedureTrl.Name, login, _procedureTrl.Connection.BatchTerminator));
              }
              else if (isRevoke && hideGrantRevokeValue != "0")
              {
                sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", display, ProcedureTrl.Parser.Extra[0], 
                  ProcedureTrl.Name, login, _procedureTrl.Connection.BatchTerminator));
              }
              else if (!isGrant && !isRevoke && hideGrantRevokeValue != "0")
              {
                // Both boxes cleared on a permission that was granted (hideVal "1") also revokes
                // it, so unchecking Grant acts as a revoke.
                sb.AppendLine(string.Format("REVOKE {0} ON \"{1}\".\"{2}\" FROM \"{3}\";\n{4} ", display, ProcedureTrl.Parser.Extra[0], 
                  ProcedureTrl.Name, login, _procedureTrl.Connection.BatchTerminator));
              }
            }
          }
        }
      }
      return sb;
    }

    /// <summary>
    /// Runs on each focus change in the user grid and rebinds the permission grid to the table for
    /// the focused user.
    /// </summary>
    private void permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      var row = _permissionPickerControl.CurrentSqlFetchGridControlNavigatorFastRow();
      var dictionaryFastRowFastTable = _permissionPickerControl.DictionaryFastRowMapFastTable;
      var displayName = row["user_name"].ToString();
      if (!dictionaryFastRowFastTable.ContainsKey(row))
      {
        // No table yet for this user: build one whose columns match the order of the values that
        // FindPermission returns.
        FastTable newFastTable = new FastTable();
        newFastTable.Columns.Add("Permission Name");
        newFastTable.Columns.Add("Grant").DataType = typeof(bool);
        newFastTable.Columns.Add("Revoke").DataType = typeof(bool);
        newFastTable.Columns.Add("hideVal");
        foreach (string procedurePermissionName in ProdedurePermissionNames)
        {
          newFastTable.AddRowAccepted(FindPermission(displayName, procedurePermissionName));
        }
        // hideVal is hidden from view but kept in the data, where GetScript reads it.
        FastUtil.HideColumn(newFastTable, "hideVal");
        _permissionPickerControl.SqlFetchGridControlPermission.DataSource = newFastTable;
      }
      else
      {
        FastUtil.HideColumn(dictionaryFastRowFastTable[row], "hideVal");
        _permissionPickerControl.SqlFetchGridControlPermission.DataSource = dictionaryFastRowFastTable[row];
      }
    }

    /// <summary>
    /// Linear scan that returns the row values for the first permission row whose user_name equals
    /// pName, reading the column named by permissionName. Example: Execute = 1 gives {"Execute",
    /// true, false, 1}. A null or DBNull cell, or text that does not parse, leaves value at 0. A
    /// user with no row gets {permissionName, false, false, 0}, and the revoked flag is always
    /// false.
    /// </summary>
    private object[] FindPermission(string pName, string permissionName)
    {
      foreach (FastRow fastRow in _fastTableProcedurePermission.Rows)
      {
        string userName = fastRow["user_name"].ToString();
        if (userName.Equals(pName))
        {
          int value = 0;
          bool isGranted = false;
          bool isRevoked = false;
          if (fastRow[permissionName] != DBNull.Value && fastRow[permissionName] != null)
          {
            int.TryParse(fastRow[permissionName].ToString(), out value);
          }
          // Only the value 1 marks the permission as granted; any other number is passed on as the
          // hidden value with Grant unchecked.
          if (value != 0 && value == 1)
          {
            isGranted = true;
          }
          return new object[] { permissionName, isGranted, isRevoked, value };
        }
      }
      return new object[] { permissionName, false, false, 0 };
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: a read-only procedure name box docked at the top and the picker filling the
    /// rest, with the picker's focus event wired to the handler above.
    /// </summary>
    private void InitializeComponent()
    {
      groupControl1 = new GroupControl();
      textEdit_procedureName = new TextEdit();
      labelControl1 = new LabelControl();
      _permissionPickerControl = new PermissionPickerControl();
      ((ISupportInitialize)groupControl1).BeginInit();
      groupControl1.SuspendLayout();
      ((ISupportInitialize)textEdit_procedureName.Properties).BeginInit();
      SuspendLayout();
      // 
      // groupControl1
      // 
      groupControl1.Controls.Add(textEdit_procedureName);
      groupControl1.Controls.Add(labelControl1);
      groupControl1.Dock = DockStyle.Top;
      helpTopicProvider.SetHelpFile(groupControl1, "");
      helpTopicProvider.SetHelpTopic(groupControl1, "");
      groupControl1.Location = new Point(0, 0);
      groupControl1.Name = "groupControl1";
      groupControl1.Size = new Size(532, 49);
      groupControl1.TabIndex = 0;
      groupControl1.Text = "Procedure";
      // 
      // textEdit_procedureName
      // 
      helpTopicProvider.SetHelpFile(textEdit_procedureName, "");
      helpTopicProvider.SetHelpTopic(textEdit_procedureName, "");
      textEdit_procedureName.Location = new Point(84, 24);
      textEdit_procedureName.Name = "textEdit_procedureName";
      textEdit_procedureName.Properties.ReadOnly = true;
      textEdit_procedureName.Size = new Size(337, 20);
      textEdit_procedureName.TabIndex = 1;
      // 
      // labelControl1
      // 
      helpTopicProvider.SetHelpFile(labelControl1, "");
      helpTopicProvider.SetHelpTopic(labelControl1, "");
      labelControl1.Location = new Point(4, 27);
      labelControl1.Name = "labelControl1";
      labelControl1.Size = new Size(83, 13);
      labelControl1.TabIndex = 0;
      labelControl1.Text = "Procedure Name:";
      // 
      // permissionPickerControl
      // 
      _permissionPickerControl.Dock = DockStyle.Fill;
      helpTopicProvider.SetHelpFile(_permissionPickerControl, "");
      helpTopicProvider.SetHelpTopic(_permissionPickerControl, "");
      _permissionPickerControl.Location = new Point(0, 49);
      _permissionPickerControl.Name = "permissionPickerControl";
      _permissionPickerControl.Size = new Size(532, 367);
      _permissionPickerControl.SqlFetchGridControlPermissionFastTable = null;
      _permissionPickerControl.TabIndex = 1;
      _permissionPickerControl.SqlFetchGridControlNavigatorFocusedChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(permissionPickerControl_SqlFetchGridControlNavigatorFocusedChanged);
      // 
      // ProcedurePermissionEditControl
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(_permissionPickerControl);
      Controls.Add(groupControl1);
      helpTopicProvider.SetHelpFile(this, "");
      helpTopicProvider.SetHelpTopic(this, "");
      Name = "ProcedurePermissionEditControl";
      Size = new Size(532, 416);
      ((ISupportInitialize)groupControl1).EndInit();
      groupControl1.ResumeLayout(false);
      groupControl1.PerformLayout();
      ((ISupportInitialize)textEdit_procedureName.Properties).EndInit();
      ResumeLayout(false);
    }
  }
}
