/*
 * Shows a database object's script read-only in a code editor, with a script map navigator docked
 * beside it. The text comes from one of two sources, a BaseSqlTrl or a BackgroundCachedTrl. Each
 * time the active source raises Updated, the "Text" column of its FastTable rows is joined into
 * the editor. CreateTrl and CreateControl plug the control into a ShowTrl and reuse an existing
 * control when the parsed type matches. The navigator's width and collapsed state are written to
 * OracleSettings as the user changes them, and read back after every fill and on each settings
 * notification.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Db;
namespace Quest.Toad.Oracle.Dov
{
    public sealed partial class BasicScriptControl : Quest.Toad.Controls.BaseUserControl, IExtendedSimpleExtensible, ISettingsEventSink
    {
        /// <summary>
        /// Parsed Type of the ShowTrl last assigned by CreateControl, which compares it to decide
        /// whether an old control can be reused.
        /// </summary>
        private string type;
        private BaseSqlTrl trl;
        private BackgroundCachedTrl scriptTrl;
        /// <summary>
        /// Gates SetNavigator; it stays false until Load sets ShowNavigator to true.
        /// </summary>
        private bool showNavigator;
        private ScriptMapControl scriptMapControl;

        /// <summary>
        /// Subscribes to NotificationManager here and unsubscribes in Dispose. The map control is
        /// built in code, fills the navigator panel and is read-only.
        /// </summary>
        public BasicScriptControl()
        {
            InitializeComponent();
            NotificationManager.AddSubscriber(this);

            scriptMapControl = new ScriptMapControl();
            panelNavigator.Controls.Add(scriptMapControl);
            scriptMapControl.Dock = DockStyle.Fill;
            scriptMapControl.ReadOnly = true;
        }

        /// <summary>
        /// Setting both sources to null unhooks their Updated handlers, so neither source calls
        /// back into the disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                NotificationManager.RemoveSubscriber(this);
                this.Trl = null;
                this.ScriptTrl = null;
                scriptMapControl.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Write-only. The old handler is removed before the new value is stored, so setting the
        /// same source twice does not subscribe twice. The immediate TrlUpdated call shows current
        /// data without waiting for the next event; setting null leaves the editor text unchanged.
        /// </summary>
        public BaseSqlTrl Trl
        {
            set
            {
                if (this.trl != null)
                    this.trl.Updated -= new EventHandler(TrlUpdated);
                this.trl = value;
                if (this.trl != null)
                {
                    this.trl.Updated += new EventHandler(TrlUpdated);
                    TrlUpdated(this, null);
                }
            }
        }

        public BackgroundCachedTrl ScriptTrl
        {
            set
            {
                if (this.scriptTrl != null)
                    this.scriptTrl.Updated -= new EventHandler(TrlUpdated);
                this.scriptTrl = value;
                if (this.scriptTrl != null)
                {
                    // Only the script source pushes its connection and parsed schema into the
                    // editor.
                    editorControl.Connection = scriptTrl.Connection;
                    editorControl.SelectedDatabase = scriptTrl.Parser.Schema;                    
                    this.scriptTrl.Updated += new EventHandler(TrlUpdated);
                    TrlUpdated(this, null);
                }
            }
        }

        /// <summary>
        /// Shared handler for both sources. When both are set, the BaseSqlTrl wins and the script
        /// source is ignored. Script data that is not a FastTable is ignored.
        /// </summary>
        private void TrlUpdated(object sender, EventArgs e)
        {
            if (trl != null)
            {
                FillEditor(trl.FastTable);
                SetNavigator();
            }
            else if (scriptTrl != null && scriptTrl.Data is FastTable)
            {
                FillEditor(scriptTrl.Data as FastTable);
                SetNavigator();
            }
        }

        /// <summary>
        /// Joins the "Text" values in row order with no separator between rows, e.g. rows "CREATE "
        /// and "TABLE T" give "CREATE TABLE T". Returns null when there is no source or no table.
        /// </summary>
        internal static string GetTextFromTrl(BaseSqlTrl trl)
        {
            if (trl != null && trl.FastTable != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (FastRow row in trl.FastTable.Rows)
                {
                    sb.Append(row["Text"]);
                }
                return sb.ToString();
            }
            return null;
        }

        /// <summary>
        /// Same joining as GetTextFromTrl, but returns null unless the source's Data is a
        /// FastTable.
        /// </summary>
        internal static string GetTextFromScriptTrl(BackgroundCachedTrl scriptTrl)
        {
            if (scriptTrl != null && scriptTrl.Data is FastTable)
            {
                FastTable table = scriptTrl.Data as FastTable;
                StringBuilder sb = new StringBuilder();
                foreach (FastRow row in table.Rows)
                {
                    sb.Append(row["Text"]);
                }
                return sb.ToString();
            }
            return null;
        }

        /// <summary>
        /// Does nothing while the navigator is hidden. Like TrlUpdated, it prefers trl's connection
        /// over scriptTrl's.
        /// </summary>
        private void SetNavigator()
        {
            if (showNavigator)
            {
                if (trl != null)
                {
                    scriptMapControl.Connection = trl.Connection;
                }
                else if (scriptTrl != null)
                {
                    scriptMapControl.Connection = scriptTrl.Connection;
                }
                scriptMapControl.EditorControl = editorControl;
            }
        }

        /// <summary>
        /// Replaces the whole editor text, then reapplies the stored navigator layout. The table's
        /// rows are read without a null check, so callers pass a table.
        /// </summary>
        private void FillEditor(FastTable table)
        {
            StringBuilder sb = new StringBuilder();
            foreach (FastRow row in table.Rows)
            {
                sb.Append(row["Text"]);
            }
            editorControl.Editor.Text = sb.ToString();
            UpdateSettings();
        }

        /// <summary>
        /// The ShowTrl gets CreateControl as its control factory and carries the schema and object
        /// name parsed from the uri as parameters.
        /// </summary>
        public static ITrl CreateTrl(string uri, Quest.Toad.Db.Connection conn, string description)
        {
            ShowTrl showTrl = new ShowTrl(uri, conn, CreateControl);
            showTrl.Description = description;
            TrlParser parser = new TrlParser(uri);
            showTrl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            return showTrl;
        }

        /// <summary>
        /// An old control is reused only if it is a BasicScriptControl whose type matches;
        /// otherwise a new one is built. Assigning Trl last triggers the first fill.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasicScriptControl r = oldControl as BasicScriptControl;
            TrlParser parser = new TrlParser(trl);
            if (r == null || r.type != parser.Type)
            {
                r = new BasicScriptControl();
            }
            r.type = parser.Type;
            trl.Tag = r;
            r.Trl = trl;
            return r;
        }

        /// <summary>
        /// Reads and writes the editor text only; the source is left as it is.
        /// </summary>
        public string Value
        {
            get
            {
                return editorControl.Editor.Text;
            }
            set
            {
                editorControl.Editor.Text = value;
            }
        }
        /// <summary>
        /// Handles two kinds of sender. From this control, the whole editor text goes to a new
        /// SqlDocument, and empty text is skipped. From an ObjectPaletteControl, one EditorForm is
        /// opened per trl that implements ITrlSource, using the palette's connection and schema.
        /// Any other sender does nothing.
        /// </summary>
        public static void OpenScriptInSQLEditor(object sender, ITrl[] trls)
        {
            BasicScriptControl objectControl = sender as BasicScriptControl;
            if (objectControl != null)
            {
                if (!string.IsNullOrEmpty(objectControl.editorControl.Editor.Text))
                {
                    string sql = objectControl.editorControl.Editor.Text;
                    SqlDocument doc = SqlDocument.NewSqlDocument();
                    doc.ReceiveSql(sql);
                }
                return;
            }

            ObjectPaletteControl opControl = sender as ObjectPaletteControl;
            if (opControl != null)
            {
                foreach (ITrl t in trls)
                {
                    ITrlSource source = t as ITrlSource;
                    if (source != null)
                    {
                        EditorForm frm = new EditorForm();
                        frm.Connection = opControl.Connection;
                        frm.SelectedDatabase = opControl.CurrentSchema;
                        frm.ReceiveSql(source.Source);
                        Global.MainForm.AddDocument(frm);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no source is set. For example, Type "TABLE" with Extra {"A","B"} gives
        /// "ORACLE.TABLE.B", and with no Extra gives "ORACLE.TABLE".
        /// </summary>
        public string InvocationPoint
        {
            get
            {
                TrlParser parser;
                if (trl != null)
                {
                    parser = new TrlParser(trl);
                }
                else if (scriptTrl != null)
                {
                    parser = new TrlParser(scriptTrl);
                }
                else
                {
                    return null;
                }
                if (parser.Extra != null && parser.Extra.Length > 0)
                    return "ORACLE." + parser.Type + "." + parser.Extra[parser.Extra.Length - 1];
                else
                    return "ORACLE." + parser.Type;
            }
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// Returns the length of the selected text in characters.
        /// </summary>
        public int GetSelCount()
        {
            return editorControl.SelectedText.Length;
        }

        /// <summary>
        /// Returns a one-element array holding trl even when it is null; scriptTrl is never
        /// included.
        /// </summary>
        public ITrl[] GetDataTrls()
        {
            return new ITrl[] {  this.trl };
        }

        public Control MainControl
        {
            get { return this.editorControl; }
        }

        /// <summary>
        /// The control has no toolbar, popup menu or bar manager of its own for the host to merge.
        /// </summary>
        public DevExpress.XtraBars.Bar Toolbar
        {
            get { return null; }
        }
        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get { return null; }
        }
        public DevExpress.XtraBars.BarManager BarManager
        {
            get { return null; }
        }
        #region Methods

        /// <summary>
        /// Turning the navigator on here shows its panel and wires the map. Making the document
        /// read-only keeps the shown script from being edited in place.
        /// </summary>
        private void BasicScriptControl_Load(object sender, EventArgs e)
        {
            ShowNavigator = true;
            editorControl.Editor.Document.ReadOnly = true;
            editorControl.BarManager.QueryShowPopupMenu += barManager_QueryShowPopupMenu;
        }

        #region Additional optional menu items
        /// <summary>
        /// Runs only on the first popup, because the handler unsubscribes itself whether or not the
        /// item was added. So the "Open in Editor" item is added at most once, and only when
        /// IsValidFreeware(null) returns false.
        /// </summary>
        void barManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            if (!MapValidation.IsValidFreeware(null))
            {
                DevExpress.XtraBars.BarButtonItem miOpenInEditor = new DevExpress.XtraBars.BarButtonItem(editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                miOpenInEditor.ItemClick += item_ItemClick;
                miOpenInEditor.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
                miOpenInEditor.Category = editorControl.BarManager.Categories["Edit"];
                miOpenInEditor.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInRuntime;
                BarItemLink miOpenInEditorLink = editorControl.PopupMenu.AddItem(miOpenInEditor);
                miOpenInEditorLink.BeginGroup = true;
            }
            editorControl.BarManager.QueryShowPopupMenu -= barManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Opens the editor's SQL in a new EditorForm, taking the connection from trl first, then
        /// from scriptTrl. No schema is set.
        /// </summary>
        void item_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditorForm frm = new EditorForm();
            frm.ReceiveSql(editorControl.SendSql());
            if (this.trl != null)
            {
                frm.Connection = this.trl.Connection;
            }
            else if (this.scriptTrl != null)
            {
                frm.Connection = this.scriptTrl.Connection;
            }
            Global.MainForm.AddDocument(frm);
        }
        #endregion

        /// <summary>
        /// The option check boxes are wired up, but their handlers have no body.
        /// </summary>
        private void checkEditQueryOnly_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkEditOwner_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkEditColumns_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkEditForceKeyword_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void checkEditComments_CheckedChanged(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Shows or hides the panel and its splitter together, then calls SetNavigator so the map
        /// is connected once it is visible.
        /// </summary>
        public bool ShowNavigator
        {
            get { return showNavigator; }
            set
            {
                showNavigator = value;
                this.panelNavigator.Visible = value;
                this.splitNavigator.Visible = value;
                SetNavigator();
            }
        }

        /// <summary>
        /// Applies the stored width, and collapses the splitter when the stored state is collapsed;
        /// a stored false never expands it.
        /// </summary>
        private void UpdateSettings()
        {
            OracleSettings settings = OracleSettings.Instance;
            panelNavigator.Width = settings.NavigatorWidth;
            if (settings.NavigatorCollapsed) splitNavigator.Collapse();
        }


        /// <summary>
        /// Fires on every resize, including one caused by UpdateSettings, so the stored width
        /// always follows the panel.
        /// </summary>
        private void panelNavigator_Resize(object sender, EventArgs e)
        {
            OracleSettings.Instance.NavigatorWidth = panelNavigator.Width;
        }

        /// <summary>
        /// Stores the collapsed state so that later fills and settings notifications restore it.
        /// </summary>
        private void splitNavigator_SplitterStateToggled(object sender, EventArgs e)
        {
            OracleSettings.Instance.NavigatorCollapsed = this.splitNavigator.IsCollapsed;
        }

        /// <summary>
        /// Settings notification callback; reapplies the navigator layout.
        /// </summary>
        public void SettingsChanged(object sender, EventArgs args)
        {
            UpdateSettings();
        }

        public void RevertSettings(object sender, EventArgs args)
        {   
            //no changes made in this control's settings so revert has nothing to do
        }

    }
}
