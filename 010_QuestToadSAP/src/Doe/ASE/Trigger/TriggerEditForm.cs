/*
 * Provides the editor form for a single Sybase ASE trigger: its name, database, owner, target
 * table or view, firing actions, body and order. It then turns those into a create script, or a
 * drop-and-recreate script when altering. Initialize fills the database, table and owner lists.
 * When altering or creating from an existing trigger, it parses the stored source with a regex and
 * records the original actions, body and order. The checkboxes keep _triggerTypes current through
 * updateTriggerTypes. GetScript validates with CheckForErrors, and on alter emits SQL only when
 * IsTriggerChanged finds a difference from those recorded originals. The static AlterTriggers
 * helpers run an enable or disable statement for each trigger and show one summary of the results.
 */
namespace Quest.Toad.SAP.Doe.ASE.Trigger
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Windows.Forms;
  using Quest.Toad.Db;
  using Quest.Toad.Doe;
  using Quest.Toad.Doe.Base;
  using Quest.Toad.Editor;
  using Quest.Toad.Gui.Confirmations;
  using Quest.Toad.Notification;
  using Quest.Toad.SAP.Doe.Base.Controls;
  using Quest.Toad.SAP.SQL;
  using Quest.Toad.SAP.Trl.ASE.Database;
  using Quest.Toad.SAP.Trl.ASE.Table;
  using Quest.Toad.SAP.Trl.ASE.Trigger;
  using Quest.Toad.SAP.Trl.ASE.User;
  using Quest.Toad.SAP.Trl.ASE.View;
  using Quest.Toad.Trl;
  using Quest.Toad.Util;

  /// <summary>
  /// TriggerEditForm
  /// will use a Sybase connection
  /// </summary>
  public sealed class TriggerEditForm : SybaseBaseDoeForm
  {
    private DoePageControl doeGeneral;
    /// <summary>
    /// Indexes into cbForInstead's two items: 0 is treated as a for trigger on a table and 1 as an
    /// instead-of trigger on a view.
    /// </summary>
    private const int TRIGGER_TYPE_FOR = 0;
    private const int TRIGGER_TYPE_INSTEADOF = 1;
    /// <summary>
    /// Action list as captured from the existing source, e.g. "insert, update"; set only when
    /// Initialize parses a source and compared against _triggerTypes in IsTriggerChanged.
    /// </summary>
    private string _originalTriggerTypes;
    /// <summary>
    /// Comma-joined action list such as "insert,delete", rebuilt by updateTriggerTypes on every
    /// checkbox change and passed straight to CreateTrigger.
    /// </summary>
    private string _triggerTypes;
    /// <summary>
    /// Trigger body (text after "as") as first loaded, used to detect edits to the body.
    /// </summary>
    private string _originalTriggerScript;
    /// <summary>
    /// Order value as first loaded from the trigger, used to detect a changed order.
    /// </summary>
    private int originalOrder;
    private Quest.Toad.Controls.ToadLabel queryLabel;
    private Quest.Toad.Editor.EditorControl triggerEditControl;
    private TrlListComboBoxWithOwnerPrefix tableCombo;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraEditors.CheckEdit ceUpdate;
    private DevExpress.XtraEditors.LabelControl labelControl2;
    private DevExpress.XtraEditors.CheckEdit ceInsert;
    private DevExpress.XtraEditors.CheckEdit ceDelete;
    private TrlListComboBox cbDatabase;
    private DevExpress.XtraEditors.TextEdit teName;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private TrlListComboBox trlListComboBoxTriggerOwner;
    private DevExpress.XtraEditors.LabelControl labelControl5;
    private DevExpress.XtraEditors.PanelControl orderControl;
    private DevExpress.XtraEditors.LabelControl labelControl6;
    private DevExpress.XtraEditors.SpinEdit orderNumber;
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.ComboBoxEdit cbForInstead;
    /// <summary>
    ///   Initializes a new instance of the TriggerEditForm class
    /// </summary>
    public TriggerEditForm()
    {
      this.InitializeComponent();
      // Sets DatabaseType to the localized "Trigger" string.
      DatabaseType = Global.GetString("Trigger");
    }

    /// <summary>
    /// SetInsertAction
    /// </summary>
    /// <param name="b"> b </param>
    public void SetInsertAction(bool b)
    {
      ceInsert.Checked = b;
      // Rebuilds _triggerTypes directly, so it matches the checkboxes without depending on the
      // CheckedChanged handler firing.
      this.updateTriggerTypes(null, null);
    }

    /// <summary>
    /// SetUpdateAction
    /// </summary>
    /// <param name="b"> b </param>
    public void SetUpdateAction(bool b)
    {
      ceUpdate.Checked = b;
      this.updateTriggerTypes(null, null);
    }

    /// <summary>
    /// SetDeleteAction
    /// </summary>
    /// <param name="b"> b </param>
    public void SetDeleteAction(bool b)
    {
      ceDelete.Checked = b;
      this.updateTriggerTypes(null, null);
    }

    /// <summary>
    /// Adds one ScriptError per failed check; the checks are independent, so several errors can be
    /// reported at once, each pointing at the general page and the control to focus.
    /// </summary>
    private void CheckForErrors(ScriptInfo script)
    {
      // Check to see if the trigger name is blank.
      if (string.IsNullOrEmpty(teName.Text))
      {
        ScriptError se = new ScriptError(Global.GetString("Missing trigger name"), Global.GetString("You need to enter a trigger name"), doeGeneral, teName, null);
        script.Errors.Add(se);
      }

      // Check to see if the trigger sql is blank.
      if (string.IsNullOrEmpty(triggerEditControl.Editor.Text))
      {
        ScriptError se = new ScriptError(Global.GetString("Missing trigger SQL"), Global.GetString("You need to enter a trigger SQL"), doeGeneral, triggerEditControl, null);
        script.Errors.Add(se);
      }

      // Check to see if a table or view has been selected.
      if (tableCombo.SelectedItem == null)
      {
        ScriptError se = new ScriptError(Global.GetString("Missing trigger table"), Global.GetString("You need to select a table or view"), doeGeneral, tableCombo, null);
        script.Errors.Add(se);
      }

      // Check to see if the trigger update, insert or delete has been checked.
      if (!ceInsert.Checked && !ceUpdate.Checked && !ceDelete.Checked)
      {
        // With no action chosen, the error is attached to ceInsert as the control to focus.
        ScriptError se = new ScriptError(Global.GetString("Missing trigger action"), Global.GetString("You need to select a trigger action"), doeGeneral, ceInsert, null);
        script.Errors.Add(se);
      }
    }

    /// <summary>
    /// When switching between TriggerEditForm and ViewEditForm, we need to display the tables or the views
    /// </summary>
    private void FillTableComboList()
    {
      // Instead-of is honored only when the server supports it; otherwise the list always shows
      // tables. Order is disabled for views and enabled for tables.
      if (IsInsteadOfEnabled && cbForInstead.SelectedIndex == TRIGGER_TYPE_INSTEADOF)
      {
        // use the view
        tableCombo.Trl = new ViewListTrl(cbDatabase.Text, this.Trl.Connection);
        this.orderNumber.Enabled = false;
      }
      else
      {
        //use the table
        tableCombo.Trl = new TableListTrl(cbDatabase.Text, this.Trl.Connection);
        this.orderNumber.Enabled = true;
      }
    }

    /// <summary>
    /// Example: a 15.0.1 server gives false, so the for/instead-of combo stays hidden and every
    /// trigger is treated as a for trigger.
    /// </summary>
    private bool IsInsteadOfEnabled => this.Connection.Version >= new DatabaseVersion(15, 0, 2);

    /// <summary>
    /// Initialize
    /// </summary>
    protected override void Initialize()
    {
      // Skips all connection work when the form is opened in the designer.
      if (!Global.InDesignMode)
      {
        // The handler is detached while the database is chosen programmatically and run once
        // explicitly; it is reattached only after the owner combo is filled.
        cbDatabase.SelectedIndexChanged -= new EventHandler(nameControl_DatabaseChanged);
        cbDatabase.Trl = new DatabaseListTrl(this.Trl.Connection);
        cbDatabase.SelectItemByName(this.Trl.Parser.Schema);
        nameControl_DatabaseChanged(null, null);

        triggerEditControl.Connection = this.Trl.Connection;
        triggerEditControl.SelectedDatabase = this.Trl.Parser.Schema;

        // The order panel appears only on servers with major version 16 or higher.
        orderControl.Visible = this.Trl.Connection.Version.Major >= 16; // Ase 16.0 or higher Schema changes

        // t is the Trl behind the selected database item; it scopes the table and view lists and
        // the current-user lookup below.
        ITrl t = (ITrl)((DevExpress.XtraEditors.Controls.ComboBoxItem)cbDatabase.SelectedItem).Value;
        if (this.IsAlter || this.IsCreateLike)
        {
          TriggerTrl trigger = this.Trl as TriggerTrl;

          // Create-like copies everything from the source trigger except the name, which is left
          // blank.
          teName.Text = this.IsCreateLike ? string.Empty : this.Trl.Name;
          cbDatabase.SelectItemByName(this.Trl.Parser.Schema);

          // Databinding, fill the GUI with the database values. Hydrate the GUI. Populate with data from database.
          // Sybase can handle two types of triggers: "for" and "instead of" - for tables and views respectively
          // To modify the trigger we will need to determine the type of the trigger (after instead of) and hydrate the correct combobox.
          // If it is "for" trigger then check for insert or delete or update. The parser class wont differentiate between "for" and "instead of", so we will need to parse it again here.
          // split up the trigger statement from the define statement
          if (this.Trl is ITrlSource)
          {
            //trigger script
            string statement = ((ITrlSource)this.Trl).Source;

            // purpose captures "for" or "instead of"; types captures a run of insert/update/delete
            // words, each followed by non-word characters; an optional order clause is skipped;
            // as_statement starts at "as". Example: "... on t for insert, update as begin end"
            // gives purpose "for", types "insert, update" after Trim, as_statement "as begin end".
            Regex r = new Regex(@"\b(?<purpose>for|instead\s+of)\b\W+(?<types>(?:\binsert\b\W+|\bupdate\b\W+|\bdelete\b\W+)+)(\W*order\W*\d+\W*){0,1}(?<as_statement>\bas\b[^$]*)[^$]*", RegexOptions.IgnoreCase);

            MatchCollection matchCollection = r.Matches(statement);
            string defineStatement = string.Empty;
            string purpose = string.Empty;

            // Each match overwrites the captured values, so the last match in the source wins.
            foreach (Match m in matchCollection)
            {
              purpose = m.Groups["purpose"].ToString().ToLowerInvariant();
              _triggerTypes = m.Groups["types"].ToString().Trim();
              _originalTriggerTypes = _triggerTypes;
              defineStatement = m.Groups["as_statement"].ToString().Trim();
            }

            // Any purpose other than "for", including the empty string left when nothing matched,
            // takes the instead-of branch.
            if (purpose == "for")
            {
              this.cbForInstead.SelectedIndex = TRIGGER_TYPE_FOR;

              // set the tableCombo using SelectItemByName. Prefix the owner.
              this.tableCombo.Trl = new TableListTrl(t.Name, t.Connection);
              // The item is selected as "owner.name", e.g. "dbo.orders", matching the
              // owner-prefixed text of tableCombo items.
              this.tableCombo.SelectItemByName(string.Format("{0}.{1}", trigger.TriggerData.TableOwner, this.Trl.Parser.Extra[2]));
            }
            else
            {
              this.cbForInstead.SelectedIndex = TRIGGER_TYPE_INSTEADOF;
              //set the tableCombo using SelectItemByName. Prefix the owner.
              this.tableCombo.Trl = new ViewListTrl(t.Name, t.Connection);
              this.tableCombo.SelectItemByName(string.Format("{0}.{1}", trigger.TriggerData.TableOwner, this.Trl.Parser.Extra[2]));
            }

            // A token sets its checkbox only when it equals an action word exactly after trimming,
            // e.g. " update" in "insert, update".
            string[] tokens = this._triggerTypes.Split(',');
            foreach (string token in tokens)
            {
              if (token.Trim().Equals("insert", StringComparison.InvariantCultureIgnoreCase))
              {
                ceInsert.Checked = true;
              }

              if (token.Trim().Equals("update", StringComparison.InvariantCultureIgnoreCase))
              {
                ceUpdate.Checked = true;
              }

              if (token.Trim().Equals("delete", StringComparison.InvariantCultureIgnoreCase))
              {
                ceDelete.Checked = true;
              }
            }

            // as_statement always begins with "as", so the first two characters are dropped and
            // the surrounding whitespace trimmed: "as\r\nbegin ... end" becomes "begin ... end".
            string definition = defineStatement.Substring(2, defineStatement.Length - 2).Trim(); // cut off the "as\r\n\r\n" and left with the statement.
            this.triggerEditControl.Editor.Text = definition;
            this._originalTriggerScript = definition;

            // set the order number, if applicable
            this.orderNumber.Value = this.originalOrder = trigger.Order;
          }
          else
          {
            this.tableCombo.Trl = new TableListTrl(t.Name, t.Connection);

          }
        }
        else
        {
          this.tableCombo.Trl = new TableListTrl(t.Name, t.Connection);
        }

        if (this.IsAlter)
        {
          // On alter, the trigger's identity (name, database, table, for/instead-of type, owner)
          // is locked; only actions, body and order stay editable.
          teName.Enabled = cbDatabase.Enabled = tableCombo.Enabled = cbForInstead.Enabled = trlListComboBoxTriggerOwner.Enabled = false;
        }

        UserListTrl ut = new UserListTrl(cbDatabase.Text, Connection);
        // Clears the cached user list so the owner combo reflects the database's current users.
        ut.InvalidateCache();
        trlListComboBoxTriggerOwner.Trl = ut;

        CurrentUserTrl cut = new CurrentUserTrl(t.Name, Connection);
        // Defaults the owner to the connected user. On alter or create-like, it is then replaced
        // by the parsed owner in Parser.Extra[0].
        if (cut.GetTrlCount() > 0)
        {
          UserTrl user = (UserTrl)(cut.GetTrls()[0]);
          trlListComboBoxTriggerOwner.SelectItemByName(user.Name);
        }

        if (this.IsAlter || this.IsCreateLike)
        {
          trlListComboBoxTriggerOwner.SelectItemByName(Trl.Parser.Extra[0]);
        }

        cbDatabase.SelectedIndexChanged += new EventHandler(nameControl_DatabaseChanged);

        // When instead-of is supported, the combo is shown and labelControl2 hidden in its place.
        if(IsInsteadOfEnabled)
        {
          cbForInstead.Visible = true;
          labelControl2.Visible = false;
        }

        // The base initialization runs last, after every control has been populated.
        base.Initialize();
      }
    }

    /// <summary>
    /// HandleType
    /// </summary>
    /// <param name="trl"> trl </param>
    /// <returns></returns>
    protected override bool HandleType(ITrl trl)
    {
      // Accepts only triggers on this form's connection whose parser has a non-empty
      // DatabaseObject.
      if (trl.Connection == this.Connection && trl.Parser.Type == "TRIGGER" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// GetScript
    /// </summary>
    /// <returns></returns>
    public override ScriptInfo GetScript()
    {
      // First check to see if the inputs are valid. use a ScriptInfo object to return
      // potential errors in the script to this object's caller.
      ScriptInfo script = new ScriptInfo();
      this.CheckForErrors(script);

      // The ScriptInfo's NotificationInfo constructor constructs a NotificationInfo object.  The
      // NotificationInfo object contains the statements that were entered on this form. Processing 
      // beyond this point are non-error conditions.
      NotificationInfo notification = new NotificationInfo(ObjectActivity.None, this.Trl);

      // if there are errors, return this object in this state to the caller.
      if (script.Errors.Count > 0)
      {
        // On validation errors the script carries only these comment lines and no SQL.
        notification.Append(Global.GetString("-- Errors encountered generating script"));
        notification.Append("\n");
        notification.Append(Global.GetString("-- Select items in the error list to the left"));
        script.NotificationInfo.Add(notification);
        return script;
      }

      // When IsCreate is set, the owner comes from the owner combo; otherwise it comes from the
      // parsed trigger name's first part.
      string objectOwner = string.Empty;

      if (this.IsCreate)
      {
        objectOwner = this.trlListComboBoxTriggerOwner.Text;
      }
      else
      {
        objectOwner = this.Trl.Parser.Extra[0];
      }

      // Owner and name of the target come from the Trl behind the selected table or view item.
      string tableOwner = ((ITrl)((DevExpress.XtraEditors.Controls.ComboBoxItem)this.tableCombo.SelectedItem).Value).Parser.Extra[0];
      string tableName = ((ITrl)((DevExpress.XtraEditors.Controls.ComboBoxItem)this.tableCombo.SelectedItem).Value).Name;
      AseSqlBuilder.AseTriggerType triggerType;

      if (IsInsteadOfEnabled && cbForInstead.SelectedIndex == TRIGGER_TYPE_INSTEADOF)
      {
        triggerType = AseSqlBuilder.AseTriggerType.InsteadOf;
      }
      else
      {
        triggerType = AseSqlBuilder.AseTriggerType.For;
      }

      var builder = new AseSqlBuilder(Trl.Connection) { Batch = true };

      // On alter, SQL is produced only if actions, body or order changed. Below version 16 the
      // trigger is dropped first and recreated without order. From 16 it is recreated with the
      // order flag set and no drop. Example: 15.7 gives drop plus create; 16.0 gives create only.
      if (this.IsAlter)
      {
        if (this.IsTriggerChanged())
        {
          if (this.IsAlter && this.Connection.Version.Major < 16)
          {
            builder.DropTrigger(this.teName.Text, objectOwner);
            builder.AppendLine("");
          }

          // Add the Order here
          bool addOrder = Connection.Version.Major >= 16;
          builder.CreateTrigger(addOrder, this.teName.Text, objectOwner, tableOwner, tableName, _triggerTypes, this.triggerEditControl.Editor.Text, (int)orderNumber.Value, triggerType);

          notification.Append(builder.ToString());
        }
      }
      else if (this.IsCreate)
      {
        // The create path passes false for the order flag on every server version, unlike the
        // alter path.
        builder.CreateTrigger(false, this.teName.Text, objectOwner, tableOwner, tableName, _triggerTypes, this.triggerEditControl.Editor.Text, (int)orderNumber.Value, triggerType);

        notification.Append(builder.ToString());
      }

      // Reached with an empty statement when an alter found no changes, or when neither alter nor
      // create applied.
      if (string.IsNullOrEmpty(notification.Statement.ToString()))
      {
        notification.Append(Global.GetString("-- No changes detected"));
      }

      script.NotificationInfo.Add(notification);
      return script;
    }

    /// <summary>
    /// updateTriggerTypes
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="e"> e </param>
    private void updateTriggerTypes(object sender, EventArgs e)
    {
      // Builds the list in fixed order insert, update, delete. Example: insert and delete checked
      // gives "insert,delete"; none checked gives an empty string.
      List<string> list = new List<string>();

      if (this.ceInsert.Checked)
      {
        list.Add("insert");
      }

      if (this.ceUpdate.Checked)
      {
        list.Add("update");
      }

      if (this.ceDelete.Checked)
      {
        list.Add("delete");
      }

      string[] tokens = list.ToArray();
      this._triggerTypes = string.Join(",", tokens);
    }

    /// <summary>
    /// nameControl_DatabaseChanged
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="e"> e </param>
    private void nameControl_DatabaseChanged(object sender, EventArgs e)
    {
      // Keeps the editor's database, the table or view list and the owner list in step with the
      // chosen database.
      this.triggerEditControl.SelectedDatabase = this.cbDatabase.Text;
      this.FillTableComboList();

      UserListTrl ut = new UserListTrl(cbDatabase.Text, this.Trl.Connection);
      ut.InvalidateCache();
      trlListComboBoxTriggerOwner.Trl = ut;
    }

    /// <summary>
    /// cbForInstead_SelectedIndexChanged
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="e"> e </param>
    private void cbForInstead_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Switching between for and instead-of swaps the list between tables and views and toggles
      // the order field.
      this.FillTableComboList();
    }

    /// <summary>
    /// EnableTrigger
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="trls"> trls </param>
    public static void EnableTrigger(object sender, ITrl[] trls)
    {
      // Thin wrapper that runs AlterTriggers with enable.
      AlterTriggers(sender, trls, true);
    }

    /// <summary>
    /// DisableTrigger
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="trls"> trls </param>
    public static void DisableTrigger(object sender, ITrl[] trls)
    {
      AlterTriggers(sender, trls, false);
    }

    /// <summary>
    /// AlterTriggers
    /// </summary>
    /// <param name="sender"> sender </param>
    /// <param name="trls"> trls </param>
    /// <param name="bEnable"> bEnable </param>
    public static void AlterTriggers(object sender, ITrl[] trls, bool bEnable)
    {
      // Runs one statement per trigger. An AseException is recorded and the loop continues, while
      // any other exception leaves the loop. The summary dialog is still shown from the finally
      // block in both cases.
      StringBuilder sb = new StringBuilder();
      string action = bEnable ? "enable" : "disable";

      try
      {
        foreach (ITrl trlIn in trls)
        {
          // Each element is cast to TriggerTrl to read the owning table's owner and name.
          TriggerTrl trigger = trlIn as TriggerTrl;
          TriggerData triggerData = trigger.TriggerData;

          // Example: "alter table dbo.orders disable trigger dbo.trg_orders", with the trigger
          // owner taken from Parser.Extra[0].
          string sSql = string.Format("alter table {0}.{1} {2} trigger {3}.{4}", triggerData.TableOwner, triggerData.TableName, action, trlIn.Parser.Extra[0], trlIn.Name);
          try
          {
            trlIn.Connection.Execute(sSql, null);
            sb.Append(Global.GetString("{0} of {1}.{2} was successful.\n", action, trlIn.Parser.Extra[0], trlIn.Parser.DatabaseObject));
            // Only successful changes raise a Compiled object alert.
            NotificationManager.DBObjectAlert(sender, trlIn, ObjectActivity.Compiled, null);
          }
          catch (Sybase.Data.AseClient.AseException ex)
          {
            sb.Append(Global.GetString("\n{0} of {1}.{2} was not successful and had the following error.\n{3}\n", action, trlIn.Parser.Extra[0], trlIn.Parser.DatabaseObject, ex.Message));
          }
        }
      }
      finally
      {
        // The same TRIGGER_DISABLE_ERROR confirmation shows the summary for both enable and
        // disable.
        ConfirmationForm.Show(Confirmations.TRIGGER_DISABLE_ERROR, ConfirmationButtons.OK, Global.ApplicationTitle, sb.ToString());
      }
    }

    /// <summary>
    /// IsTriggerChanged
    /// </summary>
    /// <returns></returns>
    public bool IsTriggerChanged()
    {
      // Reports a change if any action word is present in only one of the original and current
      // lists. Example: original "insert, update", current "insert" gives true because update
      // disappeared. Failing that, it checks the body and then the order.
      List<string> triggerTypes = new List<string>();

      triggerTypes.Add("update");
      triggerTypes.Add("insert");
      triggerTypes.Add("delete");

      foreach (string triggerType in triggerTypes)
      {
        // IndexOf is a case-insensitive substring search, so only the presence of each word
        // matters, not separators or order.
        var originalTrigger = this._originalTriggerTypes.IndexOf(triggerType, StringComparison.InvariantCultureIgnoreCase);
        var currentlyEnabledTrigger = this._triggerTypes.IndexOf(triggerType, StringComparison.InvariantCultureIgnoreCase);

        if (originalTrigger >= 0 && currentlyEnabledTrigger < 0 || originalTrigger < 0 && currentlyEnabledTrigger >= 0)
        {
          return true;
        }
      }

      // check to see if the trigger definition has changed.
      if (!this.triggerEditControl.Editor.Text.Equals(this._originalTriggerScript))
      {
        return true;
      }

      // check to see if the order of the trigger has changed.
      if (this.originalOrder != orderNumber.Value)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Dispose
    /// </summary>
    /// <param name="disposing"> disposing </param>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer's component container before the base form releases its own
      // resources.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// InitializeComponent
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriggerEditForm));
            this.doeGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.cbForInstead = new DevExpress.XtraEditors.ComboBoxEdit();
            this.orderControl = new DevExpress.XtraEditors.PanelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.orderNumber = new DevExpress.XtraEditors.SpinEdit();
            this.trlListComboBoxTriggerOwner = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cbDatabase = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.teName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.ceDelete = new DevExpress.XtraEditors.CheckEdit();
            this.ceUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.ceInsert = new DevExpress.XtraEditors.CheckEdit();
            this.tableCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBoxWithOwnerPrefix();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.queryLabel = new Quest.Toad.Controls.ToadLabel();
            this.triggerEditControl = new Quest.Toad.Editor.EditorControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbForInstead.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderControl)).BeginInit();
            this.orderControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.orderNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlListComboBoxTriggerOwner.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDelete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInsert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.cbForInstead);
            this.doeGeneral.Controls.Add(this.orderControl);
            this.doeGeneral.Controls.Add(this.trlListComboBoxTriggerOwner);
            this.doeGeneral.Controls.Add(this.labelControl5);
            this.doeGeneral.Controls.Add(this.cbDatabase);
            this.doeGeneral.Controls.Add(this.teName);
            this.doeGeneral.Controls.Add(this.labelControl4);
            this.doeGeneral.Controls.Add(this.labelControl3);
            this.doeGeneral.Controls.Add(this.ceDelete);
            this.doeGeneral.Controls.Add(this.ceUpdate);
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.ceInsert);
            this.doeGeneral.Controls.Add(this.tableCombo);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Controls.Add(this.queryLabel);
            this.doeGeneral.Controls.Add(this.triggerEditControl);
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // cbForInstead
            // 
            this.helpTopicProvider.SetHelpFile(this.cbForInstead, "");
            this.helpTopicProvider.SetHelpTopic(this.cbForInstead, "");
            resources.ApplyResources(this.cbForInstead, "cbForInstead");
            this.cbForInstead.Name = "cbForInstead";
            this.cbForInstead.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbForInstead.Properties.Buttons"))))});
            this.cbForInstead.Properties.Items.AddRange(new object[] {
            resources.GetString("cbForInstead.Properties.Items"),
            resources.GetString("cbForInstead.Properties.Items1")});
            this.cbForInstead.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbForInstead.SelectedIndexChanged += new System.EventHandler(this.cbForInstead_SelectedIndexChanged);
            // 
            // orderControl
            // 
            resources.ApplyResources(this.orderControl, "orderControl");
            this.orderControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.orderControl.Controls.Add(this.labelControl6);
            this.orderControl.Controls.Add(this.orderNumber);
            this.helpTopicProvider.SetHelpFile(this.orderControl, "");
            this.helpTopicProvider.SetHelpTopic(this.orderControl, "");
            this.orderControl.Name = "orderControl";
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // orderNumber
            // 
            resources.ApplyResources(this.orderNumber, "orderNumber");
            this.helpTopicProvider.SetHelpFile(this.orderNumber, "");
            this.helpTopicProvider.SetHelpTopic(this.orderNumber, "");
            this.orderNumber.Name = "orderNumber";
            this.orderNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("orderNumber.Properties.Buttons"))))});
            this.orderNumber.Properties.IsFloatValue = false;
            this.orderNumber.Properties.Mask.EditMask = resources.GetString("orderNumber.Properties.Mask.EditMask");
            this.orderNumber.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // trlListComboBoxTriggerOwner
            // 
            resources.ApplyResources(this.trlListComboBoxTriggerOwner, "trlListComboBoxTriggerOwner");
            this.helpTopicProvider.SetHelpFile(this.trlListComboBoxTriggerOwner, "");
            this.helpTopicProvider.SetHelpTopic(this.trlListComboBoxTriggerOwner, "");
            this.trlListComboBoxTriggerOwner.Name = "trlListComboBoxTriggerOwner";
            this.trlListComboBoxTriggerOwner.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("trlListComboBoxTriggerOwner.Properties.Buttons"))))});
            this.trlListComboBoxTriggerOwner.Trl = null;
            this.trlListComboBoxTriggerOwner.TrlWithOwner = null;
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // cbDatabase
            // 
            resources.ApplyResources(this.cbDatabase, "cbDatabase");
            this.helpTopicProvider.SetHelpFile(this.cbDatabase, "");
            this.helpTopicProvider.SetHelpTopic(this.cbDatabase, "");
            this.cbDatabase.Name = "cbDatabase";
            this.cbDatabase.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbDatabase.Properties.Buttons"))))});
            this.cbDatabase.Trl = null;
            this.cbDatabase.TrlWithOwner = null;
            this.cbDatabase.SelectedIndexChanged += new System.EventHandler(this.nameControl_DatabaseChanged);
            // 
            // teName
            // 
            resources.ApplyResources(this.teName, "teName");
            this.helpTopicProvider.SetHelpFile(this.teName, "");
            this.helpTopicProvider.SetHelpTopic(this.teName, "");
            this.teName.Name = "teName";
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // ceDelete
            // 
            this.helpTopicProvider.SetHelpFile(this.ceDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDelete, "");
            resources.ApplyResources(this.ceDelete, "ceDelete");
            this.ceDelete.Name = "ceDelete";
            this.ceDelete.Properties.Caption = resources.GetString("ceDelete.Properties.Caption");
            this.ceDelete.CheckedChanged += new System.EventHandler(this.updateTriggerTypes);
            // 
            // ceUpdate
            // 
            this.helpTopicProvider.SetHelpFile(this.ceUpdate, "");
            this.helpTopicProvider.SetHelpTopic(this.ceUpdate, "");
            resources.ApplyResources(this.ceUpdate, "ceUpdate");
            this.ceUpdate.Name = "ceUpdate";
            this.ceUpdate.Properties.Caption = resources.GetString("ceUpdate.Properties.Caption");
            this.ceUpdate.CheckedChanged += new System.EventHandler(this.updateTriggerTypes);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // ceInsert
            // 
            this.helpTopicProvider.SetHelpFile(this.ceInsert, "");
            this.helpTopicProvider.SetHelpTopic(this.ceInsert, "");
            resources.ApplyResources(this.ceInsert, "ceInsert");
            this.ceInsert.Name = "ceInsert";
            this.ceInsert.Properties.Caption = resources.GetString("ceInsert.Properties.Caption");
            this.ceInsert.CheckedChanged += new System.EventHandler(this.updateTriggerTypes);
            // 
            // tableCombo
            // 
            resources.ApplyResources(this.tableCombo, "tableCombo");
            this.helpTopicProvider.SetHelpFile(this.tableCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.tableCombo, "");
            this.tableCombo.Name = "tableCombo";
            this.tableCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tableCombo.Properties.Buttons"))))});
            this.tableCombo.Trl = null;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // queryLabel
            // 
            resources.ApplyResources(this.queryLabel, "queryLabel");
            this.helpTopicProvider.SetHelpFile(this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.queryLabel, "");
            this.queryLabel.Name = "queryLabel";
            // 
            // triggerEditControl
            // 
            this.triggerEditControl.AllowDrop = true;
            resources.ApplyResources(this.triggerEditControl, "triggerEditControl");
            this.triggerEditControl.AutoList = true;
            this.triggerEditControl.EditorForm = null;
            this.triggerEditControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.triggerEditControl, "");
            this.helpTopicProvider.SetHelpTopic(this.triggerEditControl, "");
            this.triggerEditControl.HighlightDateRangeLabels = false;
            this.triggerEditControl.HighPerformanceMode = false;
            this.triggerEditControl.Name = "triggerEditControl";
            this.triggerEditControl.ReadOnly = false;
            this.triggerEditControl.ReplaceContentOnFileDrop = false;
            this.triggerEditControl.UseGlobalSettings = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "TriggerEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbForInstead.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.orderControl)).EndInit();
            this.orderControl.ResumeLayout(false);
            this.orderControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.orderNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trlListComboBoxTriggerOwner.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabase.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceDelete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceInsert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

    }
  }
}
