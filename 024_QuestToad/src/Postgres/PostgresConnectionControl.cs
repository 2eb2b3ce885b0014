/*
 * Connection panel for PostgreSQL built on the ODBC control. It adds server and port inputs and
 * keep-alive controls, and keeps them in step with the mediator's extra connection string in both
 * directions. Changes to the server, port, database or DSN checkbox go through
 * GenerateConnectionString, which writes the Server, Port and Database keys into that string. A
 * ConnectionString edit in the live property grid, or RefreshUI, goes through
 * ParseConnectionString, which fills the inputs back. The handlers read connectMediator, which
 * RefreshUI assigns, so RefreshUI has to run before the user edits anything.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
  [System.Runtime.InteropServices.ComVisible(false)]
  public sealed class PostgresConnectionControl : OdbcConnectionControl {
    /// <summary>
    /// Both inputs are created disabled in InitializeComponent; DataSourceCheckboxChanged enables
    /// them only while no DSN is used.
    /// </summary>
    private Control editServer;
    private Control spinServerPort;
    private PostgresConnectMediator connectMediator;
    /// <summary>
    /// Mirrors the mediator's ExtraOptions connection string. It stays null until RefreshUI finds
    /// ExtraOptions or the grid edits it, and ParseConnectionString does nothing while it is null.
    /// </summary>
    private string extraConnectionString;
    /// <summary>
    /// Holds the last database seen, so the Change handler regenerates the string only when the
    /// database actually differs.
    /// </summary>
    private string oldDatabaseValue;

    private const string PostgresDriverPrefix = "Postgre";

    public PostgresConnectionControl() {
      InitializeComponent();
    }

    protected override List<string> GetDataSourcesList(bool useDSName) {
      // useDSName chooses between user DSNs and installed drivers, and both lists are filtered
      // through DriverFilter.
      return useDSName ? OdbcDriverManager.GetUserDsnList(DriverFilter) : OdbcDriverManager.GetDriverList(DriverFilter);
    }

    protected override bool ShowQuickConnectButton() {
      return false;
    }

    /// <summary>
    /// Choosing a DSN disables the server, port and database inputs. The string is regenerated
    /// before the base handler runs. Server and Port are written only while editServer is enabled,
    /// and assigning null removes a key from the builder, so checking the box drops both keys.
    /// </summary>
    protected override void DataSourceCheckboxChanged(bool isChecked) {
      editServer.Enabled = !isChecked;
      spinServerPort.Enabled = !isChecked;
      EnablePstgDatabase(!isChecked);
      GenerateConnectionString();
      base.DataSourceCheckboxChanged(isChecked);
    }

    /// <summary>
    /// Only edits to ConnectionString are handled here; any other grid edit is ignored and the base
    /// is not called.
    /// </summary>
    protected override void LivePropertyGridValueChanged(PropertyValueChangedEventArgs e) {
      // if connection string changed manually then parse extra options
      if(e.ChangedItem.Label == "ConnectionString") {
        extraConnectionString = e.ChangedItem.Value.ToString();
        ParseConnectionString();
      }
    }

    public override void RefreshUI(ConnectMediator connectOptions) {
      // The as-cast gives null for any other mediator type, and the lines below dereference it, so
      // only a PostgresConnectMediator may be passed.
      connectMediator = connectOptions as PostgresConnectMediator;
      base.RefreshUI(connectOptions);
      oldDatabaseValue = connectMediator.Database;
      if(connectMediator.ExtraOptions != null) {
        extraConnectionString = connectMediator.ExtraOptions.ConnectionString;
        ParseConnectionString();
      }

      var keepAliveIdle = connectMediator.KeepAliveIdle;
      ceEnableKeepAlive.Checked = connectMediator.IsEnabledKeepAlive;
      seKeepAliveIdle.Value = keepAliveIdle;
      seKeepAliveIdle.Enabled = ceEnableKeepAlive.Checked;
    }

    private void InitializeComponent() {
      editServer = AddTextEditControls("lblServer", Global.GetString("S&erver:"), "editServer", "", editServer_TextChanged);
      spinServerPort = AddSpinEditControls("lblServerPort", Global.GetString("&Port:"), "spinServerPort", 5432, spinServerPort_ValueChanged);
      spinServerPort.Enabled = false;
      editServer.Enabled = false;
      InitDatasourceCheckBox();
      Change += PostgresConnectionControl_Change;
      CreateKeepAliveControls();
      ceEnableKeepAlive.CheckedChanged += updateKeepAlive;
      seKeepAliveIdle.ValueChanged += updateKeepAlive;
    }

    /// <summary>
    /// Serves both the checkbox and the spinner. It writes both values to the mediator, truncating
    /// the decimal spinner value with decimal.ToInt32 (300.7 becomes 300), then raises Change.
    /// </summary>
    private void updateKeepAlive(object sender, EventArgs e) {
      connectMediator.IsEnabledKeepAlive = ceEnableKeepAlive.Checked;
      connectMediator.KeepAliveIdle = decimal.ToInt32(seKeepAliveIdle.Value);
      seKeepAliveIdle.Enabled = ceEnableKeepAlive.Checked;
      this.OnChange(new ConnectionPanelEventArgs(connectMediator));
    }

    private void PostgresConnectionControl_Change(object sender, ConnectionPanelEventArgs e) {
      if(connectMediator.Database != oldDatabaseValue) {
        oldDatabaseValue = connectMediator.Database;
        GenerateConnectionString();
      }
    }

    private void editServer_TextChanged(object sender, EventArgs e) {
      GenerateConnectionString();
    }

    private void spinServerPort_ValueChanged(object sender, EventArgs e) {
      GenerateConnectionString();
    }

    /// <summary>
    /// Starts from the current extra string so unrelated options survive, then overwrites three
    /// keys. A blank server or port becomes the placeholder "...", and a blank or default database
    /// removes the Database key. Example: server "db1", port "5432", default database and the box
    /// unchecked give Server=db1 and Port=5432 with no Database key. The result is stored back only
    /// when ExtraOptions exists.
    /// </summary>
    private void GenerateConnectionString() {
      var connectStringBuilder = PostgresProvider.GetConnectionStringBuilder(extraConnectionString);

      var server = string.IsNullOrWhiteSpace(editServer.Text) ? "..." : editServer.Text;
      var serverPort = string.IsNullOrWhiteSpace(spinServerPort.Text) ? "..." : spinServerPort.Text;
      var database = string.IsNullOrWhiteSpace(oldDatabaseValue) || oldDatabaseValue == ConnectMediator.DatabaseDefault ? null : oldDatabaseValue;

      connectStringBuilder["Server"] = editServer.Enabled ? server : null;
      connectStringBuilder["Port"] = editServer.Enabled ? serverPort : null;
      connectStringBuilder["Database"] = database;

      if(connectMediator.ExtraOptions != null) {
        connectMediator.ExtraOptions.ConnectionString = extraConnectionString = connectStringBuilder.ConnectionString;
      }

      RefreshLivePropertyGrid();
    }

    /// <summary>
    /// Reverses GenerateConnectionString: the "..." placeholder maps back to an empty server, port
    /// 5432 (the usual PostgreSQL port) and the default database. Builder keys are matched
    /// case-insensitively, so "port" and "Port" find the same entry.
    /// </summary>
    private void ParseConnectionString() {
      if(extraConnectionString != null) {
        var connectStringBuilder = PostgresProvider.GetConnectionStringBuilder(extraConnectionString);

        object server = connectStringBuilder.ContainsKey("Server") ? connectStringBuilder["Server"] : null;
        object serverPort = connectStringBuilder.ContainsKey("port") ? connectStringBuilder["Port"] : null;
        object database = connectStringBuilder.ContainsKey("Database") ? connectStringBuilder["Database"] : null;
        object schema = connectStringBuilder.ContainsKey("Schema") ? connectStringBuilder["Schema"] : null;

        string editText = server == null || server.ToString() == "..." ? string.Empty : server.ToString();
        string spinText = serverPort == null || serverPort.ToString() == "..." ? "5432" : serverPort.ToString();
        string databaseText = database == null || database.ToString() == "..." ? ConnectMediator.DatabaseDefault : database.ToString();

        editServer.Text = editText;
        spinServerPort.Text = spinText;

        SetSchema(databaseText);
      }
    }

    /// <summary>
    /// Case-insensitive substring match, so any driver or DSN name containing "postgre" in any
    /// casing passes, wherever it appears in the name.
    /// </summary>
    private bool DriverFilter(string driverName) {
      var res = driverName.IndexOf(PostgresDriverPrefix, StringComparison.InvariantCultureIgnoreCase);
      return res >= 0;
    }

    protected override void InitForPostgress() {
      DisableDatabaseForPostgres();
    }
  }
}
