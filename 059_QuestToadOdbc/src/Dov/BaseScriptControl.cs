/*
 * Shows the source text of a database object in a read-only editor embedded in the database
 * browser. A caller supplies either a BaseSqlTrl through Trl or a BackgroundCachedTrl through
 * ScriptTrl. CreateControl does this for a ShowTrl and reuses the previous control when its parsed
 * type still matches. Each setter moves the Updated subscription to the new object and fills the
 * editor at once. FillEditor shows the Text cell of the first row, unless a procedure source trl
 * with a non-negative OID returns non-empty Postgres source. On the first popup menu query an
 * "Open in Editor" item may be added, which copies the editor's SQL into a new EditorForm on the
 * same connection.
 */
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Odbc.Scheme.ProcedureList;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.Odbc.Dov
{
  public class BaseScriptControl : BaseUserControl, IExtendedSimpleExtensible
  {
    #region fields

    /// <summary>
    /// Parsed trl type recorded by CreateControl; CreateControl compares it to decide whether an
    /// existing control can be reused.
    /// </summary>
    private string type;
    private BaseSqlTrl m_trl;
    private BackgroundCachedTrl scriptTrl;
    private IContainer components;
    private EditorControl editorControl;

    #endregion fields
		
    #region constructors

    public BaseScriptControl()
    {
      InitializeComponent();
    }

    #endregion constructors

    #region IExtendedSimpleExtensible Members

    /// <summary>
    /// Uses the type parsed from whichever trl is set, with m_trl taking priority, so a parsed type
    /// T gives "ODBC.SCRIPT.T"; returns null when neither trl has been assigned.
    /// </summary>
    public string InvocationPoint
    {
      get
      {
        if (m_trl != null)
        {
          TrlParser trlParser = new TrlParser(m_trl);
          return "ODBC.SCRIPT." + trlParser.Type;
        }
        else if (scriptTrl != null)
        {
          TrlParser trlParser = new TrlParser(scriptTrl);
          return "ODBC.SCRIPT." + trlParser.Type;
        }
        else
        {
          return null;
        }
      }
    }

    public string ModuleName
    {
      get { return "DatabaseBrowser"; }
    }

    /// <summary>
    /// Length in characters of the current selection, so 0 when nothing is selected.
    /// </summary>
    public int GetSelCount()
    {
      return editorControl.SelectedText.Length;
    }

    /// <summary>
    /// Always returns a one-element array; when neither trl is set, that single element is null.
    /// </summary>
    public ITrl[] GetDataTrls()
    {
      if (m_trl != null)
        return new ITrl[] { m_trl };
			
      return new ITrl[] { scriptTrl };
    }

    public Control MainControl
    {
      get { return editorControl; }
    }

    #endregion

    /// <summary>
    /// Detaches from the previous trl's Updated event first so the old object stops refreshing this
    /// control; assigning null only detaches and leaves the editor text as it was.
    /// </summary>
    public BaseSqlTrl Trl
    {
      set
      {
        if (m_trl != null)
          m_trl.Updated -= TrlUpdated;

        m_trl = value;

        if (m_trl != null)
        {
          editorControl.Connection = m_trl.Connection;
          m_trl.Updated += TrlUpdated;
          // Fills the editor immediately instead of waiting for the next Updated event.
          TrlUpdated(this, null);
        }
      }
    }

    public BackgroundCachedTrl ScriptTrl
    {
      set
      {
        if (scriptTrl != null)
          scriptTrl.Updated -= TrlUpdated;

        scriptTrl = value;

        if (scriptTrl != null)
        {
          editorControl.Connection = scriptTrl.Connection;
          // Unlike the Trl setter, this also selects the database named by the parsed schema.
          editorControl.SelectedDatabase = scriptTrl.Parser.Schema;
          scriptTrl.Updated += TrlUpdated;
          TrlUpdated(this, null);
        }
      }
    }

    /// <summary>
    /// Replaces oldControl with a new control when it is not a BaseScriptControl or was built for
    /// another parsed type. trl.Tag is pointed back at the control, and assigning Trl last triggers
    /// the first fill.
    /// </summary>
    public static Control CreateControl(ShowTrl trl, Control oldControl)
    {
      BaseScriptControl scriptControl = oldControl as BaseScriptControl;
      TrlParser trlParser = new TrlParser(trl);
      if (scriptControl == null || scriptControl.type != trlParser.Type)
        scriptControl = new BaseScriptControl();

      scriptControl.type = trlParser.Type;

      trl.Tag = scriptControl;

      scriptControl.Trl = trl;

      return scriptControl;
    }

    /// <summary>
    /// When both trls are set, m_trl wins. scriptTrl.Data that is not a FastTable casts to null,
    /// which leaves the editor empty.
    /// </summary>
    private void TrlUpdated(object sender, EventArgs e)
    {
      if (m_trl != null)
      {
        FillEditor(m_trl.FastTable);
      }
      else if (scriptTrl != null && scriptTrl.Data != null)
      {
        FillEditor(scriptTrl.Data as FastData.FastTable);
      }
    }

    private void FillEditor(FastData.FastTable table)
    {
      //get the text (Text column) from the rows in the text table
      StringBuilder sb = new StringBuilder();
      // Only the first row's Text cell is used; a null or empty table yields empty text.
      if (table != null && table.Count > 0 && table.Rows[0] != null)
      {
        sb.Append(table.Rows[0]["Text"]);
      }
      try
      {
        ProcedureSourceTrl src = m_trl as ProcedureSourceTrl;
        string procedureSource = null;
        // The Postgres source lookup happens only for a ProcedureSourceTrl whose OID is 0 or more,
        // and a non-empty result replaces the table text.
        if (src != null && src.OID >= 0)
        {
          procedureSource = src.GetPostgresProcedureSource(src.OID);
        }

        if (!string.IsNullOrEmpty(procedureSource))
          editorControl.Editor.Text = procedureSource;
        else
          editorControl.Editor.Text = sb.ToString();
      }
      catch (NullReferenceException)   // Crash happens whendatabase switches
      {
      }
    }

    /// <summary>
    /// Same first-row extraction as FillEditor, but returns null when the trl or its FastTable is
    /// null, and an empty string when the table has no rows.
    /// </summary>
    internal static string GetTextFromTrl(BaseSqlTrl trl)
    {
      if (trl != null && trl.FastTable != null)
      {
        //get the text (Text column) from the rows in the text table
        StringBuilder sb = new StringBuilder();
        if (trl.FastTable.Count > 0 && trl.FastTable.Rows[0] != null)
        {
          sb.Append(trl.FastTable.Rows[0]["Text"]);
        }

        return sb.ToString();
      }

      return null;
    }

    /// <summary>
    /// Only trls[0] is read, so the array must hold at least one element; trls that are not
    /// ITrlSource are ignored. The new editor receives the source, the connection and the parsed
    /// schema.
    /// </summary>
    public static void SendScriptToEditor(object sender, ITrl[] trls)
    {
      ITrl trl = trls[0];
      if (trl == null)
      {
        return;
      }

      if (trl is ITrlSource)
      {
        EditorForm editor = new EditorForm();
        editor.ReceiveSql(((ITrlSource)trl).Source);
        editor.Connection = trl.Connection;
        TrlParser parser = new TrlParser(trl);
        editor.SelectedDatabase = parser.Schema;
        Global.MainForm.AddDocument(editor);
      }
    }

    /// <summary>
    /// This property, PopupMenu and BarManager all return null, so this control supplies no
    /// toolbar, popup menu or bar manager of its own.
    /// </summary>
    public Bar Toolbar
    {
      get
      {
        return null;
      }
    }

    public PopupMenu PopupMenu
    {
      get
      {
        return null;
      }
    }

    public BarManager BarManager
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Adds the menu item only when the connection fails the IsValidFreeware check, then unhooks
    /// itself so the item is added at most once. An early return on a missing connection skips the
    /// unhook, so the check runs again on the next popup.
    /// </summary>
    private void barManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
    {
      if (editorControl == null || editorControl.Connection == null)
      {
        return;
      }
      if (!MapValidation.IsValidFreeware(editorControl.Connection))
      {
        //add open in editor window item
        BarButtonItem item = new BarButtonItem(editorControl.BarManager, Global.GetString("Open in Editor"), 278);
        item.ItemClick += new ItemClickEventHandler(item_ItemClick);
        item.PaintStyle = BarItemPaintStyle.CaptionGlyph;
        item.Category = editorControl.BarManager.Categories["Edit"];
        item.Visibility = BarItemVisibility.OnlyInRuntime;
        BarItemLink link = editorControl.PopupMenu.AddItem(item);
        link.BeginGroup = true;
      }
      editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(barManager_QueryShowPopupMenu);
    }

    /// <summary>
    /// Copies the text from SendSql into a new editor on the connection of m_trl, or else
    /// scriptTrl; unlike SendScriptToEditor, no schema is selected.
    /// </summary>
    private void item_ItemClick(object sender, ItemClickEventArgs e)
    {
      EditorForm editor = new EditorForm();
      editor.ReceiveSql(editorControl.SendSql());
      if (m_trl != null)
      {
        editor.Connection = m_trl.Connection;
      }
      else if (scriptTrl != null)
      {
        editor.Connection = scriptTrl.Connection;
      }
      Global.MainForm.AddDocument(editor);
    }

    /// <summary>
    /// Makes the document read-only and hooks the popup query that builds the extra menu item.
    /// </summary>
    private void editorControl_Load(object sender, EventArgs e)
    {
      editorControl.Editor.Document.ReadOnly = true;
      editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(barManager_QueryShowPopupMenu);
    }

    #region Designer code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseScriptControl));
      this.editorControl = new Quest.Toad.Editor.EditorControl();
      this.SuspendLayout();
      // 
      // editorControl
      // 
      this.editorControl.AllowDrop = true;
      this.editorControl.AutoList = true;
      resources.ApplyResources(this.editorControl, "editorControl");
      this.editorControl.EditorForm = null;
      this.editorControl.Encoding = null;
      this.helpTopicProvider.SetHelpFile(this.editorControl, resources.GetString("editorControl.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this.editorControl, resources.GetString("editorControl.HelpTopic"));
      this.editorControl.HighPerformanceMode = false;
      this.editorControl.Name = "editorControl";
      this.editorControl.ReadOnly = true;
      this.editorControl.Load += new System.EventHandler(this.editorControl_Load);
      // 
      // BaseScriptControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.editorControl);
      this.helpTopicProvider.SetHelpFile(this, resources.GetString("$this.HelpFile"));
      this.helpTopicProvider.SetHelpTopic(this, resources.GetString("$this.HelpTopic"));
      this.Name = "BaseScriptControl";
      this.ResumeLayout(false);

    }
    #endregion

    #endregion
  }
}
