/*
 * Shows details about the current Oracle connection in tabs: system and object privileges, general
 * info, granted roles with each role's privileges, NLS settings at database, instance and session
 * level, v$parameter values, and the Oracle keys in the local machine registry. Loading happens in
 * the system-privilege grid's Load handler outside design mode, which captures the current
 * connection and a TrlParser, fills the grids through the Get* helpers, builds the registry tree,
 * then configures the grids. Each Get* helper builds a query object named by the parser's string
 * plus a fixed suffix and returns its FastTable. Role privileges are fetched each time the focused
 * row in the role grid changes.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Microsoft.Win32;
using Devart.Data.Oracle;

namespace Quest.Toad.Oracle.SessionInfo
{
  public sealed partial class SessionInfoControl : BaseUserControl
  {
    // Typed references...
    private Connection conn;
    /// <summary>
    /// Assigned together with conn in SystemPrivGridControl_Load; every Get* helper reads both, so
    /// none may run before that handler.
    /// </summary>
    private TrlParser parser;

    public SessionInfoControl()
    {
      InitializeComponent();
    }
    private FastTable GetSystemPrivileges()
    {
      SystemPrivilegesTrl trl = new SystemPrivilegesTrl(parser.ToString()+"SYSTEMPRIVILEGES", conn);
      return trl.FastTable;
    }
    private FastTable GetObjectPrivileges()
    {
      GrantedObjectPrivsTrl trl = new GrantedObjectPrivsTrl(parser.ToString() + "OBJECTPRIVILEGES", conn);
      return trl.FastTable;
    }
    private FastTable GetOracleInfo()
    {
      OracleInfoTrl trl = new OracleInfoTrl(parser.ToString()+"ORACLEINFO", conn);
      return trl.FastTable;
    }
    private FastTable GetRoles()
    {
      GrantedRolesTrl trl = new GrantedRolesTrl(parser.ToString()+"GRANTEDROLES", conn);
      return trl.FastTable;
    }
    /// <summary>
    /// The query runs again on every focus change in the role grid; results are not cached.
    /// </summary>
    private FastTable GetRolePrives(string role)
    {
      RolePrivilegesTrl trl = new RolePrivilegesTrl(parser.ToString()+"ROLEPRIVILEGES", conn, role);
      return trl.FastTable;
    }

    private FastTable GetNlsDataBase()
    {
      NlsDataBaseTrl trl = new NlsDataBaseTrl(parser.ToString() + "NLSDATABASE", conn);
      return trl.FastTable;
    }

    private FastTable GetNlsInstance()
    {
      NlsInstanceTrl trl = new NlsInstanceTrl(parser.ToString()+"NLSINSTANCE", conn);
      return trl.FastTable;
    }

    private FastTable GetNlsSession()
    {
      NlsSessionTrl trl = new NlsSessionTrl(parser.ToString() + "NLSSESSION", conn);
      return trl.FastTable;
    }

    private FastTable GetVParamter()
    {
      // Starts empty, so if the query throws, the message row below goes into this fresh table.
      FastTable vTable = new FastTable();
      try
      {
        try
        {
          VParamTrl trl = new VParamTrl(parser.ToString() + "VPARAMETER", conn);
          vTable = trl.FastTable;
        }
        catch (TargetInvocationException excl)
        {
          // A database error can arrive wrapped in TargetInvocationException; unwrapping it lets
          // the outer catch handle it like a direct OracleException, while any other inner cause
          // is rethrown.
          OracleException oracleEx = excl.InnerException as OracleException;
          if (oracleEx != null)
          {
            throw oracleEx;
          }
          else
          { throw; }
        }
      }
      catch (OracleException ex)
      {
        // On an Oracle error the grid gets a one-column, one-row table holding a message, so the
        // tab still shows something.
        FastColumn col = new FastColumn("ID");
        col.DataType = System.Type.GetType("System.String");
        vTable.Columns.Add(col);
        var row = vTable.AddRowEmpty();
        // Code 942 gets a localized message about select rights on sys.v$parameter; any other code
        // shows the driver's own message.
        if (ex.Code == 942)
          row[0] = Util.Global.GetString("You do not have select privileges for sys.v$parameter");
        else
          row[0] = ex.Message;
      }
      return vTable;
    }

    private void SystemPrivGridControl_Load(object sender, EventArgs e)
    {
      // Keeps the designer from querying Util.Global.CurrentConnection.
      if (!DesignMode)
      {
        // Must be assigned before the Get* calls below, which use conn and parser.
        conn = Util.Global.CurrentConnection;
        parser = new TrlParser(conn.TypeTrl);

        // Set the datasources...
        SystemPrivGridControl.DataSource = GetSystemPrivileges();
        ObjectPrivGridControl.DataSource = GetObjectPrivileges();
        OracleInfoGridControl.DataSource = GetOracleInfo();
        roleGridControl.DataSource = GetRoles();
        databaseGridControl.DataSource = GetNlsDataBase();
        instanceGridControl.DataSource = GetNlsInstance();
        sessionGridControl.DataSource = GetNlsSession();
        vparameterGridControl.DataSource = GetVParamter();
        LoadRegistryInfo();
        // Configure the grids...
        SetupGrids();
      }
    }

    private void SetupGrids()
    {
      ObjectPrivGridControl.AllowGroup = SettingOverride.Yes;
      ObjectPrivGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      ObjectPrivGridControl.AutoScroll = true;

      SystemPrivGridControl.AllowGroup = SettingOverride.Yes;
      SystemPrivGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      SystemPrivGridControl.AutoScroll = true;

      OracleInfoGridControl.AllowGroup = SettingOverride.Yes;
      OracleInfoGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      OracleInfoGridControl.AutoScroll = true;

      roleGridControl.AllowGroup = SettingOverride.Yes;
      roleGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      roleGridControl.AutoScroll = true;
      rolePrivGridControl.AllowGroup = SettingOverride.Yes;
      rolePrivGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      rolePrivGridControl.AutoScroll = true;
      // Subscribed after the role grid is filled; rolePrivGridControl has no data source until the
      // focused role row changes.
      roleGridControl.GridView.FocusedRowChanged += gridView_FocusedRowChanged;

      databaseGridControl.AllowGroup = SettingOverride.Yes;
      databaseGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      databaseGridControl.AutoScroll = true;

      instanceGridControl.AllowGroup = SettingOverride.Yes;
      instanceGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      instanceGridControl.AutoScroll = true;

      sessionGridControl.AllowGroup = SettingOverride.Yes;
      sessionGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      sessionGridControl.AutoScroll = true;

      vparameterGridControl.AllowGroup = SettingOverride.Yes;
      vparameterGridControl.ShowNavigatorPanel = SettingOverride.Yes;
      vparameterGridControl.AutoScroll = true;

    }
    private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
    {
      // GetDataRow yields null for handles with no data row, and then the role-privilege grid
      // keeps its previous contents.
      DataRow dr = roleGridControl.GridView.GetDataRow(e.FocusedRowHandle) as DataRow;
      if (dr != null)
        rolePrivGridControl.DataSource = GetRolePrives(dr[0].ToString());
    }

    #region Registry stuff...
    /// <summary>
    /// Mirrors a registry key under currnode recursively: first one child per value (name and value
    /// text), then one child per subkey, each filled by recursing.
    /// </summary>
    private void BuildTree(RegistryKey key, TreeListNode currnode)
    {
      try
      {
        string[] valueNames = key.GetValueNames();
        foreach (string valName in valueNames)
        {
          TreeListNode node = regTreeList.AppendNode(new object[] {valName, key.GetValue(valName).ToString()}, currnode);
          node.ImageIndex = 166;
        }
      }
      catch {}

      // Separate try blocks mean a key whose values fail to read still lists its subkeys; both
      // catches drop errors silently.
      try
      {
        if (key.SubKeyCount > 0)
        {
          string[] subkeys = key.GetSubKeyNames();
          foreach (string subkey in subkeys)
          {
            TreeListNode node = regTreeList.AppendNode(new object[] {subkey, string.Empty}, currnode);
            node.ImageIndex = 162;
            // If OpenSubKey returns null, the recursive call throws inside its own try blocks and
            // this node is left without children.
            BuildTree(key.OpenSubKey(subkey), node);
          }
        }
      }
      catch
      {
      }
    }

		private void LoadRegistryInfo()
		{
			try
			{
				regTreeList.SelectImageList = Util.Global.ImageList;

				// Null when the key is absent, leaving only the root node in the tree.
				RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\ORACLE");
				TreeListNode root = regTreeList.AppendNode(new object[] { "Registry nodes for Oracle" }, null);
				root.ImageIndex = 166;

				if (key != null)
					BuildTree(key, root);

				regTreeList.Nodes.FirstNode.Expanded = true;
			}
			catch (SecurityException sex)
			{
				// Registry access errors become a top-level node showing the message instead of
				// propagating.
				regTreeList.AppendNode(new object[] { sex.Message }, null);
			}
			catch (UnauthorizedAccessException unAuthEx)
			{
				regTreeList.AppendNode(new object[] { unAuthEx.Message }, null);
			}
		}
    #endregion
  }
}
