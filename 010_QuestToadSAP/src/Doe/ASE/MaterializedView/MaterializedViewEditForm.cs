/*
 * Edits a Sybase ASE materialized view. Initialize fills the name control and editor from the
 * current object on alter or create-like and keeps a whitespace-stripped copy of the select text.
 * GetScript then checks the inputs, returns early on errors or unchanged SQL, and otherwise emits
 * an optional drop followed by a create built from the check boxes. AlterMV and AlterInEditor are
 * static handlers that build drop-and-recreate scripts from stored source and open them in new SQL
 * editor documents.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.DatabaseBrowser;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;

namespace Quest.Toad.SAP.Doe.ASE.MaterializedView
{
  public sealed partial class MaterializedViewEditForm : SybaseBaseDoeForm
  {
    /// <summary>
    /// Set only by Initialize, and only when the object has source; spaces and "\n" are removed so
    /// that GetScript ignores reformatting when it looks for changes.
    /// </summary>
    private string _originalSQL;

    public MaterializedViewEditForm()
    {
      InitializeComponent();
      DatabaseType = Quest.Toad.Util.Global.GetString("MaterializedView");
    }

    /// <summary>
    /// Builds one script for all items; entries that are not MaterializedViewTrl are skipped. Each
    /// view adds an optional USE, then a drop, its trimmed source and the batch terminator.
    /// </summary>
    public static void AlterMV(object sender, ITrl[] trls)
    {
      AseSqlBuilder script = new AseSqlBuilder(Global.CurrentConnection);
      script.Batch = true;
      script.AppendLine("/** Alter Materialized View Script **/");
      script.AppendLine("");
      foreach (ITrl trl in trls)
        if (trl is MaterializedViewTrl)
        {
          if (trl.Connection.Provider is SybaseProvider)
            script.Use(trl.Parser.Schema).AppendLine("");
          script.DropMaterializedView(trl);
          script.AppendLine(((ITrlSource)trl).Source.Trim());
          script.AppendLine(trl.Connection.BatchTerminator).AppendLine("");
        }
      EditorForm editor = new EditorForm();
      editor.ReceiveSql(script.ToString().Trim());
      // If ALTER MATERIALIZED VIEW was requested from the Database Browser
      // object palette, set editor to object's database.
      if (sender != null && sender is ObjectPaletteControl)
      {
        // This takes the database from the palette's current object, not from each trl, so one
        // database is chosen for the whole script.
        string schema = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
        if (!String.IsNullOrEmpty(schema))
          editor.SelectedDatabase = schema;
      }
      Global.MainForm.AddDocument(editor);
    }

    /// <summary>
    /// Unlike AlterMV, this opens one editor per source-bearing trl, always emits USE, and drops
    /// non-materialized objects with DropView.
    /// </summary>
    public static void AlterInEditor(object sender, ItemClickEventArgs e)
    {
      UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
      if (uiActionEntry != null)
      {
        ITrl[] trls = uiActionEntry.UIInvocationPoint.GetDataTrls();
        foreach (ITrl trl in trls)
        {
          if (trl is ITrlSource)
          {
            ITrlSource trlSource = (ITrlSource) trl;
            AseSqlBuilder sql = new AseSqlBuilder(trl.Connection);
            sql.Batch = true;
            sql.Use(trl.Parser.Schema);
            if (trl is MaterializedViewTrl)
              sql.DropMaterializedView(trl);
            else
              sql.DropView(trl);
            sql.AppendLine(trlSource.Source.Trim()).AppendLine(trl.Connection.BatchTerminator);
            EditorForm editorForm = new EditorForm();
            editorForm.ReceiveSql(sql.ToString());
            // The editor's connection is replaced only when one can be resolved from the click.
            IConnection connection = ActionsRenderer.ResolveConnection(e);
            if (connection != null)
              editorForm.Connection = connection;
            Global.MainForm.AddDocument(editorForm);
          }
        }
      }
    }

    /// <summary>
    /// Adds every failing check rather than stopping at the first. The constraint-name and column
    /// errors point at the name field as their focus target.
    /// </summary>
    private void CheckForErrors(ScriptInfo script)
    {
      //check error
      if (String.IsNullOrEmpty(nameControl.ObjectName))
      {
        ScriptError error = new ScriptError(Global.GetString("Missing Materialized View Name"), Global.GetString("You need to enter a materialized view name"), generalPage, nameControl.NameControl, null);
        script.Errors.Add(error);
      }
      if (String.IsNullOrEmpty(viewEditControl.Editor.Text))
      {
        ScriptError error = new ScriptError(Global.GetString("Missing Select Statement"), Global.GetString("You need to enter a select statement"), generalPage, viewEditControl, null);
        script.Errors.Add(error);
      }

      // Create-like must differ from the source object in at least one of name, database or owner;
      // Extra[0] holds the owner, as in Initialize. These are case-sensitive comparisons.
      if (IsCreateLike && Trl.Name.Equals(nameControl.ObjectName) &&
          Trl.Parser.Schema.Equals(nameControl.ObjectSchema) &&
          Trl.Parser.Extra[0].Equals(nameControl.ObjectOwner))
      {
        ScriptError error = new ScriptError(Global.GetString("Change object name"), Global.GetString("Create like requires a change to the object name, owner name or database."), generalPage, nameControl.NameControl, null);
        script.Errors.Add(error);
      }

      if (String.IsNullOrEmpty(txtConstraintName.Text.Trim()))
      {
        ScriptError error = new ScriptError(Global.GetString("Missing Materialized View's constraint Name"), Global.GetString("You need to enter a constraint name"), generalPage, nameControl.NameControl, null);
        script.Errors.Add(error);
      }
      if (String.IsNullOrEmpty(txtColumns.Text.Trim()))
      {
        ScriptError error = new ScriptError(Global.GetString("Missing Materialized View's constraint Columns"), Global.GetString("You need to enter constraint columns"), generalPage, nameControl.NameControl, null);
        script.Errors.Add(error);
      }
    }

    protected override void Initialize()
    {
      nameControl.Trl = Trl;
      viewEditControl.Connection = Trl.Connection;
      viewEditControl.SelectedDatabase = Trl.Parser.Schema;
      if (IsAlter || IsCreateLike)
      {
        nameControl.ObjectName = Trl.Name;
        nameControl.ObjectOwner = Trl.Parser.Extra[0];
        if (Trl is ITrlSource)
        {
          string sql = ((ITrlSource)Trl).Source;
          // Keeps text from the first "select", matched in any case: "create materialized view v
          // as SELECT a from t" becomes "SELECT a from t". If there is no match, the whole source
          // is kept.
          int index = sql.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
          if (index >= 0)
            sql = sql.Substring(index, sql.Length - index);
          viewEditControl.Editor.Text = SqlFormatter.FormatText(((Quest.Toad.Db.Connection)Connection).Parser, sql).Trim();
          if (!String.IsNullOrEmpty(viewEditControl.Editor.Text))
            _originalSQL = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
        }
      }
      // Alter keeps the name, owner and database fixed, because GetScript drops the existing
      // object under its old identity.
      if (IsAlter)
        nameControl.Enabled = false;
      base.Initialize();
    }

    protected override bool HandleType(ITrl trl)
    {
      // Accepts only objects on this form's connection whose parser type is MATERIALIZEDVIEW and
      // that name a database object.
      if ((trl.Connection == Connection) && trl.Parser.Type == "MATERIALIZEDVIEW"
        && !String.IsNullOrEmpty(trl.Parser.DatabaseObject))
        return true;
      return false;
    }

    public override ScriptInfo GetScript()
    {
      ScriptInfo script = new ScriptInfo();
      CheckForErrors(script);
      NotificationInfo notification = new NotificationInfo(Notification.ObjectActivity.Edited, Trl);
      if (script.Errors.Count > 0)
      {
        notification.Append(Global.GetString("-- Errors encountered generating script"));
        notification.Append("\n");
        notification.Append(Global.GetString("-- Select items in the error list to the left"));
        script.NotificationInfo.Add(notification);
        return script;
      }
      //ref. 4244 - do not allow save of unchanged object
      string modifiedSelectSql = viewEditControl.Editor.Text.Replace(" ", "").Replace("\n", "").Trim();
      if (!IsCreateLike
          && !String.IsNullOrEmpty(_originalSQL) && !String.IsNullOrEmpty(modifiedSelectSql)
          && String.Compare(_originalSQL, modifiedSelectSql, false) == 0)
      {
        notification.Append(Global.GetString("-- No changes detected"));
        script.NotificationInfo.Add(notification);
        return script;
      }


      AseSqlBuilder ddl = new AseSqlBuilder(Connection);
      ddl.Batch = true;
      // The target database is read from the name control, so a create can go to a database other
      // than the original.
      if (Connection.Provider is SybaseProvider)
        ddl.Use(nameControl.SchemaControl.Text);
      if (IsAlter)
        ddl.DropMaterializedView(Trl);

      // These defaults are always overwritten below. ckManual is never read; it shares radio group
      // 1 with ckImmediate, so an unchecked ckImmediate gives "manual".
      string refresh = "enable";
      string mvc = "immediate";
      string pv = "enable";

      if (ckStatus.Checked)
        refresh = "enable";
      else
        refresh = "disable";

      if (ckImmediate.Checked)
        mvc = "immediate";
      else
        mvc = "manual";

      if (ckOptimizer.Checked)
        pv = "enable";
      else
        pv = "disable";

      // The select text is passed as typed, not the stripped copy used for the change check.
      ddl.CreateMaterializedView(nameControl.ObjectOwner, nameControl.ObjectName,
          viewEditControl.Editor.Text,
          txtConstraintName.Text,
          txtColumns.Text,
          mvc, refresh, pv);

      notification.Append(ddl.ToString());
      script.NotificationInfo.Add(notification);
      return script;
    }

    #region Initialize and Dispose

    /// <summary>
    /// Keeps the editor's database, used for parsing and lookup, in step with the database chosen
    /// in the name control.
    /// </summary>
    private void nameControl_DatabaseChanged(object sender, EventArgs e)
    {
      viewEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }
    #endregion
  }
}
