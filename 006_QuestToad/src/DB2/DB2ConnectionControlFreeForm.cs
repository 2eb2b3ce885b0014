/*
 * Provides the DB2 connection-properties panel and static helpers that act on the DB2 part of the
 * connection tree. InitUI or RefreshUI stores a DB2ConnectMediator in a static field, and
 * SetCredentials copies its values into the editors. Each editor's change handler then writes its
 * value back into that mediator, raises OnChange, and for the login-tab fields rebuilds a
 * read-only connection-string preview. SaveChanges copies the editors into a caller-supplied
 * mediator and validates the degree value. The static helpers regroup DB2 connections into host
 * and instance groups, and import new connections from the entries chosen in a configuration
 * wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.Utils;

using Quest.Toad;
using Quest.Toad.Util;
using Quest.Toad.Grouping;
using Quest.Toad.Map;
using Quest.Toad.TreeList;
using Quest.Toad.Gui.Confirmations;

using Quest.Toad.ConnectionManager;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.DB2.ProviderCommon;

namespace Quest.Toad.DB2
{
  /// <summary>
  /// Panel used by the connection manager for DB2; the handlers dereference the static mediator, so
  /// InitUI or RefreshUI must run before the user edits any field.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public sealed class DB2ConnectionControlFreeForm : BaseConnectionPropertiesPanel
  {
    /// <summary>
    /// Becomes true in the Layout handler when the panel sits inside a DatabaseBrowserForm, and
    /// nothing here resets it to false.
    /// </summary>
    private bool readOnly = false;
    /// <summary>
    /// Set by InitUI; SetCredentials uses it to decide whether to show the stored password, and
    /// RefreshUILocal uses it to focus the password box in Edit mode.
    /// </summary>
    private ConnectionFormStyle displayStyle;
    private static readonly object DB2CatalogLock = new object();
    /// <summary>
    /// Static, so every instance of the panel and the static wizard helper share one mediator;
    /// whichever InitUI, RefreshUI or wizard call ran last decides what the handlers write into.
    /// </summary>
    private static  DB2ConnectMediator connectMediator;
    /// <summary>
    /// Holds every live panel: the constructor adds each instance and Dispose(true) removes it.
    /// </summary>
    private static readonly List<DB2ConnectionControlFreeForm> DB2ConnectionControlList =
            new List<DB2ConnectionControlFreeForm>();
    /// <summary>
    /// Gates SaveChangesLocal's password write; it is cleared when SetCredentials loads values and
    /// set when the user types or when a hidden stored password exists.
    /// </summary>
    private bool passwordModified = false;
    /// <summary>
    /// Gates SaveChangesLocal's schema write; it is cleared by SetCredentials and set only by the
    /// schema change handler.
    /// </summary>
    private bool schemaModified = false;
    private DevExpress.XtraEditors.SimpleButton btnCfgAssistant;
    private DevExpress.XtraEditors.LabelControl lblSchema;
    private DevExpress.XtraEditors.TextEdit editCtrlSchema;
    private DevExpress.XtraTab.XtraTabControl loginTabControl;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
    private DevExpress.XtraTab.XtraTabPage tabAdvanced;
    private DevExpress.XtraEditors.TextEdit edtDefaultPath;
    private DevExpress.XtraEditors.LabelControl lblDefaultPath;
    private DevExpress.XtraEditors.GroupControl gbxConnInfo;
    private DevExpress.XtraEditors.TextEdit edtSessionUser;
    private DevExpress.XtraEditors.LabelControl lblUser;
    private DevExpress.XtraEditors.TextEdit edtDegree;
    private DevExpress.XtraEditors.LabelControl lblDegree;
    private DevExpress.XtraEditors.GroupControl grpLUWOnly;
    private DevExpress.XtraEditors.ComboBoxEdit cbeIsolationLevel;
    private DevExpress.XtraEditors.LabelControl lblLockTimeout;
    private DevExpress.XtraEditors.ComboBoxEdit cbeLockTimeout;
    private DevExpress.XtraEditors.RadioGroup useTransactionRadioGroup;
    private DevExpress.XtraEditors.LabelControl commitModeLabelControl;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.TextEdit editCtrlHost;
    private DevExpress.XtraEditors.LabelControl lblDatabaseHost;
    private DevExpress.XtraEditors.TextEdit editCtrlAlias;
    private DevExpress.XtraEditors.MemoEdit editorConnectionString;
    private DevExpress.XtraEditors.LabelControl lblDatabaseName;
    private DevExpress.XtraEditors.LabelControl lblPort;
    private DevExpress.XtraEditors.SpinEdit spnPort;
    private DevExpress.XtraEditors.LabelControl lblIsolationLevel;
    private DevExpress.XtraEditors.TextEdit editCtrlPassword;
    private DevExpress.XtraEditors.LabelControl lblPassword;
    private DevExpress.XtraEditors.LabelControl lblLogin;
    private DevExpress.XtraEditors.TextEdit editCtrlLogin;

    private void displayErrorMessageAndLink(string message )
    {
        InitLabels(false);
    }

    private void InitLabels(bool value)
    {
    }

    /// <summary>
    /// Runs the DB2 provider initialization once, before the first instance is created or any
    /// static member is used.
    /// </summary>
    static DB2ConnectionControlFreeForm()
    {
        DB2Provider.Initialize();
    }

    /// <summary>
    /// Builds the designer controls, registers the instance in the shared list and fills the
    /// isolation-level drop-down.
    /// </summary>
    public DB2ConnectionControlFreeForm()
    {
        InitializeComponent();

        DB2ConnectionControlList.Add(this);

        Dictionary<IsolationLevel, string> keys = Quest.Toad.DB2.ProviderCommon.DB2Utils.GetIsolationLevels();
        // The blank first item lets "no isolation level" be shown and chosen; SetCredentials sets
        // the text to empty for unknown or missing levels.
        cbeIsolationLevel.Properties.Items.Add("");
        cbeIsolationLevel.Properties.Items.Add(keys[IsolationLevel.ReadCommitted]);
        cbeIsolationLevel.Properties.Items.Add(keys[IsolationLevel.ReadUncommitted]);
        cbeIsolationLevel.Properties.Items.Add(keys[IsolationLevel.RepeatableRead]);
        cbeIsolationLevel.Properties.Items.Add(keys[IsolationLevel.Serializable]);
    }

    /// <summary>
    /// The instance leaves the shared list only on an explicit dispose (disposing true), not on a
    /// finalizer call.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing == true)
      {
        if (DB2ConnectionControlList.Contains(this) == true)
        {
          DB2ConnectionControlList.Remove(this);
        }
      }

      base.Dispose(disposing);  //called base class dispose
    }

    /// <summary>
    /// Called first by the host: it stores the style and the mediator, loads the editors, and then
    /// notifies listeners so they see the loaded state.
    /// </summary>
    public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
    {
        this.displayStyle = displayStyle;
        connectMediator = connectOptions as DB2ConnectMediator;

        RefreshUI(connectMediator as ConnectMediator);
        
        // When the active client is the data server driver package, the mediator's Database is
        // cleared and its connection type is forced. This happens after RefreshUI has already
        // copied Database into the alias editor.
        if (Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface != null &&
            Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage)
        {
            connectMediator.Database = string.Empty;
            connectMediator.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
        }

        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs e = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(e);
      }

    /// <summary>
    /// Loads nothing at all when the DB2 installation check fails, so the editors keep their
    /// designer defaults.
    /// </summary>
    public override void RefreshUI(ConnectMediator connectOptions)
    {
      if (Quest.Toad.DB2.ProviderCommon.DB2Utils.DB2InstallationOK() == true)
      {
        RefreshUILocal(connectOptions);
      }
    }

    private void RefreshUILocal(ConnectMediator connectOptions)
    {
        if (Quest.Toad.DB2.ProviderCommon.DB2Utils.DB2InstallationOK() == false)
        {
            return;
        }

        // Replaces the shared static mediator; if the argument is not a DB2ConnectMediator this
        // becomes null and the next line throws.
        connectMediator = connectOptions as Quest.Toad.DB2.DB2ConnectMediator;

        if (Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface != null &&
            Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface.InstallationType == DB2InstallationType.DataServerDriverPackage)
        {
            connectMediator.DB2ConnectionType = DB2InstallationType.DataServerDriverPackage;
        }

        // An empty database name falls back to the mediator's HostNameDefault before it is shown
        // in the alias editor.
        if (connectMediator.Database == null || connectMediator.Database.Length == 0)
        {
            connectMediator.Database = connectMediator.HostNameDefault;
        }

        this.editCtrlAlias.Text = connectMediator.Database;

        // Fills every editor from the mediator and refreshes the connection-string preview.
        this.SetCredentials();

        // Focuses the password box in Edit mode, where a stored password may not be shown and must
        // often be typed again.
        if (displayStyle == ConnectionFormStyle.Edit)
        {
            this.ActiveControl = this.editCtrlPassword;
        }
    }

    public override void SaveChanges(ConnectMediator connectOptions)
    {
      if (Quest.Toad.DB2.ProviderCommon.DB2Utils.DB2InstallationOK() == true)
      {
        SaveChangesLocal(connectOptions);
      }
    }

    /// <summary>
    /// Writes the editor values into the target mediator. Database only loses trailing blanks,
    /// while the login is trimmed at both ends.
    /// </summary>
    private void SaveChangesLocal(ConnectMediator connectOptions)
    {
        DB2ConnectMediator connection = connectOptions as DB2ConnectMediator;
        
        connection.Database = this.editCtrlAlias.Text.TrimEnd();
        connection.UserName = this.editCtrlLogin.Text.Trim();

        // special case : in Edit mode, do not save the password unless it's modified
        // password is modified if the user explicitly typed a value, or if passord is empty
        if (passwordModified == true)
        {
          connection.Password = this.editCtrlPassword.Text;
        }


        // An empty or null schema box becomes an empty string, but it is written only if the user
        // changed the schema since the last load.
        string schemaValue = string.Empty;
        if (!string.IsNullOrEmpty(this.editCtrlSchema.Text))
        {
          schemaValue = this.editCtrlSchema.Text.TrimEnd();
        }
        if (schemaModified == true)
        {
            connection.DefaultSchema = schemaValue;
        }

        connection.SessionUser = this.edtSessionUser.Text;
        connection.DefaultPath = this.edtDefaultPath.Text;
        // The degree is normalized into the editor first and then saved: for example "8" becomes
        // "'8'" and "any" becomes "'ANY'". On invalid input the exception is raised after the
        // fields above have already been written to the target.
        if (ValidateDegreeValue(this.edtDegree.Text))
        {
            this.edtDegree.Text = QuoteDegreeValue(this.edtDegree.Text);
            connection.Degree = this.edtDegree.Text;
        }
        else
        {
            throw (new Quest.Toad.Exceptions.InformationException(Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'.")));
        }
        connection.IsolationLevel = cbeIsolationLevel.Text;
        // Radio index 0 means a transaction is used in auto-commit mode; any other index means it
        // is not.
        if (useTransactionRadioGroup.SelectedIndex == 0)
        {
            connection.UseTransactionInAutoCommitMode = true;
        }
        else
        {
            connection.UseTransactionInAutoCommitMode = false;
        }

        connection.LockTimeout = cbeLockTimeout.Text;
    }

    /// <summary>
    /// Returns true for blank input. Otherwise the value passes if it is an integer from 1 to 32767
    /// or the word ANY in any case, after enclosing single quotes are removed. For example "'0'"
    /// becomes "0" and fails the range check, "'any'" passes, and "abc" fails.
    /// </summary>
    private bool ValidateDegreeValue(string value)
    {
        bool retVal = true;
        value = value.Trim();
        if (!string.IsNullOrEmpty(value))
        {
            // A DB2 degree value can be enclosed with '' marks.
            int val;
            string quote = "'";
            if (value.StartsWith(quote) && value.EndsWith(quote))
            {
                // Trim removes every leading and trailing quote character, so "''5''" also reduces
                // to "5".
                value = value.Trim(quote.ToCharArray());
            }
            if (int.TryParse(value, out val))
            {
                if (val < 1 || val > 32767)
                {
                    retVal = false;
                }
            }
            else if (string.Compare(value, "ANY", true) != 0)
            {
                retVal = false;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Trims the value, upper-cases a bare "any" and wraps the value in single quotes unless it
    /// already starts and ends with one. For example " 12 " gives "'12'", "'12'" is unchanged, and
    /// blank input stays empty. An already quoted "'any'" keeps its case, because only the bare
    /// word is compared.
    /// </summary>
    private string QuoteDegreeValue(string degree)
    {
        string retVal = degree.Trim();
        if (!string.IsNullOrEmpty(retVal))
        {
            if (string.Compare(retVal, "any", true) == 0)
            {
                retVal = "ANY";
            }
            if (!retVal.StartsWith("'") || !retVal.EndsWith("'"))
            {
                retVal = "'" + retVal + "'";
            }
        }
        return retVal;
    }

    /// <summary>
    /// U+25CF replaces the '*' mask set by the designer. The configuration assistant button is
    /// enabled only when DB2 is installed and the active client reports a configuration file path.
    /// </summary>
    private void DB2ConnectionControl_Load(object sender, System.EventArgs e)
    {
        editCtrlPassword.Properties.PasswordChar = '\u25CF';

        if (Quest.Toad.DB2.ProviderCommon.DB2Utils.DB2InstallationOK() == false)
        {
            btnCfgAssistant.Enabled = false;
            return;
        }

        if (string.IsNullOrEmpty(Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface.ConfigFilePath))
        {
            btnCfgAssistant.Enabled = false;
        }
        else
        {
            btnCfgAssistant.Enabled = true;
        }
    }

    /// <summary>
    /// Runs on every layout pass and walks up the parent chain. It remembers the nearest
    /// ConnectionPropertiesControl, and on reaching a DatabaseBrowserForm it makes the panel
    /// read-only.
    /// </summary>
    private void DB2ConnectionControl_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
    {
      ConnectionPropertiesControl parent = null;

      Control currControl = this.Parent;

      while (currControl != null)
      {
        DatabaseBrowserForm browserForm = currControl as DatabaseBrowserForm;

        if (parent == null)
        {
          parent = currControl as ConnectionPropertiesControl;
        }

        if (browserForm != null)
        {
          readOnly = true;

          this.SetReadOnly(readOnly);

          break;
        }

        currControl = currControl.Parent;
      }

      // In read-only mode, every PanelControl docked at the bottom of that parent is disabled.
      if (readOnly
        && parent != null)
      {
        System.Windows.Forms.Control.ControlCollection controlColl = parent.Controls;

        foreach (Control control in controlColl)
        {
          if (control is PanelControl
            && control.Dock == DockStyle.Bottom)
          {
            control.Enabled = false;
          }
        }
      }
    }

    /// <summary>
    /// Because it is detached during SetCredentials, this handler runs only for user edits; the
    /// same holds for the host, port, login, password and schema handlers.
    /// </summary>
    private void editCtrlAlias_EditValueChanged(object sender, System.EventArgs e)
    {
        // this is 'database name' in UDB
        connectMediator.Database = this.editCtrlAlias.Text.Trim();
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
        UpdateConnectionStringPanel();
    }

    /// <summary>
    /// The port box is usable only while the host text is not blank. The host is stored as
    /// "host:port" when both are set: host "db1" with port 50000 gives "db1:50000", and port 0
    /// gives just "db1".
    /// </summary>
    private void editCtrlHost_EditValueChanged(object sender, System.EventArgs e)
    {
        spnPort.Enabled = !string.IsNullOrWhiteSpace(editCtrlHost.Text);
        if (string.IsNullOrWhiteSpace(spnPort.Value.ToString()) || spnPort.Value == 0 || string.IsNullOrWhiteSpace(editCtrlHost.Text))
        {
            connectMediator.HostName = this.editCtrlHost.Text.Trim();
        }
        else
        {
            connectMediator.HostName = this.editCtrlHost.Text.Trim() + ":" + spnPort.Value.ToString();
        }
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
        UpdateConnectionStringPanel();
    }

    /// <summary>
    /// Unlike the host handler, this does not check for a blank host, so a blank host with port
    /// 50000 stores ":50000".
    /// </summary>
    private void spnPort_EditValueChanged(object sender, System.EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(spnPort.Value.ToString()) || spnPort.Value == 0)
        {
            connectMediator.HostName = this.editCtrlHost.Text.Trim();
        }
        else
        {
            connectMediator.HostName = this.editCtrlHost.Text.Trim() + ":" + spnPort.Value.ToString();
        }
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
            Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
        UpdateConnectionStringPanel();
    }

    private void editCtrlLogin_EditValueChanged(object sender, System.EventArgs e)
    {
        connectMediator.UserName = this.editCtrlLogin.Text.Trim();
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
        UpdateConnectionStringPanel();
    }

    /// <summary>
    /// The password is stored untrimmed, and the flag makes SaveChangesLocal copy it into the
    /// target mediator.
    /// </summary>
    private void editCtrlPassword_EditValueChanged(object sender, System.EventArgs e)
    {
      connectMediator.Password = this.editCtrlPassword.Text;
      this.passwordModified = true;
      Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
      Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
      base.OnChange(ev);
      UpdateConnectionStringPanel();
    }

    /// <summary>
    /// The schema is trimmed here; the flag lets SaveChangesLocal overwrite the target's
    /// DefaultSchema.
    /// </summary>
    private void editCtrlSchema_EditValueChanged(object sender, System.EventArgs e)
    {
        connectMediator.DefaultSchema = this.editCtrlSchema.Text.Trim();
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
        this.schemaModified = true;
        UpdateConnectionStringPanel();
    }

    /// <summary>
    /// This handler and the degree, session-user, isolation-level and lock-timeout handlers stay
    /// attached while SetCredentials runs. Loading those editors therefore writes their text
    /// straight back into the mediator and raises OnChange. They also do not refresh the
    /// connection-string preview.
    /// </summary>
    private void edtDefaultPath_EditValueChanged(object sender, System.EventArgs e)
    {
        DB2ConnectMediator tempConnectMediator = connectMediator;
        tempConnectMediator.DefaultPath = this.edtDefaultPath.Text;
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
    }

    private void edtDegree_EditValueChanged(object sender, System.EventArgs e)
    {
        DB2ConnectMediator tempConnectMediator = connectMediator;
        // The raw text is stored here; the quoted form reaches the mediator only after Validating
        // rewrites the editor, which fires this handler again.
        tempConnectMediator.Degree = this.edtDegree.Text;
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
    }

    private void edtSessionUser_EditValueChanged(object sender, System.EventArgs e)
    {
        DB2ConnectMediator tempConnectMediator = connectMediator;
        tempConnectMediator.SessionUser = this.edtSessionUser.Text;
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
    }

    private void cbeIsolationLevel_EditValueChanged(object sender, System.EventArgs e)
    {
        DB2ConnectMediator tempConnectMediator = connectMediator;
        // Stores the display text of the drop-down, not a DB2 isolation code.
        tempConnectMediator.IsolationLevel = this.cbeIsolationLevel.Text;
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
    }

    private void cbeLockTimeout_EditValueChanged(object sender, System.EventArgs e)
    {
        DB2ConnectMediator tempConnectMediator = connectMediator;
        tempConnectMediator.LockTimeout = this.cbeLockTimeout.Text;
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs ev = new
        Quest.Toad.ConnectionManager.ConnectionPanelEventArgs(connectMediator as ConnectMediator);
        base.OnChange(ev);
    }

    /// <summary>
    /// Runs the configuration wizard only when a client is active, then reloads the editors from
    /// the shared mediator so any values the wizard wrote become visible.
    /// </summary>
    private void btnCfgAssistant_Click(object sender, System.EventArgs e)
    {
        if (Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface != null)
        {
            DB2ConnectionControlFreeForm.runConfigurationWizard(Quest.Toad.DB2.ProviderCommon.DB2Utils.ActiveDB2Interface);
        }

        RefreshUI (connectMediator);
    }

    /// <summary>
    /// Static, so it writes the first selected entry into the shared static mediator rather than
    /// into a specific panel. The host and port are set only for entries from the databases
    /// section. The password is replaced only when the entry has a non-blank one.
    /// </summary>
    private static void runConfigurationWizard(ClientInfo defaultClient)
    {
        DB2DSDriverConfigWizard wizard = new DB2DSDriverConfigWizard(defaultClient, false);
        wizard.ShowDialog();

        if (wizard.DialogResult == DialogResult.OK)
        {
            List<ConfigFileEntry> results = wizard.GetResults();
            if (results != null && results.Count >= 1)
            {
                connectMediator.Database = results[0].Name;
                // Update other fields only if not an alias.
                if (results[0].SectionType == ConfigSectionType.databases)
                {
                    connectMediator.HostName = results[0].Host + ":" + results[0].Port;
                }
                connectMediator.UserName = results[0].UserId;
                if (!string.IsNullOrWhiteSpace(results[0].PasswordUnhashed))
                {
                    connectMediator.Password = results[0].PasswordUnhashed;
                }

            }
        }
    }

    /// <summary>
    /// Opens the same wizard in import mode and returns the selected entries. It returns null when
    /// the dialog is not confirmed or nothing was selected.
    /// </summary>
    private static List<ConfigFileEntry> runImportWizard(ClientInfo defaultClient)
    {
        DB2DSDriverConfigWizard wizard = new DB2DSDriverConfigWizard(defaultClient, true);

        wizard.ShowDialog();

        if (wizard.DialogResult == DialogResult.OK)
        {
            List<ConfigFileEntry> results = wizard.GetResults();
            if (results != null && results.Count >= 1)
            {
                return results;
            }
        }
        return null;
    }

    /// <summary>
    /// The login-tab handlers are detached first so that filling the editors does not write back
    /// into the mediator or mark the password or schema as modified. They are reattached at the
    /// end.
    /// </summary>
    private void SetCredentials()
    {
        this.editCtrlAlias.EditValueChanged -= this.editCtrlAlias_EditValueChanged;
        this.editCtrlHost.EditValueChanged -= this.editCtrlHost_EditValueChanged;
        this.spnPort.EditValueChanged -= this.spnPort_EditValueChanged;
        this.editCtrlLogin.EditValueChanged -= this.editCtrlLogin_EditValueChanged;
        this.editCtrlPassword.EditValueChanged -= this.editCtrlPassword_EditValueChanged;
        this.editCtrlSchema.EditValueChanged -= this.editCtrlSchema_EditValueChanged;

        //load the host string
        if (!string.IsNullOrWhiteSpace(connectMediator.HostName))
        {
            spnPort.Enabled = true;
            // "h:50000" gives host "h" and port 50000, and a plain "h" leaves the port empty. A
            // value with more than one colon, such as "a:b:c", clears both fields.
            string[] hostNameParts = connectMediator.HostName.Split(':');
            if (hostNameParts.Length == 1)
            {
                editCtrlHost.Text = connectMediator.HostName;
                spnPort.Text = string.Empty;
            }
            else if (hostNameParts.Length == 2)
            {
                editCtrlHost.Text = hostNameParts[0];
                spnPort.Text = hostNameParts[1];
            }
            else
            {
                editCtrlHost.Text = string.Empty;
                spnPort.Text = string.Empty;
            }
        }
        else
        {
            // With no host the port is disabled, but its previous text is left as it was.
            spnPort.Enabled = false;
            editCtrlHost.Text = string.Empty;
        }
        //load the login
        editCtrlLogin.Text = connectMediator.UserName;
        editCtrlLogin.Enabled = true;
        this.lblLogin.Enabled = this.editCtrlLogin.Enabled;

      // The stored password is shown when saving passwords is on, or when the form is creating or
      // cloning a connection. Otherwise the box stays empty.
      passwordModified = false;
      if ((connectMediator.SavePassword == true)
        || (displayStyle == ConnectionFormStyle.Clone)
        || (displayStyle == ConnectionFormStyle.New)
        )
      {
        editCtrlPassword.Text = connectMediator.Password;
      }
      else
      {
        editCtrlPassword.Text = string.Empty;
        // if the password was provided in the *.xml file and we delete or cut the password info from one connection and
        // paste it into another connection, the passwordModified flag should be set.
        if (connectMediator.Password != null && connectMediator.Password.Length > 0)
        {
          passwordModified = true;
        }
      }
      editCtrlPassword.Enabled = true;
      this.lblPassword.Enabled = this.editCtrlPassword.Enabled;

      //load the schema
      this.editCtrlSchema.Enabled = true;
      this.lblSchema.Enabled = this.editCtrlSchema.Enabled;
      this.editCtrlSchema.Text = connectMediator.DefaultSchema;
      schemaModified = false;

      if (!string.IsNullOrEmpty(connectMediator.SessionUser))
      {
        this.edtSessionUser.Text = connectMediator.SessionUser;
      }
      else
      {
        this.edtSessionUser.Text = string.Empty;
      }

      if (!string.IsNullOrEmpty(connectMediator.DefaultPath))
      {
        this.edtDefaultPath.Text = connectMediator.DefaultPath;
      }
      else
      {
        this.edtDefaultPath.Text = string.Empty;
      }

      if (!string.IsNullOrEmpty(connectMediator.Degree))
      {
        this.edtDegree.Text = connectMediator.Degree;
      }
      else
      {
        this.edtDegree.Text = string.Empty;
      }

        // The mediator holds DB2 codes (RR, RS, CS, UR), which are shown as the display names from
        // GetIsolationLevels. Values that GetMediatorLevel does not recognize show as blank.
        if (!string.IsNullOrEmpty(connectMediator.IsolationLevel))
        {
            if (DB2Utils.GetMediatorLevel(connectMediator.IsolationLevel) != IsolationLevel.Unspecified)
            {
                Dictionary<IsolationLevel, string> keys = Quest.Toad.DB2.ProviderCommon.DB2Utils.GetIsolationLevels();
                switch (connectMediator.IsolationLevel)
                {
                    case "RR":
                        this.cbeIsolationLevel.Text = keys[IsolationLevel.Serializable];
                        break;
                    case "RS":
                        this.cbeIsolationLevel.Text = keys[IsolationLevel.RepeatableRead];
                        break;
                    case "CS":
                        this.cbeIsolationLevel.Text = keys[IsolationLevel.ReadCommitted];
                        break;
                    case "UR":
                        this.cbeIsolationLevel.Text = keys[IsolationLevel.ReadUncommitted];
                        break;
                    case "":
                        this.cbeIsolationLevel.Text = "";
                        break;
                    default:
                        if (DB2Utils.GetMediatorLevel(connectMediator.IsolationLevel) != IsolationLevel.Unspecified)
                        {
                            this.cbeIsolationLevel.Text = connectMediator.IsolationLevel;
                        }
                        else
                        {
                            this.cbeIsolationLevel.Text = string.Empty;
                        }
                        break;
                }
            }
            else
            {
                this.cbeIsolationLevel.Text = string.Empty;
            }

        }
        else
        {
            this.cbeIsolationLevel.Text = string.Empty;
        }

      // Mirrors SaveChangesLocal: true selects index 0 and false selects index 1.
      if (connectMediator.UseTransactionInAutoCommitMode)
      {
        this.useTransactionRadioGroup.SelectedIndex = 0;
      }
      else
      {
        this.useTransactionRadioGroup.SelectedIndex = 1;
      }

      if (!string.IsNullOrEmpty(connectMediator.LockTimeout))
      {
        this.cbeLockTimeout.Text = connectMediator.LockTimeout;
      }
      else
      {
        this.cbeLockTimeout.Text = string.Empty;
      }

        // The preview is rebuilt once from the loaded values, because the detached handlers will
        // not do it.
        UpdateConnectionStringPanel();

        this.editCtrlAlias.EditValueChanged += this.editCtrlAlias_EditValueChanged;
        this.editCtrlHost.EditValueChanged += this.editCtrlHost_EditValueChanged;
        this.spnPort.EditValueChanged += this.spnPort_EditValueChanged;
        this.editCtrlLogin.EditValueChanged += this.editCtrlLogin_EditValueChanged;
        this.editCtrlPassword.EditValueChanged += this.editCtrlPassword_EditValueChanged;
        this.editCtrlSchema.EditValueChanged += this.editCtrlSchema_EditValueChanged;
    }

    /// <summary>
    /// Builds the read-only preview from the shared mediator. The real password never appears; a
    /// fixed row of asterisks is shown when one is set. Pooling is off and the timeout comes from
    /// the global settings. The box ends up showing either the connection string or an error text.
    /// </summary>
    private void UpdateConnectionStringPanel()
    {
        string errorMsg = string.Empty;
        IBM.Data.DB2.DB2ConnectionStringBuilder retVal = null;

        try
        {
            //set the host string and fake the password.
            retVal = new IBM.Data.DB2.DB2ConnectionStringBuilder();
            retVal.Database = connectMediator.Database;
            retVal.Server = connectMediator.HostName;
            retVal.Connect_Timeout = Global.Settings.ConnectionTimeout;
            retVal.Pooling = false;
            if (!string.IsNullOrWhiteSpace(connectMediator.UserName)) { retVal.UserID = connectMediator.UserName; }
            if (!string.IsNullOrWhiteSpace(connectMediator.Password)) { retVal.Password = "********"; }
        }
        catch (Exception ex)
        {
            errorMsg = "Error creating connection object: " + ex.Message;
        }

        try
        {
            IsolationLevel iso = DB2Utils.GetMediatorLevel(connectMediator.IsolationLevel);
            // The isolation level is added only when GetMediatorLevel recognizes the stored value,
            // and it uses the IsolationLevel enum name.
            if (IsolationLevel.Unspecified != iso) { retVal.IsolationLevel = iso.ToString(); }
            errorMsg = retVal.ConnectionString;
        }
        catch (Exception ex)
        {
            errorMsg = "Error creating connection string: " + ex.Message;
        }
        editorConnectionString.Text = errorMsg;
    }

    /// <summary>
    /// Cancelling keeps focus in the degree box until the value is valid. On success the box is
    /// rewritten in quoted form, which fires the degree change handler with the normalized text.
    /// </summary>
    private void edtDegree_Validating(object sender, CancelEventArgs e)
    {
        if (ValidateDegreeValue(this.edtDegree.Text) == false)
        {
            e.Cancel = true;
            ConfirmationForm.Show(Confirmations.Toad, ConfirmationButtons.OK, System.Drawing.SystemIcons.Error,
                Global.GetString("Degree value"),
                Global.GetString("Degree value must be an integer between 1 and 32767 inclusive or 'ANY'.")
            );
        }
        else
        {
            this.edtDegree.Text = QuoteDegreeValue(this.edtDegree.Text);
        }
    }

    /// <summary>
    /// Only the listed editors are switched, and the configuration button is hidden. The host,
    /// database and port editors keep their current state.
    /// </summary>
    public void SetReadOnly(bool readOnly)
    {
      if (readOnly)
      {
        btnCfgAssistant.Visible = false;

        this.editCtrlLogin.Properties.ReadOnly = true;
        this.editCtrlPassword.Properties.ReadOnly = true;
        this.editCtrlSchema.Properties.ReadOnly = true;
        this.edtDefaultPath.Properties.ReadOnly = true;
        this.edtDegree.Properties.ReadOnly = true;
        this.edtSessionUser.Properties.ReadOnly = true;
        this.cbeIsolationLevel.Properties.ReadOnly = true;
        this.cbeLockTimeout.Properties.ReadOnly = true;
        this.useTransactionRadioGroup.Properties.ReadOnly = true;
        this.useTransactionRadioGroup.Enabled = false;

      }
      else
      {
        btnCfgAssistant.Visible = true;

        this.editCtrlLogin.Properties.ReadOnly = false;
        this.editCtrlPassword.Properties.ReadOnly = false;
        this.editCtrlSchema.Properties.ReadOnly = false;
        this.edtDefaultPath.Properties.ReadOnly = false;
        this.edtDegree.Properties.ReadOnly = false;
        this.edtSessionUser.Properties.ReadOnly = false;
        this.cbeIsolationLevel.Properties.ReadOnly = false;
        this.cbeLockTimeout.Properties.ReadOnly = false;
        this.useTransactionRadioGroup.Properties.ReadOnly = false;
        this.useTransactionRadioGroup.Enabled = true;
      }
    }

    /// <summary>
    /// Maps a numeric OS code to a short platform name, with several codes sharing one name. Any
    /// code not listed returns an empty string.
    /// </summary>
    public static string xlateOSType(UInt16 OSType)
    {
      string OStype = string.Empty;

      switch (OSType)
      {
        case 3:
        case 5:
        case 15:  // MS 32bit on amd64
          OStype = "WIN";
          break;
        case 4:
          OStype = "AIX";
          break;
        case 6:
        case 30:
        case 31:
        case 32:
          OStype = "HP/UX";
          break;
        case 7:
          OStype = "SUN";
          break;
        case 8:
          OStype = "Z/OS";
          break;
        case 18: //intel
        case 24: //psteries
        case 25: //zseries
        case 26: //x64
        case 27: //x64
        case 28: //x64
        case 29: //x64
          OStype = "LINUX";
          break;
      }

      return OStype;
    }

    /// <summary>
    /// Menu action that regroups DB2 connections. It stops quietly if the sender is not a
    /// ConnectionControl, has no tree, or no DB2 group exists, and it proceeds only after the user
    /// confirms with OK.
    /// </summary>
    public static void BuildQCTree(object sender, ItemClickEventArgs e)
    {
        if (MapValidation.IsAnalystsApp())
        {
          ConfirmationForm.Show(
            Global.GetString("Action not available in {0}.", MapValidation.AnalystAppTitle()),
            new ConfIcon(System.Drawing.SystemIcons.Information),         //  0
            new ConfButtons(ConfirmationButtons.OK),                      //  1
            new ConfCaption(Global.GetString("Toad"))                     //  2
          );
          return;
        }

        ToadTreeList tree = null;
        ConnGroupNode DB2GroupNode;

        ConnectionControl ControlDatabase = sender as ConnectionControl;
        if (ControlDatabase == null)
        {
            return;
        }

        tree = ControlDatabase.ConnectionTree;
        if (tree == null)
        {
            return;
        }

        DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2");
        if (DB2GroupNode == null)
        {
            return;
        }

        System.Windows.Forms.DialogResult result;

        result = ConfirmationForm.Show(
                    Global.GetString("Click OK to show DB2 connections in a hierarchical host/instance tree. This action is not reversible and all current DB2 connection groups will be lost."),
                    new ConfIcon(System.Drawing.SystemIcons.Warning),             //  0
                    new ConfButtons(ConfirmationButtons.OKCancel),                //  1
                    new ConfCaption(Global.GetString("Toad"))                     //  2
        );

        if (result != System.Windows.Forms.DialogResult.OK)
        {
            return;
        }

        DoBuildQCTree(tree, DB2GroupNode);
    }

    /// <summary>
    /// Rebuilds the DB2 group as host groups, each holding instance groups, inside one
    /// BeginUpdate/EndUpdate pair. First every nested group is flattened away. Then the host and
    /// instance names are collected, the groups are created in sorted order, and finally each
    /// connection is moved into its matching group.
    /// </summary>
    public static void DoBuildQCTree(object tree, ConnGroupNode DB2GroupNode)
    {
        ToadTreeList DB2Tree = (ToadTreeList)tree;
        DB2Tree.BeginUpdate();

        ConnGroupNode currChildGroup;
        ConnHostNode connection;

        // first, take the connections off the groups and put them directly under the DB2 group node
        bool foundGroup = true;
        // Removing a group changes the child indices, so the scan starts again after each removal
        // until a full pass finds no group.
        while (foundGroup)
        {
            foundGroup = false;
            for (int i = 0; i < DB2GroupNode.ChildCount; i++)
            {
                currChildGroup = DB2GroupNode.Child(i) as ConnGroupNode;

                if (currChildGroup != null && currChildGroup.IsGroup)
                {
                    RemoveGroup(currChildGroup, DB2GroupNode);
                    foundGroup = true;
                    break;
                }
            }
        }

        List<string> hostNameList = new List<string>();
        Dictionary<string, List<string>> dbNamesPerHost = new Dictionary<string, List<string>>();

        // next, go through the connections. Make a list of hosts and databases.
        for (int i = 0; i < DB2GroupNode.ChildCount; i++)
        {
            ///get child
            connection = DB2GroupNode.Child(i) as ConnHostNode;
            if (connection == null)
            {
                continue;
            }

            DB2ConnectMediator connOpts = connection.ConnectOptions as DB2ConnectMediator;
            if (connOpts == null)
            {
                continue;
            }

            // Hosts are compared ignoring case, and the first spelling seen is kept as the key.
            // For example "Srv1" and later "SRV1" both map to "Srv1".
            string hostName = connOpts.HostName.ToUpperInvariant();

            bool addHost = true;
            foreach (string currHost in hostNameList)
            {
                if (hostName == currHost.ToUpperInvariant())
                {
                    hostName = currHost;
                    addHost = false;
                    break;
                }
            }

            if (addHost)
            {
                hostName = connOpts.HostName;
                hostNameList.Add(hostName);
                dbNamesPerHost.Add(hostName, new List<string>());
            }

            // Instance names are upper-cased and kept once per host. For example "db2inst1" and
            // "DB2INST1" on the same host produce one "DB2INST1" group.
            if (!string.IsNullOrEmpty(connOpts.LUWInstance) && !dbNamesPerHost[hostName].Contains(connOpts.LUWInstance.ToUpperInvariant()))
            {
                dbNamesPerHost[hostName].Add(connOpts.LUWInstance.ToUpperInvariant());
            }
        }

        // add the hosts alphabetically, then the instances
        hostNameList.Sort();
        foreach (string currHost in hostNameList)
        {
            ConnGroupNode hostGroup = DB2GroupNode.AddGroup(currHost, string.Empty);
            Global.ConnHierarchy.SignalAdded(hostGroup);

            List<string> dbNamesList = dbNamesPerHost[currHost];
            dbNamesList.Sort();
            foreach (string currDBName in dbNamesList)
            {
                ConnGroupNode dbGroup = hostGroup.AddGroup(currDBName.ToUpperInvariant(), string.Empty);
                Global.ConnHierarchy.SignalAdded(dbGroup);
            }
        }

        // finally, move the child nodes to their respective groups.
        foundGroup = true;
        // Each move takes a connection out of the DB2 group's direct children, so the scan
        // restarts after each move. It ends when a full pass moves nothing; connections with no
        // matching group stay at the top.
        while (foundGroup)
        {
            foundGroup = false;
            for (int i = 0; i < DB2GroupNode.ChildCount; i++)
            {
                connection = DB2GroupNode.Child(i) as ConnHostNode;
                if (connection == null)
                {
                    continue;
                }

                DB2ConnectMediator connOpts = connection.ConnectOptions as DB2ConnectMediator;
                if (connOpts == null)
                {
                    continue;
                }

                ConnGroupNode dbNode = FindQCGroup(DB2GroupNode, connOpts);
                if (dbNode != null)
                {
                    Global.ConnHierarchy.Move(connection, dbNode, MoveEffect.Move);
                    foundGroup = true;
                    break;
                }
            }
        }

        DB2Tree.EndUpdate();
    }

    /// <summary>
    /// Flattens a group depth-first: connections move up to the DB2 group, nested groups are
    /// processed the same way, and then the emptied group is removed. Because the first child
    /// leaves each time, the loop always reads index 0.
    /// </summary>
    private static void RemoveGroup(ConnGroupNode currGroup, ConnGroupNode DB2Group)
    {
        while (currGroup.ChildCount > 0)
        {
            Node child = currGroup.Child(0);

            if (child is ConnHostNode)
            {
                Global.ConnHierarchy.Move(child, DB2Group, MoveEffect.Move);
            }
            else if (child is ConnGroupNode)
            {
                ConnGroupNode childGroup = child as ConnGroupNode;

                if (childGroup.IsGroup)
                {
                    RemoveGroup(child as ConnGroupNode, DB2Group);
                }
            }
        }

        Global.ConnHierarchy.Remove(currGroup);
    }

    /// <summary>
    /// Finds the host group whose name matches ignoring case, then the instance group under it that
    /// matches the upper-cased instance. It returns the host group itself when there is no instance
    /// or no matching instance group, and null when no host group matches.
    /// </summary>
    private static ConnGroupNode FindQCGroup(ConnGroupNode DB2GroupNode, DB2ConnectMediator mediator)
    {
        ConnGroupNode dbNode = null;
        ConnGroupNode hostGroup = null;
        ConnGroupNode currGroup;

        string hostName = mediator.HostName.ToUpperInvariant();
        for (int i = 0; i < DB2GroupNode.ChildCount; i++)
        {
            currGroup = DB2GroupNode.Child(i) as ConnGroupNode;

            if (currGroup != null && hostName == currGroup.Name.ToUpperInvariant())
            {
                hostGroup = currGroup;
                dbNode = currGroup;
                break;
            }
        }

        if (!string.IsNullOrEmpty(mediator.LUWInstance) && hostGroup != null)
        {
            for (int i = 0; i < hostGroup.ChildCount; i++)
            {
                currGroup = hostGroup.Child(i) as ConnGroupNode;

                if (currGroup != null && currGroup.Name == mediator.LUWInstance.ToUpperInvariant())
                {
                    dbNode = currGroup;
                    break;
                }
            }
        }
        return dbNode;
    }

    /// <summary>
    /// Menu action that imports connections. It has the same sender, tree and DB2-group checks as
    /// BuildQCTree, then creates one connection per wizard entry whose name is not already used as
    /// a database anywhere under the DB2 group, and reports how many were added.
    /// </summary>
    public static void ImportDB2Connections(object sender, ItemClickEventArgs e)
    {
        ToadTreeList tree = null;
        ConnGroupNode DB2GroupNode;

        ConnectionControl ControlDatabase = sender as ConnectionControl;
        if (ControlDatabase == null)
        {
            return;
        }

        tree = ControlDatabase.ConnectionTree;
        if (tree == null)
        {
            return;
        }

        DB2GroupNode = Global.ConnHierarchy.FindGroup("DB2", "DB2");
        if (DB2GroupNode == null)
        {
            return;
        }

        List<ConfigFileEntry> configEntries = null;
        if (DB2Utils.ActiveDB2Interface != null)
        {
            configEntries = runImportWizard(DB2Utils.ActiveDB2Interface);
        }
        if (configEntries == null || configEntries.Count < 1)
        {
            return;
        }

        tree.BeginUpdate();

        int connectionCount = 0;
        foreach (ConfigFileEntry entry in configEntries)
        {
            string currName = entry.Name.Trim();
            string currHost = string.Empty;

            // Only entries from the databases section carry a host and port; other entries get an
            // empty host name.
            if (entry.SectionType == ConfigSectionType.databases)
            {
                currHost = entry.HostAndPort.Trim();
            }

            bool foundEntry = FindDatabase(DB2GroupNode, currName);

            if (!foundEntry)
            {
                //create the connection
                DB2ConnectMediator newMediator = new DB2ConnectMediator();
                newMediator.Name = currName;
                newMediator.Database = currName;
                newMediator.HostName = currHost;

                // The new connection is added directly under the DB2 group and announced to the
                // hierarchy so the tree shows it.
                ConnHostNode ncn = new ConnHostNode(newMediator as ConnectMediator);

                //add the Host node to the DB2 group node
                DB2GroupNode.Add(ncn);
                Global.ConnHierarchy.SignalAdded(ncn);
                connectionCount++;
            }
        }

        tree.EndUpdate();

        string message;

        if (connectionCount > 0)
        {
            message = string.Format(Global.GetString("{0} new DB2 connections added."), connectionCount);
        }
        else
        {
            message = Global.GetString("No new DB2 connections found.");
        }
        ConfirmationForm.Show(
                message,
                new ConfIcon(System.Drawing.SystemIcons.Information),            //  0
                new ConfButtons(ConfirmationButtons.OK),                      //  1
                new ConfCaption(Global.GetString("Toad"))                     //  2
            );
    }

    /// <summary>
    /// Searches the group depth-first and stops at the first connection whose database equals the
    /// name exactly, including case.
    /// </summary>
    private static bool FindDatabase(ConnGroupNode groupNode, string dbname)
    {
        ConnGroupNode currNode;
        ConnHostNode hostNode;

        bool foundEntry = false;
        for (int i = 0; i < groupNode.ChildCount; i++)
        {
            if ((currNode = groupNode.Child(i) as ConnGroupNode) != null)
            {
                foundEntry = FindDatabase(currNode, dbname);
            }
            else if ((hostNode = groupNode.Child(i) as ConnHostNode) != null)
            {
                foundEntry = dbname == hostNode.ConnectOptions.Database;
            }
            if (foundEntry)
            {
                break;
            }
        }
        return foundEntry;
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DB2ConnectionControlFreeForm));
            this.editCtrlPassword = new DevExpress.XtraEditors.TextEdit();
            this.lblPassword = new DevExpress.XtraEditors.LabelControl();
            this.lblLogin = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlLogin = new DevExpress.XtraEditors.TextEdit();
            this.btnCfgAssistant = new DevExpress.XtraEditors.SimpleButton();
            this.lblSchema = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlSchema = new DevExpress.XtraEditors.TextEdit();
            this.loginTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.lblPort = new DevExpress.XtraEditors.LabelControl();
            this.lblDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlHost = new DevExpress.XtraEditors.TextEdit();
            this.lblDatabaseHost = new DevExpress.XtraEditors.LabelControl();
            this.editCtrlAlias = new DevExpress.XtraEditors.TextEdit();
            this.gbxConnInfo = new DevExpress.XtraEditors.GroupControl();
            this.editorConnectionString = new DevExpress.XtraEditors.MemoEdit();
            this.spnPort = new DevExpress.XtraEditors.SpinEdit();
            this.tabAdvanced = new DevExpress.XtraTab.XtraTabPage();
            this.useTransactionRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.cbeIsolationLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grpLUWOnly = new DevExpress.XtraEditors.GroupControl();
            this.cbeLockTimeout = new DevExpress.XtraEditors.ComboBoxEdit();
            this.edtSessionUser = new DevExpress.XtraEditors.TextEdit();
            this.lblUser = new DevExpress.XtraEditors.LabelControl();
            this.lblLockTimeout = new DevExpress.XtraEditors.LabelControl();
            this.edtDegree = new DevExpress.XtraEditors.TextEdit();
            this.commitModeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.lblIsolationLevel = new DevExpress.XtraEditors.LabelControl();
            this.lblDegree = new DevExpress.XtraEditors.LabelControl();
            this.edtDefaultPath = new DevExpress.XtraEditors.TextEdit();
            this.lblDefaultPath = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlSchema.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTabControl)).BeginInit();
            this.loginTabControl.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlHost.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlAlias.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).BeginInit();
            this.gbxConnInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editorConnectionString.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPort.Properties)).BeginInit();
            this.tabAdvanced.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useTransactionRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLUWOnly)).BeginInit();
            this.grpLUWOnly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultPath.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editCtrlPassword
            // 
            resources.ApplyResources(this.editCtrlPassword, "editCtrlPassword");
            this.helpTopicProvider.SetHelpFile(this.editCtrlPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlPassword, "");
            this.editCtrlPassword.Name = "editCtrlPassword";
            this.editCtrlPassword.Properties.PasswordChar = '*';
            this.editCtrlPassword.EditValueChanged += new System.EventHandler(this.editCtrlPassword_EditValueChanged);
            // 
            // lblPassword
            // 
            this.helpTopicProvider.SetHelpFile(this.lblPassword, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPassword, "");
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblLogin
            // 
            this.helpTopicProvider.SetHelpFile(this.lblLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLogin, "");
            resources.ApplyResources(this.lblLogin, "lblLogin");
            this.lblLogin.Name = "lblLogin";
            // 
            // editCtrlLogin
            // 
            resources.ApplyResources(this.editCtrlLogin, "editCtrlLogin");
            this.helpTopicProvider.SetHelpFile(this.editCtrlLogin, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlLogin, "");
            this.editCtrlLogin.Name = "editCtrlLogin";
            this.editCtrlLogin.EditValueChanged += new System.EventHandler(this.editCtrlLogin_EditValueChanged);
            // 
            // btnCfgAssistant
            // 
            resources.ApplyResources(this.btnCfgAssistant, "btnCfgAssistant");
            this.globalImageListManager.SetGlobalImages(this.btnCfgAssistant, new string[] {
            "ImageList"});
            this.helpTopicProvider.SetHelpFile(this.btnCfgAssistant, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCfgAssistant, "");
            this.btnCfgAssistant.ImageIndex = 283;
            this.btnCfgAssistant.Name = "btnCfgAssistant";
            this.btnCfgAssistant.Click += new System.EventHandler(this.btnCfgAssistant_Click);
            // 
            // lblSchema
            // 
            this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
            resources.ApplyResources(this.lblSchema, "lblSchema");
            this.lblSchema.Name = "lblSchema";
            // 
            // editCtrlSchema
            // 
            resources.ApplyResources(this.editCtrlSchema, "editCtrlSchema");
            this.helpTopicProvider.SetHelpFile(this.editCtrlSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlSchema, "");
            this.editCtrlSchema.Name = "editCtrlSchema";
            this.editCtrlSchema.EditValueChanged += new System.EventHandler(this.editCtrlSchema_EditValueChanged);
            // 
            // loginTabControl
            // 
            resources.ApplyResources(this.loginTabControl, "loginTabControl");
            this.globalImageListManager.SetGlobalImages(this.loginTabControl, null);
            this.helpTopicProvider.SetHelpFile(this.loginTabControl, "");
            this.helpTopicProvider.SetHelpTopic(this.loginTabControl, "");
            this.loginTabControl.Name = "loginTabControl";
            this.loginTabControl.SelectedTabPage = this.xtraTabPage1;
            this.loginTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.tabAdvanced});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.lblPort);
            this.xtraTabPage1.Controls.Add(this.lblDatabaseName);
            this.xtraTabPage1.Controls.Add(this.editCtrlHost);
            this.xtraTabPage1.Controls.Add(this.lblDatabaseHost);
            this.xtraTabPage1.Controls.Add(this.editCtrlAlias);
            this.xtraTabPage1.Controls.Add(this.gbxConnInfo);
            this.xtraTabPage1.Controls.Add(this.btnCfgAssistant);
            this.xtraTabPage1.Controls.Add(this.editCtrlSchema);
            this.xtraTabPage1.Controls.Add(this.editCtrlLogin);
            this.xtraTabPage1.Controls.Add(this.lblSchema);
            this.xtraTabPage1.Controls.Add(this.editCtrlPassword);
            this.xtraTabPage1.Controls.Add(this.lblLogin);
            this.xtraTabPage1.Controls.Add(this.lblPassword);
            this.xtraTabPage1.Controls.Add(this.spnPort);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage1, "");
            this.xtraTabPage1.Name = "xtraTabPage1";
            resources.ApplyResources(this.xtraTabPage1, "xtraTabPage1");
            // 
            // lblPort
            // 
            this.helpTopicProvider.SetHelpFile(this.lblPort, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPort, "");
            resources.ApplyResources(this.lblPort, "lblPort");
            this.lblPort.Name = "lblPort";
            // 
            // lblDatabaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseName, "");
            resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
            this.lblDatabaseName.Name = "lblDatabaseName";
            // 
            // editCtrlHost
            // 
            resources.ApplyResources(this.editCtrlHost, "editCtrlHost");
            this.helpTopicProvider.SetHelpFile(this.editCtrlHost, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlHost, "");
            this.editCtrlHost.Name = "editCtrlHost";
            this.editCtrlHost.EditValueChanged += new System.EventHandler(this.editCtrlHost_EditValueChanged);
            // 
            // lblDatabaseHost
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDatabaseHost, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDatabaseHost, "");
            resources.ApplyResources(this.lblDatabaseHost, "lblDatabaseHost");
            this.lblDatabaseHost.Name = "lblDatabaseHost";
            // 
            // editCtrlAlias
            // 
            resources.ApplyResources(this.editCtrlAlias, "editCtrlAlias");
            this.helpTopicProvider.SetHelpFile(this.editCtrlAlias, "");
            this.helpTopicProvider.SetHelpTopic(this.editCtrlAlias, "");
            this.editCtrlAlias.Name = "editCtrlAlias";
            this.editCtrlAlias.EditValueChanged += new System.EventHandler(this.editCtrlAlias_EditValueChanged);
            // 
            // gbxConnInfo
            // 
            resources.ApplyResources(this.gbxConnInfo, "gbxConnInfo");
            this.gbxConnInfo.Controls.Add(this.editorConnectionString);
            this.helpTopicProvider.SetHelpFile(this.gbxConnInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.gbxConnInfo, "");
            this.gbxConnInfo.Name = "gbxConnInfo";
            // 
            // editorConnectionString
            // 
            resources.ApplyResources(this.editorConnectionString, "editorConnectionString");
            this.helpTopicProvider.SetHelpFile(this.editorConnectionString, "");
            this.helpTopicProvider.SetHelpTopic(this.editorConnectionString, "");
            this.editorConnectionString.Name = "editorConnectionString";
            this.editorConnectionString.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("editorConnectionString.Properties.Appearance.Font")));
            this.editorConnectionString.Properties.Appearance.Options.UseFont = true;
            this.editorConnectionString.Properties.ReadOnly = true;
            // 
            // spnPort
            // 
            resources.ApplyResources(this.spnPort, "spnPort");
            this.helpTopicProvider.SetHelpFile(this.spnPort, "");
            this.helpTopicProvider.SetHelpTopic(this.spnPort, "");
            this.spnPort.Name = "spnPort";
            this.spnPort.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("spnPort.Properties.Buttons"))))});
            this.spnPort.Properties.IsFloatValue = false;
            this.spnPort.Properties.Mask.EditMask = resources.GetString("spnPort.Properties.Mask.EditMask");
            this.spnPort.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("spnPort.Properties.Mask.MaskType")));
            this.spnPort.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.spnPort.EditValueChanged += new System.EventHandler(this.spnPort_EditValueChanged);
            // 
            // tabAdvanced
            // 
            this.tabAdvanced.Controls.Add(this.useTransactionRadioGroup);
            this.tabAdvanced.Controls.Add(this.cbeIsolationLevel);
            this.tabAdvanced.Controls.Add(this.grpLUWOnly);
            this.tabAdvanced.Controls.Add(this.edtDegree);
            this.tabAdvanced.Controls.Add(this.commitModeLabelControl);
            this.tabAdvanced.Controls.Add(this.lblIsolationLevel);
            this.tabAdvanced.Controls.Add(this.lblDegree);
            this.tabAdvanced.Controls.Add(this.edtDefaultPath);
            this.tabAdvanced.Controls.Add(this.lblDefaultPath);
            this.helpTopicProvider.SetHelpFile(this.tabAdvanced, "");
            this.helpTopicProvider.SetHelpTopic(this.tabAdvanced, "");
            this.tabAdvanced.Name = "tabAdvanced";
            resources.ApplyResources(this.tabAdvanced, "tabAdvanced");
            // 
            // useTransactionRadioGroup
            // 
            resources.ApplyResources(this.useTransactionRadioGroup, "useTransactionRadioGroup");
            this.helpTopicProvider.SetHelpFile(this.useTransactionRadioGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.useTransactionRadioGroup, "");
            this.useTransactionRadioGroup.Name = "useTransactionRadioGroup";
            this.useTransactionRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("useTransactionRadioGroup.Properties.Appearance.BackColor")));
            this.useTransactionRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.useTransactionRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("useTransactionRadioGroup.Properties.Items"), resources.GetString("useTransactionRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("useTransactionRadioGroup.Properties.Items2"), resources.GetString("useTransactionRadioGroup.Properties.Items3"))});
            // 
            // cbeIsolationLevel
            // 
            resources.ApplyResources(this.cbeIsolationLevel, "cbeIsolationLevel");
            this.helpTopicProvider.SetHelpFile(this.cbeIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeIsolationLevel, "");
            this.cbeIsolationLevel.Name = "cbeIsolationLevel";
            this.cbeIsolationLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeIsolationLevel.Properties.Buttons"))))});
            this.cbeIsolationLevel.Properties.DropDownRows = 12;
            this.cbeIsolationLevel.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cbeIsolationLevel.EditValueChanged += new System.EventHandler(this.cbeIsolationLevel_EditValueChanged);
            // 
            // grpLUWOnly
            // 
            resources.ApplyResources(this.grpLUWOnly, "grpLUWOnly");
            this.grpLUWOnly.Controls.Add(this.cbeLockTimeout);
            this.grpLUWOnly.Controls.Add(this.edtSessionUser);
            this.grpLUWOnly.Controls.Add(this.lblUser);
            this.grpLUWOnly.Controls.Add(this.lblLockTimeout);
            this.helpTopicProvider.SetHelpFile(this.grpLUWOnly, "");
            this.helpTopicProvider.SetHelpTopic(this.grpLUWOnly, "");
            this.grpLUWOnly.Name = "grpLUWOnly";
            this.grpLUWOnly.TabStop = true;
            // 
            // cbeLockTimeout
            // 
            resources.ApplyResources(this.cbeLockTimeout, "cbeLockTimeout");
            this.helpTopicProvider.SetHelpFile(this.cbeLockTimeout, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeLockTimeout, "");
            this.cbeLockTimeout.Name = "cbeLockTimeout";
            this.cbeLockTimeout.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeLockTimeout.Properties.Buttons"))))});
            this.cbeLockTimeout.Properties.DropDownRows = 12;
            this.cbeLockTimeout.Properties.Items.AddRange(new object[] {
            resources.GetString("cbeLockTimeout.Properties.Items"),
            resources.GetString("cbeLockTimeout.Properties.Items1"),
            resources.GetString("cbeLockTimeout.Properties.Items2"),
            resources.GetString("cbeLockTimeout.Properties.Items3")});
            this.cbeLockTimeout.EditValueChanged += new System.EventHandler(this.cbeLockTimeout_EditValueChanged);
            // 
            // edtSessionUser
            // 
            resources.ApplyResources(this.edtSessionUser, "edtSessionUser");
            this.helpTopicProvider.SetHelpFile(this.edtSessionUser, "");
            this.helpTopicProvider.SetHelpTopic(this.edtSessionUser, "");
            this.edtSessionUser.Name = "edtSessionUser";
            this.edtSessionUser.EditValueChanged += new System.EventHandler(this.edtSessionUser_EditValueChanged);
            // 
            // lblUser
            // 
            this.helpTopicProvider.SetHelpFile(this.lblUser, "");
            this.helpTopicProvider.SetHelpTopic(this.lblUser, "");
            resources.ApplyResources(this.lblUser, "lblUser");
            this.lblUser.Name = "lblUser";
            // 
            // lblLockTimeout
            // 
            this.helpTopicProvider.SetHelpFile(this.lblLockTimeout, "");
            this.helpTopicProvider.SetHelpTopic(this.lblLockTimeout, "");
            resources.ApplyResources(this.lblLockTimeout, "lblLockTimeout");
            this.lblLockTimeout.Name = "lblLockTimeout";
            // 
            // edtDegree
            // 
            resources.ApplyResources(this.edtDegree, "edtDegree");
            this.helpTopicProvider.SetHelpFile(this.edtDegree, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDegree, "");
            this.edtDegree.Name = "edtDegree";
            this.edtDegree.EditValueChanged += new System.EventHandler(this.edtDegree_EditValueChanged);
            this.edtDegree.Validating += new System.ComponentModel.CancelEventHandler(this.edtDegree_Validating);
            // 
            // commitModeLabelControl
            // 
            this.helpTopicProvider.SetHelpFile(this.commitModeLabelControl, "");
            this.helpTopicProvider.SetHelpTopic(this.commitModeLabelControl, "");
            resources.ApplyResources(this.commitModeLabelControl, "commitModeLabelControl");
            this.commitModeLabelControl.Name = "commitModeLabelControl";
            // 
            // lblIsolationLevel
            // 
            this.helpTopicProvider.SetHelpFile(this.lblIsolationLevel, "");
            this.helpTopicProvider.SetHelpTopic(this.lblIsolationLevel, "");
            resources.ApplyResources(this.lblIsolationLevel, "lblIsolationLevel");
            this.lblIsolationLevel.Name = "lblIsolationLevel";
            // 
            // lblDegree
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDegree, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDegree, "");
            resources.ApplyResources(this.lblDegree, "lblDegree");
            this.lblDegree.Name = "lblDegree";
            // 
            // edtDefaultPath
            // 
            resources.ApplyResources(this.edtDefaultPath, "edtDefaultPath");
            this.helpTopicProvider.SetHelpFile(this.edtDefaultPath, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDefaultPath, "");
            this.edtDefaultPath.Name = "edtDefaultPath";
            this.edtDefaultPath.EditValueChanged += new System.EventHandler(this.edtDefaultPath_EditValueChanged);
            // 
            // lblDefaultPath
            // 
            this.helpTopicProvider.SetHelpFile(this.lblDefaultPath, "");
            this.helpTopicProvider.SetHelpTopic(this.lblDefaultPath, "");
            resources.ApplyResources(this.lblDefaultPath, "lblDefaultPath");
            this.lblDefaultPath.Name = "lblDefaultPath";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.loginTabControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DB2ConnectionControl_DSD";
            this.Load += new System.EventHandler(this.DB2ConnectionControl_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.DB2ConnectionControl_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlLogin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlSchema.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginTabControl)).EndInit();
            this.loginTabControl.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlHost.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editCtrlAlias.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxConnInfo)).EndInit();
            this.gbxConnInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.editorConnectionString.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPort.Properties)).EndInit();
            this.tabAdvanced.ResumeLayout(false);
            this.tabAdvanced.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useTransactionRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeIsolationLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLUWOnly)).EndInit();
            this.grpLUWOnly.ResumeLayout(false);
            this.grpLUWOnly.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeLockTimeout.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSessionUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDegree.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDefaultPath.Properties)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion
  }
}
