/*
 * Provides an editor page that creates or alters a database space on an IQ or SQL Anywhere server
 * and turns the user's choices into a DDL script. Initialize reads the server version and the
 * dbspace's show and SQL result rows, fills the radio groups and the file grid, and keeps the
 * loaded values as baselines. GetScript checks the inputs, then either builds a CREATE statement
 * from every grid row or compares each control with its baseline and emits one ALTER per change,
 * followed by file drops, file adds and per-file size or read-only changes. The grid handlers keep
 * fileList, dropFileList and currentfileprop in step with the focused row, so they must run before
 * GetScript reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.Trl;
using ActiproSoftware.SyntaxEditor;
using System.IO;
using Quest.FastData;
using Quest.Common.Util;
using Quest.Common.Util.Extensions;
using Quest.Toad.Db;
using Quest.Toad.Doe.Base;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.DBSpace
{
    public partial class DBSpaceEditForm : SybaseBaseDoeForm
    {
        #region private fields
        /// <summary>
        /// Baselines loaded in Initialize for alter mode; null means the value was never loaded,
        /// and GetScript then emits no ALTER for it.
        /// </summary>
        private object orgMode;
        private object orgStriping;
        private object orgStripingSize;
        private object orgStatus;
        /// <summary>
        /// File name of a catalog dbspace as loaded; a rename is scripted only when the path box
        /// differs from it.
        /// </summary>
        private string orgCatalogDBfile;
        /// <summary>
        /// True for SQL Anywhere connections and catalog dbspaces; in alter mode it limits the
        /// script to a path rename.
        /// </summary>
        private bool isCatalog;
        /// <summary>
        /// Logical names of files that already existed and were removed from the grid during an
        /// alter; each becomes a DROP FILE item.
        /// </summary>
        private List<string> dropFileList;
        /// <summary>
        /// The file_name of the "system" dbspace, used as the starting folder of the .iq browse
        /// dialog; it stays null if the lookup fails.
        /// </summary>
        private string initialDBFileDirectory;
        /// <summary>
        /// Plain text editor swapped into the path cell of raw-device rows so they get no browse
        /// button.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEditforFilePath = new RepositoryItemTextEdit();
        /// <summary>
        /// Set once in Initialize from the server version text; false hides both browse buttons.
        /// </summary>
        private bool IsWindowOs;
        #endregion
        
        #region Controls
        private DoePageControl doePageControlGeneral;
        private ToadSpinEdit seStripingSize;
        private DevExpress.XtraEditors.LabelControl lbstripingSize;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit teName;
        private DevExpress.XtraEditors.LabelControl lbStriping;
        private DevExpress.XtraEditors.RadioGroup rgStorageType;
        private DevExpress.XtraEditors.RadioGroup rgStriping;
        private DevExpress.XtraEditors.LabelControl lbStore;
        private System.Windows.Forms.Panel panelTop;
        private Toad.Doe.Base.DoePageControl doePageControlFiles;
        private DevExpress.XtraEditors.LabelControl lbStatus;
        private DevExpress.XtraEditors.LabelControl lbMode;
        private DevExpress.XtraEditors.RadioGroup rgStatus;
        private DevExpress.XtraEditors.RadioGroup rgMode;
        private System.Windows.Forms.Panel panelButtonsBottom;
        private DevExpress.XtraEditors.SimpleButton buttonRemove;
        private DevExpress.XtraEditors.SimpleButton buttonAddFile;
        private DevExpress.XtraGrid.GridControl gridControlFileInfo;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewFiles;
        private GridColumn gridColumnLogicName;
        private GridColumn gridColumnRaw;
        private RepositoryItemCheckEdit repositoryItemCheckEditRaw;
        private GridColumn gridColumnPath;
        private RepositoryItemButtonEdit repositoryItemButtonEditPath;
        private GridColumn gridColumnFileSize;
        private RepositoryItemTextEdit repositoryItemTextEditFileSize;
        private GridColumn gridColumnUnits;
        private RepositoryItemComboBox repositoryItemComboBoxFileUnit;
        private GridColumn gridColumnReserveSize;
        private RepositoryItemTextEdit repositoryItemTextEditReserveSize;
        private GridColumn gridColumnReserveUnit;
        private RepositoryItemComboBox repositoryItemComboBoxReserveUnit;
        private System.Windows.Forms.Panel panelProperties;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid livePropertyGridFileSpec;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;
        private Toad.Doe.Base.DoePageControl doePageControlDBSpacePath;
        private DevExpress.XtraEditors.ButtonEdit beDBSpacePath;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private GridColumn gridColumnReadOnly;
        private RepositoryItemCheckEdit repositoryItemCheckEditReadOnly;

        #endregion
        
        /// <summary>
        /// Row object shown in the property grid; set by adding a file and by a change of focused
        /// row, and read by the ShowingEditor rules.
        /// </summary>
        private DBSpaceFileProperties currentfileprop;
        /// <summary>
        /// Backing list bound to the grid. Handlers index it with FocusedRowHandle, which only
        /// matches list positions because the designer turns off sorting, grouping and filtering.
        /// </summary>
        private List<DBSpaceFileProperties> fileList;

        /// <summary>
        /// Constructor
        /// </summary>
        public DBSpaceEditForm()
        {
            // DatabaseType is set before the designer code runs.
            base.DatabaseType = Global.GetString("DB Space");
            InitializeComponent();
        }

        /// <summary>
        /// After a successful script in alter mode, InvalidateCache is called on the show child
        /// (index 0) and the SQL child (index 1) of the DBSpaceTrl.
        /// </summary>
        protected override void ScriptSuccessfull(ScriptEngine engine)
        {
            base.ScriptSuccessfull(engine);
            if (IsAlter)
            {
                ((this.Trl as DBSpaceTrl).GetTrls()[0] as ShowTrl).InvalidateCache();
                ((this.Trl as DBSpaceTrl).GetTrls()[1] as SqlTrl).InvalidateCache();
            }
        }

        /// <summary>
        /// Sets up the controls for one of four cases: SQL Anywhere, IQ create, IQ alter of a
        /// catalog dbspace, and IQ alter of a store dbspace with files.
        /// </summary>
        protected override void Initialize()
        {
            var dt = new FastTable();

            // The server version text decides whether the browse buttons are shown. "Windows" must
            // appear after the first character of the version text, so a value starting with it
            // counts as not Windows.
            Trl.Connection.Adapter("select @@version", null).Fill(dt);
            // Only the first cell of the first row is read, so an empty result set throws here.
            string version = dt.Rows[0][0].ToString();
            IsWindowOs = version.IndexOf("Windows") > 0;

            base.Initialize();
            // The store type is cleared before it is set below, so each later assignment counts as
            // a change and rgStorageType_EditValueChanged runs, swapping the pages.
            rgStorageType.EditValue = string.Empty;

            // SQL Anywhere supports only a catalog store, so every IQ-only option is hidden and
            // only the name and path remain.
            if (base.Connection.Provider is SQLAnywhereProvider)
            {
                rgStorageType.EditValue = "CATALOG STORE";
                isCatalog = true;
                lbStatus.Visible = rgStatus.Visible = lbStore.Visible = rgStorageType.Visible =
                    lbMode.Visible = rgMode.Visible = lbStriping.Visible = rgStriping.Visible = lbstripingSize.Visible = seStripingSize.Visible = false;

                if (IsAlter)
                {
                    teName.Text = Trl.Name;
                    teName.Enabled = false;

                    // The path comes from the first row of the SQL child; the same value becomes
                    // the rename baseline.
                    orgCatalogDBfile = beDBSpacePath.Text =
                                   ((this.Trl as DBSpaceTrl).GetTrls()[1] as SqlTrl).FastTable.Rows[0]["file_name"].ToString();
                }
            }
            else // IQ
            {

                rgStorageType.EditValue = "IQ STORE";
                // Looked up in both create and alter mode so the .iq browse dialog can open near
                // the system dbspace file.
                GetInitialDBFileLocation();

                if (IsCreate)
                {
                    // A new dbspace has no mode or status to choose, so those controls are hidden
                    // and their baselines stay null.
                    lbMode.Visible = rgMode.Visible = lbStatus.Visible = rgStatus.Visible = false;
                }

                if (IsAlter)
                {
                    teName.Text = Trl.Name;
                    teName.Enabled = false;

                    if (Trl.Name.Equals("IQ_SYSTEM_MSG", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // For IQ_SYSTEM_MSG every option is disabled and no baseline is loaded, so
                        // only file changes can reach the script.
                        rgStorageType.Enabled = rgStatus.Enabled = rgMode.Enabled = rgStriping.Enabled = seStripingSize.Enabled = false;
                    }
                    else if (Trl.Name.In(new[] { "IQ_SHARED_TEMP", "IQ_SYSTEM_TEMP", "IQ_SYSTEM_MAIN" }))
                    {
                        // For these three system dbspaces only striping stays editable, so mode
                        // and status keep null baselines.
                        rgMode.Enabled = rgStatus.Enabled = rgStorageType.Enabled = false;
                        rgStriping.Enabled = true;

                        // Only striping can change here, so only its baseline is loaded.
                        var sysShowRow = ((this.Trl as DBSpaceTrl).GetTrls()[0] as ShowTrl).FastTable.Rows.Count > 0 ? ((this.Trl as DBSpaceTrl).GetTrls()[0] as ShowTrl).FastTable.Rows[0] : null;
                        if (sysShowRow != null)
                        {
                            // Column 4 holds the striping flag; "T" or "On" in any case gives
                            // "ON", and any other text gives "OFF".
                            rgStriping.EditValue = orgStriping = sysShowRow[4].ToString().Equals("T", StringComparison.InvariantCultureIgnoreCase) || sysShowRow[4].ToString().Equals("On", StringComparison.InvariantCultureIgnoreCase) ? "ON" : "OFF";
                            var sysStripingSize = sysShowRow["StripingSize"].ToString();
                            // The size text must contain "KB": "8KB" is cut to "8" and becomes 8,
                            // while text without "KB" makes Substring throw.
                            orgStripingSize = seStripingSize.Value = Convert.ToDecimal(sysStripingSize.Substring(0, sysStripingSize.IndexOf("KB")));
                        }
                    }
                    else
                    {
                        var showRow = ((this.Trl as DBSpaceTrl).GetTrls()[0] as ShowTrl).FastTable.Rows.Count > 0 ? ((this.Trl as DBSpaceTrl).GetTrls()[0] as ShowTrl).FastTable.Rows[0] : null;

                        if (showRow != null)
                        {
                            // Column 1 "MAIN" selects IQ STORE; any other value selects CATALOG
                            // STORE.
                            rgStorageType.EditValue = showRow[1].ToString().Equals("MAIN", StringComparison.InvariantCultureIgnoreCase) ? "IQ STORE" : "CATALOG STORE";
                            // Column 2 is read as online when it is "T" or "Online" in any case.
                            rgStatus.EditValue = orgStatus = showRow[2].ToString().Equals("T", StringComparison.InvariantCultureIgnoreCase) || showRow[2].ToString().Equals("Online", StringComparison.InvariantCultureIgnoreCase) ? "ONLINE" : "OFFLINE";
                            // Column 3 is read as read-write when it is "T" or "Write" in any
                            // case.
                            rgMode.EditValue = orgMode = showRow[3].ToString().Equals("T", StringComparison.InvariantCultureIgnoreCase) || showRow[3].ToString().Equals("Write", StringComparison.InvariantCultureIgnoreCase) ? "READWRITE" : "READONLY";
                            rgStriping.EditValue = orgStriping = showRow[4].ToString().Equals("T", StringComparison.InvariantCultureIgnoreCase) || showRow[4].ToString().Equals("On", StringComparison.InvariantCultureIgnoreCase) ? "ON" : "OFF";

                            var stripingSize = showRow["StripingSize"].ToString();
                            // A store dbspace reports the size with a "KB" suffix, while a catalog
                            // dbspace's value is converted whole.
                            if (!(this.Trl as DBSpaceTrl).IsCatalogDBSpace)
                            {
                                orgStripingSize = seStripingSize.Value = Convert.ToDecimal(stripingSize.Substring(0, stripingSize.IndexOf("KB")));
                            }
                            else
                            {
                                orgStripingSize = seStripingSize.Value = Convert.ToDecimal(stripingSize);
                            }
                        }
                    }

                    // A catalog dbspace can only have its file path changed, so the store type is
                    // locked and all IQ options are hidden.
                    if (((this.Trl as DBSpaceTrl).IsCatalogDBSpace))
                    {
                        isCatalog = true;
                        orgCatalogDBfile = beDBSpacePath.Text =
                                       ((this.Trl as DBSpaceTrl).GetTrls()[1] as SqlTrl).FastTable.Rows[0]["file_name"].ToString();

                        rgStorageType.Enabled = false;
                        lbStatus.Visible = rgStatus.Visible = lbMode.Visible = rgMode.Visible = lbStriping.Visible = rgStriping.Visible = lbstripingSize.Visible = seStripingSize.Visible = false;
                    }
                    else
                    {
                        if (fileList == null)
                        {
                            // fileList is created on first use here or in buttonAddFile_Click,
                            // whichever runs first.
                            fileList = new List<DBSpaceFileProperties>();
                        }
                        
                        try
                        {
                            // Each row of the SQL child becomes one grid row, passing true as the
                            // third argument. An exception drops the remaining rows without a
                            // message, and rows added before it stay in the list.
                            foreach (FastRow fileRow in ((this.Trl as DBSpaceTrl).GetTrls()[1] as SqlTrl).FastTable.Rows)
                            {
                                fileList.Add(new DBSpaceFileProperties(Trl.Name, fileRow, true));
                            }
                        }
                        catch
                        {
                        }

                        gridControlFileInfo.DataSource = fileList;
                        // An existing dbspace cannot change its store type.
                        lbStore.Enabled = rgStorageType.Enabled = false;
                    }
                }
            }
            
            if (!IsWindowOs)
            {
                // Both the catalog path box and the grid path editor lose their browse button, so
                // paths are typed.
                beDBSpacePath.Properties.Buttons[0].Visible = false;
                repositoryItemButtonEditPath.Buttons[0].Visible = false;
            }
        }

        /// <summary>
        /// Searches the children of a DBSpaceListTrl for the one named exactly "system" (the match
        /// is case-sensitive) and takes file_name from row 0 of its first SqlTrl. The break leaves
        /// only the inner loop. Any exception, such as an empty table, is swallowed and the field
        /// is left as it was.
        /// </summary>
        private void GetInitialDBFileLocation()
        {
            try
            {
                if (Trl is DBSpaceListTrl)
                {
                    foreach (DBSpaceTrl childTrl in (Trl as DBSpaceListTrl).GetTrls())
                    {
                        if (childTrl.Name == "system")
                        {
                            foreach (var trl in childTrl.GetTrls())
                            {
                                if (trl is SqlTrl)
                                {
                                    initialDBFileDirectory = (((trl as SqlTrl).Data as FastTable).Rows[0]["file_name"]).ToString();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        #region DOE interface

        /// <summary>
        /// Adds one ScriptError per problem and points every error at the name box on the general
        /// page. The file checks run only for IQ STORE. An empty file list passes, while two files
        /// with blank names add two errors.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {

            //DB space name can't be empty
            if (string.IsNullOrEmpty(teName.Text))
            {
                ScriptError error = new ScriptError(
                    Global.GetString("Missing DB Space name"),
                    Global.GetString("You need to enter a DB space name"),
                    doePageControlGeneral, teName, null);
                script.Errors.Add(error);
            }

            //must have at least 1 file and file logic name is assigned.
            if (((rgStorageType.EditValue).Equals("IQ STORE")))
            {
                if (gridControlFileInfo.DataSource == null)
                {
                    ScriptError error = new ScriptError(
                        Global.GetString("Missing DB file"),
                        Global.GetString("You need to specify at least one DB file"),
                        doePageControlGeneral, teName, null);
                    script.Errors.Add(error);
                }
                else
                {
                    foreach (var item in gridControlFileInfo.DataSource as List<DBSpaceFileProperties>)
                    {
                        if (string.IsNullOrEmpty(item.FileName))
                        {
                            ScriptError error = new ScriptError(
                                Global.GetString("Missing DB file name"),
                                Global.GetString("You need to enter a DB file name"),
                                doePageControlGeneral, teName, null);
                            script.Errors.Add(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the checks first. In create mode any error stops the build and returns only the
        /// error notice. The alter branch builds its statements whatever errors were found.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            var info = new ScriptInfo();
            CheckForErrors(info);

            var sb = new SASqlBuilder(Connection) { Batch = true };
            var s = Connection.Scheme;

            //Create DB Space
            if (IsCreate)
            {
                var attacher = new NotificationInfo(Notification.ObjectActivity.Create, Trl);

                if (info.Errors.Count > 0)
                {
                    attacher.Append(Global.GetString("-- Errors encountered generating script"));
                    attacher.Append("\n");
                    attacher.Append(Global.GetString("-- Select items in the error list to the left"));
                    info.NotificationInfo.Add(attacher);
                    return info;
                }

                var fileFullNames = new List<string>();
                // A catalog store takes the single path from the path box in place of grid rows.
                if (rgStorageType.EditValue.Equals("CATALOG STORE"))
                {
                    fileFullNames.Add(beDBSpacePath.Text);
                }
                else if (gridControlFileInfo.DataSource != null)
                {
                    foreach (DBSpaceFileProperties fileRow in gridControlFileInfo.DataSource as List<DBSpaceFileProperties>)
                    {
                        var fileString = String.Empty;

                        //Quote the file name as required
                        var fileName = s.NeedsQuoteInSql(Connection, fileRow.FileName) ? s.Quote(Connection, fileRow.FileName, true) : fileRow.FileName;

                        var filePath = fileRow.FilePath;
                        var fileSize = fileRow.FileSize;
                        var fileUnit = fileRow.FileUnit;
                        var reserveSize = fileRow.ReserveSize;
                        var reserveUnit = fileRow.ReserveUnit;

                        // Rows flagged AddedInAlter get no RESERVE clause.
                        if (fileRow.AddedInAlter)
                        {
                            fileString = string.Format("{0} '{1}' SIZE {2} {3} ",
                                                       fileName, filePath, fileSize, fileUnit);
                        }
                        else
                        {
                            fileString = string.Format("{0} '{1}' SIZE {2} {3} RESERVE {4} {5}",
                                                       fileName, filePath, fileSize, fileUnit, reserveSize, reserveUnit);
                        }

                        fileFullNames.Add(fileString);
                    }
                }

                // Striping ON with an enabled size gives "STRIPING ON STRIPESIZEKB 8". Otherwise
                // it gives "STRIPING OFF" or "STRIPING ON". The clause is empty when the striping
                // group is disabled, as it is for a catalog store.
                string stripingSize = "";
                if (seStripingSize.Enabled && (rgStriping.EditValue).ToString().Equals("ON"))
                {
                    stripingSize = rgStriping.Enabled ? String.Format("STRIPING {0} STRIPESIZEKB {1}", rgStriping.EditValue, seStripingSize.Value.ToString()) : String.Empty;
                }
                else
                {
                    stripingSize = rgStriping.Enabled ? String.Format("STRIPING {0}", rgStriping.EditValue) : String.Empty;
                }

                // The last argument tells the builder the target is SQL Anywhere.
                sb.CreateDBSpace(teName.Text,
                                (rgStorageType.EditValue).ToString(),
                                 stripingSize,
                                 fileFullNames,
                                 base.Connection.Provider is SQLAnywhereProvider);
                attacher.Append(sb.ToString());

                info.NotificationInfo.Add(attacher);
            }

            if (IsAlter)
            {
                var attacher = new NotificationInfo(Notification.ObjectActivity.Alter, Trl);

                // Only a changed, non-empty path produces a RENAME; clearing the original path
                // means nothing is scripted.
                if (isCatalog) //only rename is enabled.
                {
                    if (!String.IsNullOrEmpty(orgCatalogDBfile) && !orgCatalogDBfile.Equals(beDBSpacePath.Text))
                    {
                        sb.AlterDBSpace(teName.Text, string.Format(" RENAME '{0}' ", beDBSpacePath.Text));
                    }
                }
                else
                {

                    // Each setting that differs from its baseline gets its own ALTER statement, in
                    // the order mode, striping, status.
                    if ((orgMode != null && !(orgMode.Equals(rgMode.EditValue))))
                    {
                        sb.AlterDBSpace(teName.Text, (rgMode.EditValue).ToString());
                    }

                    // One striping statement covers a change of either the on/off flag or the
                    // size. The size is compared as a boxed decimal, so 8 and 8.0 count as equal.
                    if (orgStriping != null && !(orgStriping.Equals(rgStriping.EditValue)) ||
                        (orgStripingSize != null && !(orgStripingSize.Equals(seStripingSize.Value))))
                    {
                        string stripingSizeString = string.Empty;
                        if (seStripingSize.Enabled && (rgStriping.EditValue).ToString().Equals("ON"))
                        {
                            stripingSizeString = rgStriping.Enabled ? String.Format(" STRIPING {0} STRIPESIZEKB {1}", rgStriping.EditValue, seStripingSize.Value.ToString()) : String.Empty;
                        }
                        else
                        {
                            stripingSizeString = rgStriping.Enabled ? String.Format(" STRIPING {0}", rgStriping.EditValue) : String.Empty;
                        }
                        sb.AlterDBSpace(teName.Text, stripingSizeString);
                    }

                    if (orgStatus != null && !(orgStatus.Equals(rgStatus.EditValue)))
                    {
                        sb.AlterDBSpace(teName.Text, (rgStatus.EditValue).ToString());
                    }

                    var hasDropFile = string.Empty;
                    // Removed files are joined into one DROP clause; names a and b give " FILE a,
                    // FILE b".
                    if (dropFileList != null && dropFileList.Count > 0)
                    {
                        var i = 0;
                        foreach (var dropFile in dropFileList)
                        {
                            hasDropFile += String.Format(" FILE {0}", dropFile);

                            if (i < dropFileList.Count - 1)
                            {
                                hasDropFile += ",";
                            }
                            i++;
                        }
                        sb.AlterDBSpace(teName.Text, string.Format(" DROP \n {0}", hasDropFile));
                    }

                    hasDropFile = string.Empty;
                    if (gridControlFileInfo.DataSource != null)
                    {
                        // New rows are counted first so the separator is left off the last one;
                        // three new files get ",\n" after the first two only.
                        int totalCount = 0;
                        foreach (var temp in gridControlFileInfo.DataSource as List<DBSpaceFileProperties>)
                        {
                            if (temp.AddedInAlter) totalCount++;
                        }

                        int i = 0;
                        foreach (var fileRow in gridControlFileInfo.DataSource as List<DBSpaceFileProperties>)
                        {
                            if (fileRow.AddedInAlter)
                            {
                                // The text of each new file comes from ToSQLString on the row, not
                                // from the create-mode format above.
                                hasDropFile += String.Format(" FILE {0}", fileRow.ToSQLString());

                                if (i < totalCount - 1)
                                {
                                    hasDropFile += ",\n";
                                }
                                i++;
                            }
                        }
                        if (!string.IsNullOrEmpty(hasDropFile))
                        {
                            sb.AlterDBSpace(teName.Text, string.Format(" ADD \n {0}", hasDropFile));
                        }
                    }

                    hasDropFile = string.Empty;
                    // Existing files whose size or read-only flag changed get complete ALTER
                    // DBSPACE ... ALTER FILE statements, each ending in ";" and appended as raw
                    // lines after the builder's statements.
                    if (gridControlFileInfo.DataSource != null)
                    {
                        foreach (var fileRow in gridControlFileInfo.DataSource as List<DBSpaceFileProperties>)
                        {
                            if (fileRow.EditingInAlter && fileRow.FileSizeModified)
                            {
                                hasDropFile += String.Format("ALTER DBSPACE {0} ALTER FILE {1} SIZE {2} {3}; \n",
                                                        teName.Text, fileRow.FileName, fileRow.FileSize, fileRow.FileUnit);
                            }
                            if (fileRow.EditingInAlter && fileRow.IsReadOnlyModified)
                            {
                                hasDropFile += String.Format("ALTER DBSPACE {0} ALTER FILE {1} {2}; \n",
                                                        teName.Text, fileRow.FileName, fileRow.IsReadOnly ? "READONLY" : "READWRITE");
                            }
                        }
                        if (!string.IsNullOrEmpty(hasDropFile))
                        {
                            sb.AppendLine(hasDropFile);
                        }
                    }
                }
                attacher.Append(sb.ToString());
                info.NotificationInfo.Add(attacher);
            }
            return info;
        }
        #endregion

        /// <summary>
        /// Only DBSpaceTrl objects open in this form.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return trl is DBSpaceTrl;
        }

        private void buttonAddFile_Click(object sender, EventArgs e)
        {
            if (IsAlter)
            {
                // In alter mode the new row is built with true, which marks it as added during the
                // alter.
                currentfileprop = new DBSpaceFileProperties(Trl.Name, true);
            }
            else
            {
                currentfileprop = new DBSpaceFileProperties(Trl.Name);
            }
            if(fileList == null)
            {
                fileList = new List<DBSpaceFileProperties>();
            }
            fileList.Add(currentfileprop);
            // The data source is cleared and set again so the grid picks up the row added to the
            // same list instance.
            gridControlFileInfo.DataSource = null;
            gridControlFileInfo.DataSource = fileList;
            gridViewFiles.RefreshData();

            livePropertyGridFileSpec.SelectedObject = currentfileprop;
        }

        /// <summary>
        /// Negative handles mean no data row is focused, so nothing happens. In alter mode an
        /// existing file's name is recorded for a DROP before the row is removed; a row added in
        /// this session is simply discarded.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (gridViewFiles.FocusedRowHandle >= 0)
            {
                if (IsAlter)
                {
                    if(dropFileList == null)
                    {
                        dropFileList = new List<string>();
                    }
                    //Add the file to the drop file list if the file is already in existing DBSPACE.
                    if (fileList[gridViewFiles.FocusedRowHandle].EditingInAlter)
                    {
                        dropFileList.Add(fileList[gridViewFiles.FocusedRowHandle].FileName);
                    }
                }
                fileList.RemoveAt(gridViewFiles.FocusedRowHandle);
                gridViewFiles.RefreshData();
            }
        }

        private void gridViewFiles_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            // Only the path column gets a per-row editor; every other column keeps its designer
            // editor.
            if (e.Column.FieldName != "FilePath") return;

            GridView view = sender as GridView;

            bool isRaw = Convert.ToBoolean(view.GetRowCellValue(e.RowHandle, view.Columns["IsRaw"]));

            // A raw-device row whose current editor is a text edit gets the plain editor, so it
            // has no browse button. Every other row gets the button editor.
            if (isRaw && e.RepositoryItem is RepositoryItemTextEdit)
            {
                e.RepositoryItem = repositoryItemTextEditforFilePath;
            }
            else
            {
                e.RepositoryItem = repositoryItemButtonEditPath;
            }
        }

        /// <summary>
        /// Cancels editing of cells that must not change for the focused row. The rules use
        /// currentfileprop, which FocusedRowChanged keeps on the focused row.
        /// </summary>
        private void gridViewFiles_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GridView view = sender as GridView;

            bool isRaw = Convert.ToBoolean(view.GetRowCellValue(view.FocusedRowHandle, view.Columns["IsRaw"]));

            //If the row is RAW device then size can't be changed
            if (isRaw)
            {
                if (view.FocusedColumn.FieldName == "FileSize" ||
                    view.FocusedColumn.FieldName == "FileUnit" ||
                    view.FocusedColumn.FieldName == "ReserveUnit")
                {
                    e.Cancel = true;
                }
            }

            //If existing rows then reserve can't be changed
            if (IsAlter && currentfileprop.EditingInAlter)
            {
                if (view.FocusedColumn.FieldName == "FilePath" ||
                    view.FocusedColumn.FieldName == "ReserveSize" ||
                    view.FocusedColumn.FieldName == "ReserveUnit")
                {
                    e.Cancel = true;
                }
            }

            //If it is adding in DBSpace, then change readonly value is not allowed.
            if (!currentfileprop.EditingInAlter && view.FocusedColumn.FieldName == "IsReadOnly")
            {
                e.Cancel = true;
            }
        }

        private void rgStriping_EditValueChanged(object sender, EventArgs e)
        {
            // The size box is enabled for any value other than "OFF", and GetScript checks that
            // Enabled flag when it builds the striping clause.
            if ((rgStriping.EditValue).Equals("OFF"))
            {
                lbstripingSize.Enabled = seStripingSize.Enabled = false;
            }
            else
            {
                lbstripingSize.Enabled = seStripingSize.Enabled = true;
            }
        }

        private void gridViewFiles_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            currentfileprop = gridViewFiles.GetRow(gridViewFiles.FocusedRowHandle) as DBSpaceFileProperties;
            // With no focused row GetRow gives null, and the property grid keeps the row it was
            // showing.
            if (currentfileprop != null)
            {
                livePropertyGridFileSpec.SelectedObject = currentfileprop;
            }
        }

        private void repositoryItemButtonEditPath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Browser for a file";
            // Overwrite prompting is off because the chosen path names a dbspace file to create or
            // use, not a file this dialog writes.
            dialog.OverwritePrompt = false;
            dialog.DefaultExt = ".iq";
            dialog.AddExtension = true;
            dialog.InitialDirectory = initialDBFileDirectory;
            dialog.Filter = "IQ (*.iq)|*.iq|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileList[gridViewFiles.FocusedRowHandle].FilePath = dialog.FileName;

                // A blank logical name is taken from the file name with every ".iq" removed, so
                // "/data/store1.iq" gives "store1".
                if (string.IsNullOrEmpty(fileList[gridViewFiles.FocusedRowHandle].FileName))
                {
                    var fi = new FileInfo(dialog.FileName);
                    fileList[gridViewFiles.FocusedRowHandle].FileName = fi.Name.Replace(".iq", string.Empty);
                }

                gridViewFiles.RefreshData();
                gridViewFiles.RefreshRow(gridViewFiles.FocusedRowHandle);
            }
        }

        private void repositoryItemCheckEditRaw_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit ce = sender as DevExpress.XtraEditors.CheckEdit;
            // Checking Raw sets the row's size to 0; unchecking leaves the size as it is.
            if (ce.Checked)
            {
                DBSpaceFileProperties fileRow = fileList[gridViewFiles.FocusedRowHandle];
                fileRow.FileSize = 0;
            }
        }

        private void rgStorageType_EditValueChanged(object sender, EventArgs e)
        {
            // CATALOG STORE turns off all striping controls and shows the path page in place of
            // the files page; any other value does the reverse. This also runs when Initialize
            // assigns the store type.
            if ((rgStorageType.EditValue).Equals("CATALOG STORE"))
            {
                lbStriping.Enabled = rgStriping.Enabled = lbstripingSize.Enabled = seStripingSize.Enabled = false;
                doePageControlDBSpacePath.Enabled = doePageControlDBSpacePath.ShowPage = true;
                doePageControlFiles.ShowPage = false;
            }
            else
            {
                lbStriping.Enabled = rgStriping.Enabled = lbstripingSize.Enabled = seStripingSize.Enabled = true;
                doePageControlDBSpacePath.ShowPage = false;
                doePageControlFiles.ShowPage = true;
            }
        }

        private void beDBSpacePath_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Title = "Browser for a file";
            dialog.OverwritePrompt = false;
            // The catalog browse dialog defaults to .db files and does not use
            // initialDBFileDirectory.
            dialog.DefaultExt = ".db";
            dialog.AddExtension = true;
            dialog.Filter = "DB (*.db)|*.db|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                beDBSpacePath.Text = dialog.FileName;
            }
        }
    }
}
