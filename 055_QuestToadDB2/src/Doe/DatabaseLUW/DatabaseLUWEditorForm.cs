/*
 * Provides an editor form that alters an existing DB2 LUW database by building a script of storage
 * path, AUTOCONFIGURE and comment changes. On load the connection version decides which storage
 * page is shown: none below 8.2.2, the pre-9.7 page that only adds paths, or the 9.7 page that can
 * also drop existing paths. Each storage page is filled from snapshot views of current paths and
 * gets a shared folder-browser cell editor for typing or browsing new paths. Grid rows are told
 * apart by tag objects and a status column, which the button handlers update. GetScript then reads
 * the visible page, the autoconfigure settings and the comment box, checks the paths, and returns
 * the script plus a notification.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Nodes;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Controls;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Doe.DatabaseCommon;
using Quest.Toad.DB2.FTP;
using Quest.Toad.DB2.Hover.Doe.DatabaseLUW;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.DB2.Trl.LUWDatabase;
using Quest.Toad.DB2.Wizards.DatabaseLUW;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.TreeList;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Utility;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.DB2.Trl.Parameters;
using Quest.Toad.DB2.Version95;

namespace Quest.Toad.DB2.Doe.DatabaseLUW
{
    public class DatabaseLUWEditorForm : DB2BaseDoeForm
    {
        /// <summary>
        /// Set on load from the form's Trl and cast without a check, so the form only works with
        /// LUW database Trls.
        /// </summary>
        private LUWDatabaseTrl m_databaseTrl;
        /// <summary>
        /// Set on load. Used to read the version, location, comment and statement terminator, and
        /// to run the snapshot queries.
        /// </summary>
        private DB2ToadConnection m_connection;
        /// <summary>
        /// Number of distinct existing paths loaded into the 9.7 grid.
        /// </summary>
        private int m_existingPathCount;
        /// <summary>
        /// Maps each existing storage path to its original status and path, so a row marked DROP
        /// can get its old status back on undo.
        /// </summary>
        private Dictionary<string, object[]> m_paths;
        /// <summary>
        /// Trimmed from the end of every path before it is checked or scripted. It becomes a
        /// backslash for Windows servers.
        /// </summary>
        private char pathChar = '/';
        private bool isWindows;
        /// <summary>
        /// Boxed values used as node tags. Tags are compared as object references, so a node counts
        /// as existing or new only if it was tagged with these exact static instances, not just an
        /// equal integer.
        /// </summary>
        private static readonly object PathExists = 1;
        private static readonly object NewPath = 0;
        /// <summary>
        /// Captions for the 9.7 remove button, with an ampersand mnemonic. The remove handler also
        /// compares the current caption against UndoDropText to decide whether a click drops or
        /// restores a path.
        /// </summary>
        private static readonly string RemoveText = "&" + Toad.Util.Global.GetString("Remove");
        private static readonly string DropText = "&" + Toad.Util.Global.GetString("Drop");
        private static readonly string UndoDropText = "&" + Toad.Util.Global.GetString("Undo Drop");
        private string m_existingComment;
        /// <summary>
        /// Handler passed to the folder-browser factory when the cell editor is created.
        /// </summary>
        private EventHandler fbEditorChangedEvent;
        /// <summary>
        /// Shared cell editor for the path column. Its Tag holds a FolderBrowserControl that
        /// Dispose releases.
        /// </summary>
        private RepositoryItemButtonEdit fbEditor;

        public DatabaseLUWEditorForm()
        {
            InitializeComponent();
            DatabaseType = "DATABASE";
        }

        /// <summary>
        /// Enables the bar item only when its UI action has at least one data Trl and the DB2
        /// install is not a data server client. With no data Trls the item is disabled, and an item
        /// with no action entry is left unchanged.
        /// </summary>
        public static void CheckDSDUsed(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                ITrl[] dataTrls = entry.UIInvocationPoint.GetDataTrls();
                if (dataTrls != null && dataTrls.Length > 0)
                {
                    item.Enabled = (DB2Utils.ActiveDB2Interface.InstallationType !=DB2InstallationType.DataServerClient);
                }
                else
                {
                    item.Enabled = false;
                }
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// The form only handles LUW database Trls that belong to this form's own connection.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return trl is LUWDatabaseTrl && trl.Connection == Connection;
        }

        /// <summary>
        /// Only the visible storage page is read. Any validation error returns the errors with no
        /// script. Otherwise ALTER DATABASE statements get their own COMMIT, and AUTOCONFIGURE and
        /// the comment change share a second COMMIT.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo retVal = new ScriptInfo();
            string scriptText = string.Empty;
            string alterText = string.Empty;
            string autoText = string.Empty;
            string commentText = string.Empty;
            List<string> pathList = new List<string>();
            List<string> dropList = new List<string>();
            string path;
            bool tooLongError = false;
            bool duplicateError = false;
            bool dropAllError = false;

            DoePageControl page = null;
            ToadTreeList controlList = null;

            if (pageStorage.ShowPage)
            {
                page = pageStorage;
                controlList = newPaths;
                foreach (TreeListNode node in newPaths.Nodes)
                {
                    // Example: " /db2/data/ " trims to "/db2/data/" and then, with pathChar '/',
                    // to "/db2/data". Blank rows are skipped.
                    path = node[0].ToString().Trim().TrimEnd(pathChar);
                    if (!string.IsNullOrEmpty(path))
                    {
                        // Paths longer than 175 characters are not added. They raise a single
                        // error for the whole list.
                        if (path.Length <= 175)
                            pathList.Add(path);
                        else
                            tooLongError = true;
                    }
                }
            }
            else if (pageStorageV97.ShowPage)
            {
                page = pageStorageV97;
                controlList = pathsV97;
                int pathCount = 0;
                foreach (TreeListNode node in pathsV97.Nodes)
                {
                    // On the 9.7 grid, column 1 holds the path and column 0 holds the status (for
                    // example ADD, DROP, or a state read from the database).
                    path = node[1].ToString().Trim().TrimEnd(pathChar);

                    if (!string.IsNullOrEmpty(path))
                    {
                        // Pairwise check against every other row after the same trimming. Two rows
                        // "/a" and "/a/" count as duplicates.
                        foreach (TreeListNode checknode in pathsV97.Nodes)
                        {
                            if (node != checknode && path == checknode[1].ToString().Trim().TrimEnd(pathChar))
                                duplicateError = true;
                        }

                        // StartsWith catches both DROP and DROP_PENDING, so pathCount is the
                        // number of non-blank paths that will remain.
                        if (!node[0].ToString().StartsWith("DROP"))
                            pathCount++;
                    }
                }
                // Also true when the grid has no non-blank path at all.
                if (pathCount == 0)
                    dropAllError = true;

                foreach (TreeListNode node in pathsV97.Nodes)
                {
                    path = node[1].ToString().Trim().TrimEnd(pathChar);
                    if (!string.IsNullOrEmpty(path))
                    {
                        // Second pass, reached only when validation may pass. New rows are added,
                        // and existing rows are dropped only when their status is exactly "DROP",
                        // so DROP_PENDING rows produce no statement.
                        if (node.Tag == NewPath)
                        {
                            if (path.Length <= 175)
                                pathList.Add(path);
                            else
                                tooLongError = true;
                        }
                        else if (node.Tag == PathExists && node[0].ToString() == "DROP")
                            dropList.Add(path);
                    }
                }
            }

            if (tooLongError)
                retVal.Errors.Add(new ScriptError(Global.GetString("Storage path too long"), Global.GetString("Storage path exceeds 175 characters"), page, controlList));
            if (duplicateError)
                retVal.Errors.Add(new ScriptError(Global.GetString("Duplicate storage path names"), Global.GetString("Duplicate storage path names are not permitted"), page, controlList));
            if (dropAllError)
                retVal.Errors.Add(new ScriptError(Global.GetString("Cannot drop all storage paths"), Global.GetString("Automatic storage databases must have at least one storage path"), page, controlList));

            // Errors are returned before any text is built, so the caller gets either errors or a
            // script, never both.
            if (retVal.Errors.Count > 0)
                return retVal;

            if (pathList.Count > 0 || dropList.Count > 0)
            {
                // Example with pathList ["/a", "/b's"]: ALTER DATABASE, then ADD STORAGE ON, then
                // '/a', and '/b''s' on indented lines, then the terminator. Single quotes are
                // doubled to keep each literal valid.
                alterText += "ALTER DATABASE";
                if (pathList.Count > 0)
                {
                    alterText += Environment.NewLine + "  ADD STORAGE ON ";
                    for (int i = 0; i < pathList.Count; i++)
                    {
                        if (i > 0)
                            alterText += ",";
                        alterText += Environment.NewLine + "    '" + pathList[i].Replace("'", "''") + "'";
                    }
                }
                if (dropList.Count > 0)
                {
                    alterText += Environment.NewLine + "  DROP STORAGE ON ";
                    for (int i = 0; i < dropList.Count; i++)
                    {
                        if (i > 0)
                            alterText += ",";
                        alterText += Environment.NewLine + "    '" + dropList[i].Replace("'", "''") + "'";
                    }
                }
                alterText += m_connection.StatementTerminator;
            }

            // Builds AUTOCONFIGURE [USING grid settings] APPLY choice [ON CURRENT NODE] as one
            // statement. The USING clause is left out when the grid returns nothing.
            if (ckeAutoconfigure.Checked)
            {
                autoText += "AUTOCONFIGURE";
                string usingString = autoconfigureGridControl.UsingString;
                if (!string.IsNullOrEmpty(usingString))
                    autoText += " USING " + usingString;
                autoText += " APPLY " + cbxApply.Text;
                if (ckeCurrentNode.Checked)
                    autoText += " ON CURRENT NODE";

                autoText += m_connection.StatementTerminator;
            }

            // Emitted only for a non-blank comment that differs from the text loaded on open. The
            // untrimmed text is compared, so adding only trailing spaces still counts as a change.
            if (!string.IsNullOrEmpty(edtComment.Text.Trim()) && edtComment.Text != m_existingComment)
            {
                commentText += "CHANGE DATABASE ";
                // When no path is entered the statement names the connection's database. When a
                // path is entered it names the location and adds an ON clause with that path.
                if (string.IsNullOrEmpty(fbDBPath.ButtonEdit.Text))
                    commentText += m_connection.Database;
                else
                    commentText += m_connection.Location;
                commentText += " COMMENT ";
                if (!string.IsNullOrEmpty(fbDBPath.ButtonEdit.Text))
                    commentText += "ON '" + fbDBPath.ButtonEdit.Text + "' ";
                commentText += "WITH \"" + edtComment.Text.Trim() + "\"";
                commentText += m_connection.StatementTerminator;
            }

            // A COMMIT follows the ALTER block right away, before any AUTOCONFIGURE or comment
            // statement.
            if (!string.IsNullOrEmpty(alterText))
                scriptText += alterText + Environment.NewLine + Environment.NewLine + "COMMIT" + m_connection.StatementTerminator;

            // AUTOCONFIGURE and the comment change are joined by blank lines and closed with one
            // COMMIT.
            if (!string.IsNullOrEmpty(autoText) || !string.IsNullOrEmpty(commentText))
            {
                if (!string.IsNullOrEmpty(autoText))
                {
                    if (!string.IsNullOrEmpty(scriptText))
                        scriptText += Environment.NewLine + Environment.NewLine;
                    scriptText += autoText;
                }
                if (!string.IsNullOrEmpty(commentText))
                {
                    if (!string.IsNullOrEmpty(scriptText))
                        scriptText += Environment.NewLine + Environment.NewLine;
                    scriptText += commentText;
                }
                scriptText += Environment.NewLine + Environment.NewLine + "COMMIT" + m_connection.StatementTerminator;
            }

            NotificationInfo message = new NotificationInfo(Toad.Notification.ObjectActivity.ALTER, Trl);
            // When AUTOCONFIGURE applies changes (any choice other than NONE), the notification
            // also names the database parameters Trl. If the choice mentions DBRM, it also names
            // the database manager parameters Trl, so both can refresh.
            if (!string.IsNullOrEmpty(autoText) && cbxApply.Text != "NONE")
            {
                message.ExtraTrls.Add(new DBParametersTrl(m_connection.TypeTrlPath + "INFO/DBPARAMETERS", m_connection));
                if (cbxApply.Text.Contains("DBRM"))
                    message.ExtraTrls.Add(new ShowParametersTrl(m_connection.TypeTrlPath + "INFO/DBMPARAMETERS", m_connection));
            }
            message.Append(scriptText);
            retVal.NotificationInfo.Add(message);
            return retVal;
        }


        /// <summary>
        /// Releases the FolderBrowserControl kept in the cell editor's Tag before the editor
        /// itself, then clears the field, and then runs the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
                if (this.fbEditor != null)
                {
                    IDisposable iFbEditor = this.fbEditor.Tag as IDisposable;
                    if (iFbEditor != null)
                    {
                        iFbEditor.Dispose();
                    }

                    this.fbEditor.Tag = null;
                    this.fbEditor.Dispose();
                    this.fbEditor = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseLUWEditorForm));
            this.pageStorage = new Quest.Toad.Doe.Base.DoePageControl();
            this.lblNewPaths = new DevExpress.XtraEditors.LabelControl();
            this.lblCurrentPaths = new DevExpress.XtraEditors.LabelControl();
            this.btnRemovePath = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddPath = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveUp = new DevExpress.XtraEditors.SimpleButton();
            this.newPaths = new Quest.Toad.TreeList.ToadTreeList();
            this.newStoragePath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.currentPaths = new Quest.Toad.TreeList.ToadTreeList();
            this.Partition = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.storagePath = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.edtDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.pageComment = new Quest.Toad.Doe.Base.DoePageControl();
            this.fbDBPath = new Quest.Toad.DB2.FTP.FolderBrowserControl();
            this.edtComment = new DevExpress.XtraEditors.TextEdit();
            this.lblComment = new DevExpress.XtraEditors.LabelControl();
            this.lblOnPath = new DevExpress.XtraEditors.LabelControl();
            this.pageAutoconfigure = new Quest.Toad.Doe.Base.DoePageControl();
            this.autoconfigureGridControl = new Quest.Toad.DB2.Wizards.DatabaseLUW.DatabaseAutoconfigureGridControl();
            this.ckeCurrentNode = new DevExpress.XtraEditors.CheckEdit();
            this.ckeAutoconfigure = new DevExpress.XtraEditors.CheckEdit();
            this.cbxApply = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblApply = new Quest.Toad.Controls.ToadLabel();
            this.pageStorageV97 = new Quest.Toad.Doe.Base.DoePageControl();
            this.lblPathsV97 = new DevExpress.XtraEditors.LabelControl();
            this.btnRemovePathV97 = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddPathV97 = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveDownV97 = new DevExpress.XtraEditors.SimpleButton();
            this.btnPathMoveUpV97 = new DevExpress.XtraEditors.SimpleButton();
            this.pathsV97 = new Quest.Toad.TreeList.ToadTreeList();
            this.pathStatusV97 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.storagePathV97 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.edtDatabaseNameV97 = new DevExpress.XtraEditors.TextEdit();
            this.lblNameV97 = new DevExpress.XtraEditors.LabelControl();
            this.pageStorage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newPaths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentPaths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseName.Properties)).BeginInit();
            this.pageComment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).BeginInit();
            this.pageAutoconfigure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckeCurrentNode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutoconfigure.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxApply.Properties)).BeginInit();
            this.pageStorageV97.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pathsV97)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseNameV97.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // pageStorage
            // 
            this.pageStorage.Controls.Add(this.lblNewPaths);
            this.pageStorage.Controls.Add(this.lblCurrentPaths);
            this.pageStorage.Controls.Add(this.btnRemovePath);
            this.pageStorage.Controls.Add(this.btnAddPath);
            this.pageStorage.Controls.Add(this.btnPathMoveDown);
            this.pageStorage.Controls.Add(this.btnPathMoveUp);
            this.pageStorage.Controls.Add(this.newPaths);
            this.pageStorage.Controls.Add(this.currentPaths);
            this.pageStorage.Controls.Add(this.lblName);
            this.pageStorage.Controls.Add(this.edtDatabaseName);
            resources.ApplyResources(this.pageStorage, "pageStorage");
            this.helpTopicProvider.SetHelpFile(this.pageStorage, "");
            this.helpTopicProvider.SetHelpTopic(this.pageStorage, "");
            this.pageStorage.ImageIndex = 44;
            this.pageStorage.Name = "pageStorage";
            this.pageStorage.ShowLabel = false;
            this.pageStorage.ShowPage = true;
            // 
            // lblNewPaths
            // 
            resources.ApplyResources(this.lblNewPaths, "lblNewPaths");
            this.helpTopicProvider.SetHelpFile(this.lblNewPaths, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNewPaths, "");
            this.lblNewPaths.Name = "lblNewPaths";
            // 
            // lblCurrentPaths
            // 
            resources.ApplyResources(this.lblCurrentPaths, "lblCurrentPaths");
            this.helpTopicProvider.SetHelpFile(this.lblCurrentPaths, "");
            this.helpTopicProvider.SetHelpTopic(this.lblCurrentPaths, "");
            this.lblCurrentPaths.Name = "lblCurrentPaths";
            // 
            // btnRemovePath
            // 
            resources.ApplyResources(this.btnRemovePath, "btnRemovePath");
            this.globalImageListManager.SetGlobalImages(this.btnRemovePath, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemovePath, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemovePath, "");
            this.btnRemovePath.Name = "btnRemovePath";
            this.btnRemovePath.TabStop = false;
            this.btnRemovePath.Click += new System.EventHandler(this.btnRemovePath_Click);
            // 
            // btnAddPath
            // 
            resources.ApplyResources(this.btnAddPath, "btnAddPath");
            this.globalImageListManager.SetGlobalImages(this.btnAddPath, null);
            this.helpTopicProvider.SetHelpFile(this.btnAddPath, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddPath, "");
            this.btnAddPath.Name = "btnAddPath";
            this.btnAddPath.TabStop = false;
            this.btnAddPath.Click += new System.EventHandler(this.btnAddPath_Click);
            // 
            // btnPathMoveDown
            // 
            resources.ApplyResources(this.btnPathMoveDown, "btnPathMoveDown");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveDown, "ImageList");
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveDown, "");
            this.btnPathMoveDown.ImageIndex = 26;
            this.btnPathMoveDown.Name = "btnPathMoveDown";
            this.btnPathMoveDown.TabStop = false;
            this.btnPathMoveDown.Click += new System.EventHandler(this.btnPathMoveDown_Click);
            // 
            // btnPathMoveUp
            // 
            resources.ApplyResources(this.btnPathMoveUp, "btnPathMoveUp");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveUp, "ImageList");
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveUp, "");
            this.btnPathMoveUp.ImageIndex = 25;
            this.btnPathMoveUp.Name = "btnPathMoveUp";
            this.btnPathMoveUp.TabStop = false;
            this.btnPathMoveUp.ToolTipController = this.toolTip;
            this.btnPathMoveUp.Click += new System.EventHandler(this.btnPathMoveUp_Click);
            // 
            // newPaths
            // 
            resources.ApplyResources(this.newPaths, "newPaths");
            this.newPaths.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.newStoragePath});
            this.newPaths.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.newPaths, null);
            this.helpTopicProvider.SetHelpFile(this.newPaths, "");
            this.helpTopicProvider.SetHelpTopic(this.newPaths, "");
            this.newPaths.KeyFieldName = "";
            this.newPaths.Name = "newPaths";
            this.newPaths.OptionsBehavior.AllowIncrementalSearch = true;
            this.newPaths.OptionsBehavior.AutoNodeHeight = false;
            this.newPaths.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.newPaths.OptionsView.ShowIndicator = false;
            this.newPaths.OptionsView.ShowRoot = false;
            this.newPaths.TabStop = false;
            this.newPaths.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.newPaths.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.newPaths_FocusedNodeChanged);
            // 
            // newStoragePath
            // 
            resources.ApplyResources(this.newStoragePath, "newStoragePath");
            this.newStoragePath.FieldName = "Storage Path";
            this.newStoragePath.Name = "newStoragePath";
            // 
            // currentPaths
            // 
            resources.ApplyResources(this.currentPaths, "currentPaths");
            this.currentPaths.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Partition,
            this.storagePath});
            this.currentPaths.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.currentPaths, null);
            this.helpTopicProvider.SetHelpFile(this.currentPaths, "");
            this.helpTopicProvider.SetHelpTopic(this.currentPaths, "");
            this.currentPaths.KeyFieldName = "";
            this.currentPaths.Name = "currentPaths";
            this.currentPaths.OptionsBehavior.AllowIncrementalSearch = true;
            this.currentPaths.OptionsBehavior.AutoNodeHeight = false;
            this.currentPaths.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.currentPaths.OptionsView.ShowIndicator = false;
            this.currentPaths.OptionsView.ShowRoot = false;
            this.currentPaths.TabStop = false;
            this.currentPaths.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            // 
            // Partition
            // 
            resources.ApplyResources(this.Partition, "Partition");
            this.Partition.FieldName = "Partition";
            this.Partition.Name = "Partition";
            this.Partition.OptionsColumn.AllowEdit = false;
            this.Partition.OptionsColumn.AllowMove = false;
            this.Partition.OptionsColumn.AllowSort = false;
            this.Partition.OptionsColumn.ReadOnly = true;
            // 
            // storagePath
            // 
            resources.ApplyResources(this.storagePath, "storagePath");
            this.storagePath.FieldName = "Storage Path";
            this.storagePath.Name = "storagePath";
            this.storagePath.OptionsColumn.AllowEdit = false;
            this.storagePath.OptionsColumn.AllowMove = false;
            this.storagePath.OptionsColumn.AllowSort = false;
            this.storagePath.OptionsColumn.ReadOnly = true;
            // 
            // lblName
            // 
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // edtDatabaseName
            // 
            resources.ApplyResources(this.edtDatabaseName, "edtDatabaseName");
            this.helpTopicProvider.SetHelpFile(this.edtDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDatabaseName, "");
            this.edtDatabaseName.Name = "edtDatabaseName";
            // 
            // pageComment
            // 
            this.pageComment.Controls.Add(this.fbDBPath);
            this.pageComment.Controls.Add(this.edtComment);
            this.pageComment.Controls.Add(this.lblComment);
            this.pageComment.Controls.Add(this.lblOnPath);
            resources.ApplyResources(this.pageComment, "pageComment");
            this.helpTopicProvider.SetHelpFile(this.pageComment, "");
            this.helpTopicProvider.SetHelpTopic(this.pageComment, "");
            this.pageComment.ImageIndex = 44;
            this.pageComment.Name = "pageComment";
            this.pageComment.ShowLabel = false;
            this.pageComment.ShowPage = true;
            // 
            // fbDBPath
            // 
            resources.ApplyResources(this.fbDBPath, "fbDBPath");
            this.fbDBPath.FTPConnection = null;
            this.helpTopicProvider.SetHelpFile(this.fbDBPath, "");
            this.helpTopicProvider.SetHelpTopic(this.fbDBPath, "");
            this.fbDBPath.HostName = "";
            this.fbDBPath.IsWindows = false;
            this.fbDBPath.LastFTPDirectory = null;
            this.fbDBPath.LastWindowsDirectory = null;
            this.fbDBPath.Name = "fbDBPath";
            this.fbDBPath.Password = "";
            this.fbDBPath.UserID = "";
            // 
            // edtComment
            // 
            resources.ApplyResources(this.edtComment, "edtComment");
            this.helpTopicProvider.SetHelpFile(this.edtComment, "");
            this.helpTopicProvider.SetHelpTopic(this.edtComment, "");
            this.edtComment.Name = "edtComment";
            this.edtComment.Properties.MaxLength = 30;
            // 
            // lblComment
            // 
            this.helpTopicProvider.SetHelpFile(this.lblComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lblComment, "");
            resources.ApplyResources(this.lblComment, "lblComment");
            this.lblComment.Name = "lblComment";
            // 
            // lblOnPath
            // 
            this.helpTopicProvider.SetHelpFile(this.lblOnPath, "");
            this.helpTopicProvider.SetHelpTopic(this.lblOnPath, "");
            resources.ApplyResources(this.lblOnPath, "lblOnPath");
            this.lblOnPath.Name = "lblOnPath";
            // 
            // pageAutoconfigure
            // 
            this.pageAutoconfigure.Controls.Add(this.autoconfigureGridControl);
            this.pageAutoconfigure.Controls.Add(this.ckeCurrentNode);
            this.pageAutoconfigure.Controls.Add(this.ckeAutoconfigure);
            this.pageAutoconfigure.Controls.Add(this.cbxApply);
            this.pageAutoconfigure.Controls.Add(this.lblApply);
            resources.ApplyResources(this.pageAutoconfigure, "pageAutoconfigure");
            this.helpTopicProvider.SetHelpFile(this.pageAutoconfigure, "");
            this.helpTopicProvider.SetHelpTopic(this.pageAutoconfigure, "");
            this.pageAutoconfigure.ImageIndex = 44;
            this.pageAutoconfigure.Name = "pageAutoconfigure";
            this.pageAutoconfigure.ShowLabel = false;
            this.pageAutoconfigure.ShowPage = true;
            // 
            // autoconfigureGridControl
            // 
            resources.ApplyResources(this.autoconfigureGridControl, "autoconfigureGridControl");
            this.helpTopicProvider.SetHelpFile(this.autoconfigureGridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.autoconfigureGridControl, "");
            this.autoconfigureGridControl.Name = "autoconfigureGridControl";
            // 
            // ckeCurrentNode
            // 
            this.helpTopicProvider.SetHelpFile(this.ckeCurrentNode, "");
            this.helpTopicProvider.SetHelpTopic(this.ckeCurrentNode, "");
            resources.ApplyResources(this.ckeCurrentNode, "ckeCurrentNode");
            this.ckeCurrentNode.Name = "ckeCurrentNode";
            this.ckeCurrentNode.Properties.AutoWidth = true;
            this.ckeCurrentNode.Properties.Caption = resources.GetString("ckeCurrentNode.Properties.Caption");
            // 
            // ckeAutoconfigure
            // 
            this.helpTopicProvider.SetHelpFile(this.ckeAutoconfigure, "");
            this.helpTopicProvider.SetHelpTopic(this.ckeAutoconfigure, "");
            resources.ApplyResources(this.ckeAutoconfigure, "ckeAutoconfigure");
            this.ckeAutoconfigure.Name = "ckeAutoconfigure";
            this.ckeAutoconfigure.Properties.AutoWidth = true;
            this.ckeAutoconfigure.Properties.Caption = resources.GetString("ckeAutoconfigure.Properties.Caption");
            this.ckeAutoconfigure.CheckedChanged += new System.EventHandler(this.Autoconfigure_CheckedChanged);
            // 
            // cbxApply
            // 
            resources.ApplyResources(this.cbxApply, "cbxApply");
            this.helpTopicProvider.SetHelpFile(this.cbxApply, "");
            this.helpTopicProvider.SetHelpTopic(this.cbxApply, "");
            this.cbxApply.Name = "cbxApply";
            this.cbxApply.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbxApply.Properties.Buttons"))))});
            this.cbxApply.Properties.Items.AddRange(new object[] {
            resources.GetString("cbxApply.Properties.Items"),
            resources.GetString("cbxApply.Properties.Items1"),
            resources.GetString("cbxApply.Properties.Items2")});
            this.cbxApply.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblApply
            // 
            resources.ApplyResources(this.lblApply, "lblApply");
            this.globalImageListManager.SetGlobalImages(this.lblApply, null);
            this.helpTopicProvider.SetHelpFile(this.lblApply, "");
            this.helpTopicProvider.SetHelpTopic(this.lblApply, "");
            this.lblApply.Name = "lblApply";
            // 
            // pageStorageV97
            // 
            this.pageStorageV97.Controls.Add(this.lblPathsV97);
            this.pageStorageV97.Controls.Add(this.btnRemovePathV97);
            this.pageStorageV97.Controls.Add(this.btnAddPathV97);
            this.pageStorageV97.Controls.Add(this.btnPathMoveDownV97);
            this.pageStorageV97.Controls.Add(this.btnPathMoveUpV97);
            this.pageStorageV97.Controls.Add(this.pathsV97);
            this.pageStorageV97.Controls.Add(this.edtDatabaseNameV97);
            this.pageStorageV97.Controls.Add(this.lblNameV97);
            resources.ApplyResources(this.pageStorageV97, "pageStorageV97");
            this.helpTopicProvider.SetHelpFile(this.pageStorageV97, "");
            this.helpTopicProvider.SetHelpTopic(this.pageStorageV97, "");
            this.pageStorageV97.ImageIndex = 44;
            this.pageStorageV97.Name = "pageStorageV97";
            this.pageStorageV97.ShowLabel = false;
            this.pageStorageV97.ShowPage = true;
            // 
            // lblPathsV97
            // 
            resources.ApplyResources(this.lblPathsV97, "lblPathsV97");
            this.helpTopicProvider.SetHelpFile(this.lblPathsV97, "");
            this.helpTopicProvider.SetHelpTopic(this.lblPathsV97, "");
            this.lblPathsV97.Name = "lblPathsV97";
            // 
            // btnRemovePathV97
            // 
            resources.ApplyResources(this.btnRemovePathV97, "btnRemovePathV97");
            this.globalImageListManager.SetGlobalImages(this.btnRemovePathV97, null);
            this.helpTopicProvider.SetHelpFile(this.btnRemovePathV97, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemovePathV97, "");
            this.btnRemovePathV97.Name = "btnRemovePathV97";
            this.btnRemovePathV97.TabStop = false;
            this.btnRemovePathV97.Click += new System.EventHandler(this.btnRemovePathV97_Click);
            // 
            // btnAddPathV97
            // 
            resources.ApplyResources(this.btnAddPathV97, "btnAddPathV97");
            this.globalImageListManager.SetGlobalImages(this.btnAddPathV97, null);
            this.helpTopicProvider.SetHelpFile(this.btnAddPathV97, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddPathV97, "");
            this.btnAddPathV97.Name = "btnAddPathV97";
            this.btnAddPathV97.TabStop = false;
            this.btnAddPathV97.Click += new System.EventHandler(this.btnAddPathV97_Click);
            // 
            // btnPathMoveDownV97
            // 
            resources.ApplyResources(this.btnPathMoveDownV97, "btnPathMoveDownV97");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveDownV97, "ImageList");
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveDownV97, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveDownV97, "");
            this.btnPathMoveDownV97.ImageIndex = 26;
            this.btnPathMoveDownV97.Name = "btnPathMoveDownV97";
            this.btnPathMoveDownV97.TabStop = false;
            this.btnPathMoveDownV97.Click += new System.EventHandler(this.btnPathMoveDownV97_Click);
            // 
            // btnPathMoveUpV97
            // 
            resources.ApplyResources(this.btnPathMoveUpV97, "btnPathMoveUpV97");
            this.globalImageListManager.SetGlobalImages(this.btnPathMoveUpV97, "ImageList");
            this.helpTopicProvider.SetHelpFile(this.btnPathMoveUpV97, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPathMoveUpV97, "");
            this.btnPathMoveUpV97.ImageIndex = 25;
            this.btnPathMoveUpV97.Name = "btnPathMoveUpV97";
            this.btnPathMoveUpV97.TabStop = false;
            this.btnPathMoveUpV97.ToolTipController = this.toolTip;
            this.btnPathMoveUpV97.Click += new System.EventHandler(this.btnPathMoveUpV97_Click);
            // 
            // pathsV97
            // 
            resources.ApplyResources(this.pathsV97, "pathsV97");
            this.pathsV97.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.pathStatusV97,
            this.storagePathV97});
            this.pathsV97.CustomizationFormBounds = new System.Drawing.Rectangle(496, 296, 208, 158);
            this.globalImageListManager.SetGlobalImages(this.pathsV97, null);
            this.helpTopicProvider.SetHelpFile(this.pathsV97, "");
            this.helpTopicProvider.SetHelpTopic(this.pathsV97, "");
            this.pathsV97.KeyFieldName = "";
            this.pathsV97.Name = "pathsV97";
            this.pathsV97.OptionsBehavior.AllowIncrementalSearch = true;
            this.pathsV97.OptionsBehavior.AutoNodeHeight = false;
            this.pathsV97.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.pathsV97.OptionsView.ShowIndicator = false;
            this.pathsV97.OptionsView.ShowRoot = false;
            this.pathsV97.TabStop = false;
            this.pathsV97.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Percent50;
            this.pathsV97.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.pathsV97_FocusedNodeChanged);
            // 
            // pathStatusV97
            // 
            resources.ApplyResources(this.pathStatusV97, "pathStatusV97");
            this.pathStatusV97.FieldName = "Status";
            this.pathStatusV97.Name = "pathStatusV97";
            // 
            // storagePathV97
            // 
            resources.ApplyResources(this.storagePathV97, "storagePathV97");
            this.storagePathV97.FieldName = "Storage Path";
            this.storagePathV97.Name = "storagePathV97";
            // 
            // edtDatabaseNameV97
            // 
            resources.ApplyResources(this.edtDatabaseNameV97, "edtDatabaseNameV97");
            this.helpTopicProvider.SetHelpFile(this.edtDatabaseNameV97, "");
            this.helpTopicProvider.SetHelpTopic(this.edtDatabaseNameV97, "");
            this.edtDatabaseNameV97.Name = "edtDatabaseNameV97";
            // 
            // lblNameV97
            // 
            this.helpTopicProvider.SetHelpFile(this.lblNameV97, "");
            this.helpTopicProvider.SetHelpTopic(this.lblNameV97, "");
            resources.ApplyResources(this.lblNameV97, "lblNameV97");
            this.lblNameV97.Name = "lblNameV97";
            // 
            // DatabaseLUWEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pageComment);
            this.Controls.Add(this.pageAutoconfigure);
            this.Controls.Add(this.pageStorage);
            this.Controls.Add(this.pageStorageV97);
            this.helpTopicProvider.SetHelpFile(this, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "1007");
            this.KeepMarqueeBar = true;
            this.Name = "DatabaseLUWEditorForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageStorage,
            this.pageStorageV97,
            this.pageAutoconfigure,
            this.pageComment});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Load += new System.EventHandler(this.DatabaseLUWEditorForm_Load);
            this.Controls.SetChildIndex(this.pageStorageV97, 0);
            this.Controls.SetChildIndex(this.pageStorage, 0);
            this.Controls.SetChildIndex(this.pageAutoconfigure, 0);
            this.Controls.SetChildIndex(this.pageComment, 0);
            this.pageStorage.ResumeLayout(false);
            this.pageStorage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.newPaths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentPaths)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseName.Properties)).EndInit();
            this.pageComment.ResumeLayout(false);
            this.pageComment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtComment.Properties)).EndInit();
            this.pageAutoconfigure.ResumeLayout(false);
            this.pageAutoconfigure.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckeCurrentNode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckeAutoconfigure.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbxApply.Properties)).EndInit();
            this.pageStorageV97.ResumeLayout(false);
            this.pageStorageV97.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pathsV97)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtDatabaseNameV97.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl pageStorage;
        private DevExpress.XtraEditors.TextEdit edtDatabaseName;
        private DevExpress.XtraEditors.LabelControl lblName;
        private Quest.Toad.TreeList.ToadTreeList currentPaths;
        private DevExpress.XtraTreeList.Columns.TreeListColumn storagePath;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Partition;
        private DevExpress.XtraEditors.SimpleButton btnRemovePath;
        private DevExpress.XtraEditors.SimpleButton btnAddPath;
        private DevExpress.XtraEditors.SimpleButton btnPathMoveDown;
        private DevExpress.XtraEditors.SimpleButton btnPathMoveUp;
        private Quest.Toad.TreeList.ToadTreeList newPaths;
        private Quest.Toad.Doe.Base.DoePageControl pageComment;
        private DevExpress.XtraEditors.LabelControl lblCurrentPaths;
        private DevExpress.XtraEditors.LabelControl lblNewPaths;
        private DevExpress.XtraEditors.LabelControl lblOnPath;
        private DevExpress.XtraEditors.LabelControl lblComment;
        private DevExpress.XtraEditors.TextEdit edtComment;
        private DevExpress.XtraTreeList.Columns.TreeListColumn newStoragePath;
        private Quest.Toad.Doe.Base.DoePageControl pageAutoconfigure;
        private DevExpress.XtraEditors.CheckEdit ckeAutoconfigure;
        private DevExpress.XtraEditors.ComboBoxEdit cbxApply;
        private Quest.Toad.Controls.ToadLabel lblApply;
        private DevExpress.XtraEditors.CheckEdit ckeCurrentNode;
        private Quest.Toad.DB2.FTP.FolderBrowserControl fbDBPath;
        private Quest.Toad.DB2.Wizards.DatabaseLUW.DatabaseAutoconfigureGridControl autoconfigureGridControl;
        private Quest.Toad.Doe.Base.DoePageControl pageStorageV97;
        private DevExpress.XtraEditors.TextEdit edtDatabaseNameV97;
        private DevExpress.XtraEditors.LabelControl lblNameV97;
        private DevExpress.XtraEditors.LabelControl lblPathsV97;
        private DevExpress.XtraEditors.SimpleButton btnRemovePathV97;
        private DevExpress.XtraEditors.SimpleButton btnAddPathV97;
        private DevExpress.XtraEditors.SimpleButton btnPathMoveDownV97;
        private DevExpress.XtraEditors.SimpleButton btnPathMoveUpV97;
        private Quest.Toad.TreeList.ToadTreeList pathsV97;
        private DevExpress.XtraTreeList.Columns.TreeListColumn storagePathV97;
        private DevExpress.XtraTreeList.Columns.TreeListColumn pathStatusV97;

        /// <summary>
        /// Help files are set here, after InitializeComponent. The Trl and connection are then
        /// captured before the version check that picks a storage page.
        /// </summary>
        private void DatabaseLUWEditorForm_Load(object sender, EventArgs e)
        {
            helpTopicProvider.SetHelpFile(pageStorage, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageStorage, "11");

            helpTopicProvider.SetHelpFile(pageAutoconfigure, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageAutoconfigure, "16");

            helpTopicProvider.SetHelpFile(pageComment, "TS90.chm");
            helpTopicProvider.SetHelpTopic(pageComment, "17");

            helpTopicProvider.SetHelpFile(SqlPageControl, "Toad.chm");
            helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");

            m_databaseTrl = (LUWDatabaseTrl)Trl;
            DatabaseObject = Trl.Parser.Schema;
            m_connection = Trl.Connection as DB2ToadConnection;
            // A server type containing "/NT" marks a Windows server. Its paths then end in
            // backslashes, which GetScript trims.
            isWindows = m_connection.ServerType.Contains("/NT");
            if (isWindows)
                pathChar = '\\';

            // Version gate example: 9.5 fails the 9.7 test and shows the older page, 10.1 passes
            // Major > 9, and 8.1 hides both storage pages.
            if (m_connection == null || m_connection.Version < new DatabaseVersion(8, 2, 2))
            {
                pageStorage.ShowPage = false;
                pageStorageV97.ShowPage = false;
            }
            else if (m_connection.Version.Major > 9 || (m_connection.Version.Major == 9 && m_connection.Version.Minor >= 7))
            {
                pageStorage.ShowPage = false;
                edtDatabaseNameV97.Text = m_connection.Location;
                InitPageStorageV97();
            }
            else
            {
                pageStorageV97.ShowPage = false;
                edtDatabaseName.Text = m_connection.Location;
                InitPageStorage();
            }

            edtComment.Text = m_connection.DatabaseComment;
            // Kept so GetScript can tell whether the comment box was edited.
            m_existingComment = m_connection.DatabaseComment;

            // Called once directly so the autoconfigure controls start enabled or disabled to
            // match the checkbox.
            Autoconfigure_CheckedChanged(this, new EventArgs());
        }
        /// <summary>
        /// Loads the current paths of the database named in the name box into the read-only list,
        /// then sets up the editor for the new-path list. A failed query is swallowed and leaves
        /// the table empty, which hides the page.
        /// </summary>
        private void InitPageStorage()
        {
            IFastDataAdapter adapter = null;  
            FastTable table = new FastTable();
            object[] parms = new object[] { edtDatabaseName.Text };
            bool pre91 = false;
            // Uses a connection outside the form's transaction, rolled back first and always
            // released in finally, so the snapshot read does not join pending work.
            IDbConnection conn = m_connection.DbWithoutTransaction();
            m_connection.RollbackConnection(conn);
            try
            {
                string sql;
                // Versions from 9.1 read partition and path from the SNAPSTORAGE_PATHS view. Older
                // versions use the snapshot table function, which has no partition column, so that
                // column is hidden and filled with "0".
                if (m_connection.Version >= Constants.Versions.V91)
                    sql = "Select DBPARTITIONNUM, DB_STORAGE_PATH from SYSIBMADM.SNAPSTORAGE_PATHS where DB_NAME = ? for fetch only with UR";
                else
                {
                    currentPaths.Columns[0].Visible = false;
                    pre91 = true;
                    sql = "Select DB_STORAGE_PATH from table(SNAP_GET_STO_PATHS('', -2)) as s where DB_NAME = ? for fetch only with UR";
                }
                adapter = m_connection.Adapter(conn, sql, parms);
                adapter.Fill(table);
            }
            catch
            {
            }
            finally
            {
                m_connection.Release(conn);
            }
            if (table.Rows.Count < 1)
            {
                pageStorage.ShowPage = false;
                return;
            }

            currentPaths.BeginUpdate();
            foreach (FastRow row in table)
            {
                if (pre91)
                    currentPaths.AppendNode(new object[] { "0", row[0].ToString() }, null);
                else
                    currentPaths.AppendNode(new object[] { row[0].ToString(), row[1].ToString() }, null);
            }
            currentPaths.EndUpdate();

            InitfbEditor();
            newPaths.Columns[0].ColumnEdit = fbEditor;
        }

        /// <summary>
        /// Loads existing paths for the 9.7 grid with their state. It prefers the DPE form of a
        /// path when present and keeps one row per distinct path across partitions.
        /// </summary>
        private void InitPageStorageV97()
        {
            IFastDataAdapter adapter = null;
            FastTable table = new FastTable();
            object[] parms = new object[] { edtDatabaseNameV97.Text };
            IDbConnection conn = m_connection.DbWithoutTransaction();
            m_connection.RollbackConnection(conn);
            try
            {
                string sql = "Select DBPARTITIONNUM, DB_STORAGE_PATH_STATE, DB_STORAGE_PATH, DB_STORAGE_PATH_WITH_DPE " +
                    "from SYSIBMADM.SNAPSTORAGE_PATHS where DB_NAME = ? order by DBPARTITIONNUM for fetch only with UR";
                adapter = m_connection.Adapter(conn, sql, parms);
                adapter.Fill(table);
            }
            catch
            {
            }
            finally
            {
                m_connection.Release(conn);
            }
            if (table.Rows.Count < 1)
            {
                pageStorageV97.ShowPage = false;
                return;
            }
            m_paths = new Dictionary<string, object[]>();
            foreach (FastRow row in table)
            {
                // The DPE form of the path is used whenever it is not null, and it is then both
                // the map key and the displayed text.
                string path = (row["DB_STORAGE_PATH_WITH_DPE"] == DBNull.Value) ? row["DB_STORAGE_PATH"].ToString() : row["DB_STORAGE_PATH_WITH_DPE"].ToString();
                // Rows come ordered by partition, so for a path stored on several partitions the
                // state from the lowest partition is kept.
                if (!m_paths.ContainsKey(path))
                    m_paths.Add(path, new object[] { row["DB_STORAGE_PATH_STATE"].ToString(), path });
            }
            pathsV97.BeginUpdate();
            foreach (object[] vals in m_paths.Values)
                pathsV97.AppendNode(vals, null, PathExists);
            pathsV97.EndUpdate();
            m_existingPathCount = m_paths.Count;
            InitfbEditor();
            // Blocks edits to the path cell of existing rows, so their text stays a valid m_paths
            // key for undoing a drop.
            fbEditor.EditValueChanging += new ChangingEventHandler(fbEditor_EditValueChanging);
            pathsV97.Columns[1].ColumnEdit = fbEditor;
        }
        /// <summary>
        /// Creates the shared path cell editor and passes the connection's host, user and Windows
        /// flag to its hidden FolderBrowserControl. It also sets which browse buttons the
        /// database-path box on the comment page offers.
        /// </summary>
        private void InitfbEditor()
        {
            fbEditorChangedEvent += new EventHandler(fbEditor_EditValueChanged);
            fbEditor = FolderBrowserControl.NewRepositoryItemFolderBrowser(fbEditorChangedEvent);
            fbEditor.Enter += new EventHandler(fbEditor_Enter);
            fbEditor.EditValueChanged += new EventHandler(fbEditor_EditValueChanged);

            FolderBrowserControl fbc = fbEditor.Tag as FolderBrowserControl;
            if (fbc != null && m_connection != null)
            {
                fbc.IsWindows = isWindows;
                fbc.HostName = m_connection.ConnectOptions.HostName;
                fbc.UserID = m_connection.User;
                fbc.Password = m_connection.Password;
            }


            // Button 0 of the database-path box is offered only for Windows servers.
            if (!isWindows)
            {
                fbDBPath.ButtonEdit.Properties.Buttons[0].Enabled = false;
            }

            // Button 1 is offered only when a host name is known and is not "LOCAL".
            if (fbc == null || string.IsNullOrEmpty(fbc.HostName) || fbc.HostName == "LOCAL")
            {
                fbDBPath.ButtonEdit.Properties.Buttons[1].Enabled = false;
            }

        }
        /// <summary>
        /// Closes any open edit before appending the empty row, then focuses the row and opens its
        /// editor so typing starts there.
        /// </summary>
        private void btnAddPath_Click(object sender, EventArgs e)
        {
            newPaths.CloseEditor();
            TreeListNode node = newPaths.AppendNode(new object[] { "" }, null);
            newPaths.FocusedNode = node;
            newPaths.Focus();
            newPaths.ShowEditor();
        }

        private void btnRemovePath_Click(object sender, EventArgs e)
        {
            newPaths.EndCurrentEdit();
            TreeListNode currentNode = newPaths.FocusedNode;

            if (currentNode != null)
            {
                // The neighbor is found before removal, so focus moves to the next row, or to the
                // previous row when the last row is removed.
                TreeListNode selectNode = currentNode.NextVisibleNode ?? currentNode.PrevVisibleNode;
                newPaths.Nodes.Remove(currentNode);
                newPaths.FocusedNode = selectNode;
                newPaths.Focus();
            }
        }

        /// <summary>
        /// Example: with the focused row at index 2, moveIndex swaps rows 1 and 2 and refocuses
        /// index 1.
        /// </summary>
        private void btnPathMoveUp_Click(object sender, EventArgs e)
        {
            TreeListNode currentNode = newPaths.FocusedNode;
            if (currentNode != null)
            {
                int index = newPaths.Nodes.IndexOf(newPaths.FocusedNode) - 1;
                if (index >= 0)
                    moveIndex(newPaths, index, index);
            }
        }
        /// <summary>
        /// Example: with the focused row at index 2, rows 2 and 3 are swapped and focus goes to
        /// index 3. This relies on the down button being disabled on the last row.
        /// </summary>
        private void btnPathMoveDown_Click(object sender, EventArgs e)
        {
            TreeListNode currentNode = newPaths.FocusedNode;
            if (currentNode != null)
            {
                int index = newPaths.Nodes.IndexOf(newPaths.FocusedNode);
                if (index >= 0)
                    moveIndex(newPaths, index + 1, index);
            }
        }

        /// <summary>
        /// The up button is disabled on the first row and the down button on the last row. Both are
        /// disabled when nothing is focused.
        /// </summary>
        private void newPaths_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (newPaths.FocusedNode != null)
            {
                btnPathMoveUp.Enabled = !(newPaths.FocusedNode == newPaths.Nodes.FirstNode);
                btnPathMoveDown.Enabled = !(newPaths.FocusedNode == newPaths.Nodes.LastNode);
            }
            else
            {
                btnPathMoveUp.Enabled = btnPathMoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// New rows get status ADD and the NewPath tag, which GetScript uses to put them in ADD
        /// STORAGE.
        /// </summary>
        private void btnAddPathV97_Click(object sender, EventArgs e)
        {
            TreeListNode node = pathsV97.AppendNode(new object[] { "ADD", "" }, null, NewPath);
            pathsV97.FocusedNode = node;
            pathsV97.Focus();
            pathsV97.ShowEditor();
        }

        /// <summary>
        /// New rows are deleted outright. Existing rows are never removed but toggle between DROP
        /// and the state they were loaded with, based on the current button caption.
        /// </summary>
        private void btnRemovePathV97_Click(object sender, EventArgs e)
        {
            pathsV97.EndCurrentEdit();
            TreeListNode currentNode = pathsV97.FocusedNode;
            if (currentNode != null)
            {
                if (currentNode.Tag == NewPath)
                {
                    TreeListNode selectNode = currentNode.NextVisibleNode ?? currentNode.PrevVisibleNode;
                    pathsV97.Nodes.Remove(currentNode);
                    pathsV97.FocusedNode = selectNode;
                    pathsV97.Focus();
                }
                else
                {
                    if (m_paths != null && m_paths.ContainsKey(currentNode[1].ToString()))
                    {
                        if (btnRemovePathV97.Text == UndoDropText)
                            currentNode[0] = m_paths[currentNode[1].ToString()][0];
                        else
                            currentNode[0] = "DROP";
                        // Refreshes the caption so the next click does the opposite action.
                        fixRemoveDropButton();
                    }
                }
            }
        }

        private void btnPathMoveUpV97_Click(object sender, EventArgs e)
        {
            TreeListNode currentNode = pathsV97.FocusedNode;
            if (currentNode != null)
            {
                int index = pathsV97.Nodes.IndexOf(pathsV97.FocusedNode) - 1;
                if (index >= 0)
                    moveIndex(pathsV97, index, index);
            }
        }
        private void btnPathMoveDownV97_Click(object sender, EventArgs e)
        {
            TreeListNode currentNode = pathsV97.FocusedNode;
            if (currentNode != null)
            {
                int index = pathsV97.Nodes.IndexOf(pathsV97.FocusedNode);
                if (index >= 0)
                    moveIndex(pathsV97, index + 1, index);
            }
        }

        /// <summary>
        /// Existing rows cannot move. A new row may move up only when the row above is also new, so
        /// new rows stay below the existing rows loaded first.
        /// </summary>
        private void pathsV97_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            TreeListNode currentNode = pathsV97.FocusedNode;
            if (currentNode != null && currentNode.Tag != PathExists)
            {
                btnPathMoveUpV97.Enabled = currentNode.PrevVisibleNode != null && !(currentNode.PrevVisibleNode.Tag == PathExists);
                btnPathMoveDownV97.Enabled = currentNode.NextVisibleNode != null;
            }
            else
            {
                btnPathMoveUpV97.Enabled = btnPathMoveDownV97.Enabled = false;
            }
            fixRemoveDropButton();
        }

        /// <summary>
        /// Button states: disabled with Remove when nothing is focused, Remove on new rows,
        /// disabled Drop on DROP_PENDING rows, Undo Drop on rows marked DROP, and Drop otherwise.
        /// </summary>
        private void fixRemoveDropButton()
        {
            TreeListNode currentNode = pathsV97.FocusedNode;
            if (currentNode == null || currentNode.Tag == NewPath)
            {
                btnRemovePathV97.Enabled = (currentNode != null);
                btnRemovePathV97.Text = RemoveText;
                return;
            }

            string path = currentNode[0].ToString();
            if (path.StartsWith("DROP_PENDING"))
            {
                btnRemovePathV97.Enabled = false;
                btnRemovePathV97.Text = DropText;
            }
            else if (path == "DROP")
            {
                btnRemovePathV97.Enabled = true;
                btnRemovePathV97.Text = UndoDropText;
            }
            else
            {
                btnRemovePathV97.Enabled = true;
                btnRemovePathV97.Text = DropText;
            }
        }

        /// <summary>
        /// Swaps the nodes at moveIndex and moveIndex + 1, then focuses selectedIndex and reopens
        /// its editor. Callers must keep moveIndex + 1 within the node count.
        /// </summary>
        private void moveIndex(ToadTreeList treeList, int selectedIndex, int moveIndex)
        {
            // Closes the open editor first so a pending value is stored in its node before the
            // node moves.
            treeList.CloseEditor();
            treeList.BeginUpdate();

            TreeListNode tnFirst = treeList.Nodes[moveIndex];
            TreeListNode tnSecond = treeList.Nodes[moveIndex + 1];

            treeList.SetNodeIndex(tnFirst, moveIndex + 1);
            treeList.SetNodeIndex(tnSecond, moveIndex);

            treeList.EndUpdate();
            treeList.FocusedNode = treeList.Nodes[selectedIndex];
            treeList.Focus();
            treeList.ShowEditor();
        }

        /// <summary>
        /// On an existing 9.7 row both browse buttons are disabled. Otherwise they follow the same
        /// Windows and host rules as the database-path box.
        /// </summary>
        private void fbEditor_Enter(object sender, EventArgs e)
        {
            ButtonEdit be = sender as ButtonEdit;
            if (be != null)
            {
                FolderBrowserControl fbc = fbEditor.Tag as FolderBrowserControl;
                if (pageStorageV97.ShowPage)
                {
                    TreeListNode currentNode = pathsV97.FocusedNode;
                    if (currentNode != null && currentNode.Tag == PathExists)
                    {
                        be.Properties.Buttons[0].Enabled = be.Properties.Buttons[1].Enabled = false;
                        return;
                    }
                }
                be.Properties.Buttons[0].Enabled = isWindows;
                be.Properties.Buttons[1].Enabled = fbc != null && !string.IsNullOrEmpty(fbc.HostName) && fbc.HostName != "LOCAL";
            }
        }
        /// <summary>
        /// Copies the editor text into the focused row's path cell: column 0 on the older page,
        /// column 1 on the 9.7 page.
        /// </summary>
        private void fbEditor_EditValueChanged(object sender, EventArgs e)
        {
            ButtonEdit be = sender as ButtonEdit;
            if (be != null)
            {
                TreeListNode currentNode;
                if (pageStorage.ShowPage)
                {
                    if ((currentNode = newPaths.FocusedNode) != null)
                    {
                        currentNode[0] = be.Text;
                        return;
                    }
                }
                if (pageStorageV97.ShowPage)
                {
                    if ((currentNode = pathsV97.FocusedNode) != null)
                        currentNode[1] = be.Text;
                }
            }
        }

        /// <summary>
        /// Cancels any change to the path cell while an existing row is focused on the 9.7 page.
        /// </summary>
        private void fbEditor_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (pageStorageV97.ShowPage)
            {
                TreeListNode currentNode = pathsV97.FocusedNode;
                if (currentNode != null && currentNode.Tag == PathExists)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// The USING grid, APPLY choice and current-node box are usable only while AUTOCONFIGURE is
        /// checked, and the execute button text follows the same state.
        /// </summary>
        private void Autoconfigure_CheckedChanged(object sender, EventArgs e)
        {
            DatabaseAutoconfigureGridControl auto = autoconfigureGridControl;
            cbxApply.Enabled = ckeCurrentNode.Enabled = auto.Enabled = ckeAutoconfigure.Checked;
            if (ckeAutoconfigure.Checked)
                SetExecuteButtonText("DROP");
            else
                SetExecuteButtonText(string.Empty);
        }
    }
}
