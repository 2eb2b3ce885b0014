/*
 * A read-only viewer that shows the generated script of one database object in an editor. The Trl
 * setter binds the object. It detaches the previous one, cancelling its background work if that
 * work is running and can be cancelled, then subscribes to the new one's Updated event and calls
 * ShowScript. ShowScript gets text from a BaseDB2ScriptTrl's Script, using the dependencies
 * checkbox, or from the first row of a BaseSqlTrl's table. It writes that text into the editor
 * through the Script setter. Updated events and dependency toggles re-run ShowScript. The toolbar
 * gets a format-code button, and the context menu can get an item that copies the editor text into
 * a new SQL document.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;

using DevExpress.XtraBars;

using Quest.FastData;

using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Parser;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using EditorControl = Quest.Toad.Editor.EditorControl;
using Quest.Toad.Formatting;
using SqlDocument = Quest.Toad.Gui.SqlDocument;

namespace Quest.Toad.DB2.Dov
{
    public sealed partial class ObjectScriptViewControl : BaseObjectViewControl, ISettingsEventSink, ISimpleExtensible
    {
        /// <summary>
        /// The object currently shown; while it is set, its Updated event is subscribed. Assign it
        /// only through the Trl setter so that subscription stays balanced.
        /// </summary>
        private ITrl trl;
        /// <summary>
        /// When non-null, Parser takes the parser from the current trl's connection instead of
        /// calling ParserShell.
        /// </summary>
        private IConnection m_connection;

        public ObjectScriptViewControl(IConnection connection)
        {
            // Must run first, because the runtime setup below uses editorControl, bar1 and
            // chkDependencies.
            InitializeComponent();

            m_connection = connection;
            // The subscription added here is matched by RemoveSubscriber in Dispose.
            if (Global.InDesignMode == false)
            {
                NotificationManager.AddSubscriber(this);
                editorControl.ReadOnly = true;
                editorControl.Editor.WordWrap = WordWrapType.Word;
                // Handles the Ctrl+Shift+D shortcut that toggles the filter panel.
                editorControl.Editor.KeyDown += EditorKeyDown;

                BarItem formatterButtonManager = ActionFormatCodeItem.CreateFormatCodeControl();
                formatterButtonManager.ImageIndex = 200;
                formatterButtonManager.Appearance.Options.UseImage = true;
                ComponentResourceManager resources = new ComponentResourceManager(typeof(ObjectScriptViewControl));
                formatterButtonManager.Appearance.Image = ((Image)(resources.GetObject("FormatCode.Appearance.Image")));
                formatterButtonManager.Tag = false;
                formatterButtonManager.ItemClick += formatterButtonManager_ItemClick;
                // The format button stays visible but is disabled when MapValidation.IsAppFreeware
                // returns true.
                formatterButtonManager.Enabled = !MapValidation.IsAppFreeware();
                bar1.AddItem(formatterButtonManager);

                // The Open in Editor menu item is added only when IsValidFreeware returns false
                // for this connection.
                if (!MapValidation.IsValidFreeware(connection))
                {
                    BarButtonItem open = new BarButtonItem(editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                    open.ItemClick += OpenInEditor_ItemClick;
                    open.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                    open.Category = editorControl.BarManager.Categories["Edit"];
                    open.Visibility = BarItemVisibility.OnlyInRuntime;
                    // BeginGroup starts a new group, so the item is set apart from the menu items
                    // above it.
                    BarItemLink link = editorControl.PopupMenu.AddItem(open);
                    link.BeginGroup = true;
                }
            }
        }

        private void formatterButtonManager_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Formats the editor's current text with the parser chosen by the Parser property.
            editorControl?.FormatCode(Parser);
        }

        private IParser Parser
        {
            get
            {
                if (m_connection != null)
                {
                    return ((Connection)trl.Connection).Parser;
                }

                return ParserShell.CreateParser;
            }
        }

        private void OpenInEditor_ItemClick(object sender, ItemClickEventArgs e)
        {
            OpenScriptInSQLEditor(this, new ITrl[] { trl });
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Shift+D flips the filter panel. Hiding the panel also unchecks dependencies, so
            // a hidden panel cannot leave dependencies switched on.
            if (e.Control && e.Shift && e.KeyCode == Keys.D)
            {
                FilterPanelVisible = !FilterPanelVisible;
                if (!FilterPanelVisible)
                {
                    chkDependencies.Checked = false;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing Trl detaches the Updated handler and cancels any pending background
                // work before the control goes away.
                Trl = null;
                NotificationManager.RemoveSubscriber(this);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Reuses oldControl when it is already this type; otherwise it builds a new control for
        /// trl.Connection. In both cases it binds trl and hides the filter panel, so the panel
        /// starts hidden after every call.
        /// </summary>
        public static Control CreateControlSqlScript(ShowTrl trl, Control oldControl)
        {
            ObjectScriptViewControl sqlView = null;
            if (oldControl is ObjectScriptViewControl)
            {
                sqlView = (ObjectScriptViewControl)oldControl;
            }
            else
            {
                sqlView = new ObjectScriptViewControl(trl.Connection);
            }

            sqlView.Trl = trl;
            sqlView.FilterPanelVisible = false;
            return sqlView;
        }

        /// <summary>
        /// Takes the script from the last column of the first row and makes sure it ends with a
        /// semicolon. For example, "SELECT 1  " becomes "SELECT 1;", and "X;" is unchanged. An
        /// empty table, or one with no columns, returns string.Empty.
        /// </summary>
        public static string GetSqlTrlScript(BaseSqlTrl trl)
        {
            string script = string.Empty;
            FastTable table = trl.FastTable;
            if (table.Rows.Count > 0 && table.Columns.Count > 0)
            {
                FastRow row = table.Rows[0];
                if (row[table.Columns.Count - 1] != DBNull.Value)
                {
                    script = (string)row[table.Columns.Count - 1];
                    if (!script.EndsWith(";"))
                    {
                        // An empty char array makes TrimEnd remove trailing white space before the
                        // semicolon is added.
                        script = script.TrimEnd(new char[0]) + ";";
                    }
                }
                else
                {
                    // A DBNull cell gets a message in place of a script, and which message depends
                    // on the parsed type.
                    TrlParser parser = new TrlParser(trl);
                    if (parser.Type == "METHOD")
                    {
                        script = Global.GetString("Method has not been implemented!");
                    }
                    else
                    {
                        script = Global.GetString("Script is not available!");
                    }
                }
            }

            return script;
        }

        private void ShowScript(ITrl trl, bool invalidatecache)
        {
            // The wait cursor is restored in finally even when fetching the script throws.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                BaseDB2ScriptTrl sq = trl as BaseDB2ScriptTrl;

                // Sets the connection and schema before the text, so the editor works in the
                // object's context.
                editorControl.Connection = trl.Connection;
                editorControl.SelectedDatabase = trl.Parser.Schema;

                // A DB2 script object takes precedence, and the return skips the BaseSqlTrl path.
                // A trl of neither type leaves the editor text unchanged.
                if (sq != null)
                {
                    sq.ShowDependencies = chkDependencies.Checked;
                    // Only the dependencies checkbox passes true, so toggling it makes the script
                    // be regenerated instead of read from the cache.
                    if (invalidatecache)
                    {
                        sq.InvalidateCache();
                    }

                    string theScript = sq.Script;

                    Logger.WriteTrace("ObjectScriptViewControl got the script for {0}.", sq);
                    Script = theScript;
                    Logger.WriteTrace("ObjectScriptViewControl has set the script for {0}.", sq);
                    return;
                }

                BaseSqlTrl t = trl as BaseSqlTrl;
                if (t != null)
                {
                    Script = GetSqlTrlScript(trl as BaseSqlTrl);
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        public static void OpenScriptInSQLEditor(object sender, ITrl[] trls)
        {
            ObjectScriptViewControl oScrViewerCtrl = sender as ObjectScriptViewControl;
            // Does nothing unless sender is a viewer whose editor holds text. That text goes into
            // a newly created SQL document.
            if (oScrViewerCtrl != null && oScrViewerCtrl.editorControl.Editor.Text.Length > 0)
            {
                string slqContent = oScrViewerCtrl.editorControl.Editor.Text;
                SqlDocument sqlDoc = SqlDocument.NewSqlDocument();
                sqlDoc.ReceiveSql(slqContent);
            }
        }


        internal ITrl Trl
        {
            set
            {
                // Assigning the same object again does nothing, including no redraw.
                if (trl != value)
                {
                    if (trl != null)
                    {
                        ITrlUpdate u = trl as ITrlUpdate;
                        // Detaches the old object first so that its later updates cannot overwrite
                        // the new script.
                        u.Updated -= Updated;
                        IBackgroundTask t = trl as IBackgroundTask;
                        // Cancels only a task that is still running and reports that it can be
                        // cancelled.
                        if (t != null && t.Processing && t.CanCancel)
                        {
                            t.Cancel();
                        }
                    }

                    trl = value;
                    if (trl != null)
                    {
                        ((ITrlUpdate)trl).Updated += Updated;
                        ShowScript(trl, false);
                    }
                    else
                    {
                        // Passing null shows the placeholder message instead of an empty editor.
                        Script = null;
                    }
                }
            }
        }

        public string Script
        {
            set
            {
                if (value == null)
                {
                    editorControl.Editor.Text = Global.GetString("-- Generating script in background");
                }
                else
                {
                    editorControl.Editor.Text = value;
                }
            }
        }

        public bool FilterPanelVisible
        {
            get
            {
                return pnlOptions.Visible;
            }
            set
            {
                // The splitter is shown and hidden together with the panel it collapses.
                pnlOptions.Visible = value;
                collapsibleSplitter.Visible = value;
            }
        }

        private void Updated(object sender, EventArgs args)
        {
            // Re-reads the script without invalidating the cache, because the object itself
            // reported new content.
            ShowScript(trl, false);
        }

        private void filterChanges(object sender, EventArgs e)
        {
            ShowScript(trl, false);
        }

        private void UpdateSettings()
        {
            editorControl.Editor.WordWrap = WordWrapType.Word;
        }

        private void chkDependencies_CheckedChanged(object sender, EventArgs e)
        {
            // Passes true so the script is rebuilt with the new ShowDependencies setting.
            ShowScript(trl, true);
        }

        #region ISettingsEventSink Members

        public void SettingsChanged(object sender, EventArgs args)
        {
            // Re-applies word wrap when global settings change, because the editor does not use
            // global settings.
            UpdateSettings();
        }

        public void RevertSettings(object sender, EventArgs args)
        {
        }

        #endregion

        #region ISimpleExtensible Members
        public ITrl[] GetDataTrls()
        {
            // Always a one-element array, and its element is null when no object is bound.
            return new ITrl[] { trl };
        }
        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }
        #endregion
        public int GetSelCount()
        {
            return editorControl.SendSql().Length;
        }

        public Control MainControl
        {
            get { return editorControl; }
        }

        public string InvocationPoint
        {
            get
            {
                return "DB2.SCRIPT";
            }
        }

        private void bar1_DockChanged(object sender, EventArgs e)
        {
        }
    }
}
