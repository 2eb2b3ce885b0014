/*
 * Drives a form for creating a full-text index: the user enters a name, picks a schema and a
 * table, selects columns and sets options in a property grid. The constructor builds the controls
 * and hooks the schema and table combo events. Initialize fills the schema list, then builds the
 * index properties on a pool thread from the table selected at that moment. When that work
 * completes, the properties go to the column editor and the options grid. Schema changes reload
 * the table list, and table changes reload the column list. GetScript checks the name and the
 * selected columns, then returns either error notifications or the SQL produced by the column
 * editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Common.Attributes;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.Common.Async;
using Quest.Toad.SAPHana.Doe.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Util.Index;
using Quest.Toad.Services;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
    public class FTIndexCreateForm : SAPHanaBaseDoeForm
    {
        private System.ComponentModel.IContainer components;
        private DoePageControl doePageControl1;
        private DoePageControl doePageControlOptions;
        private DevExpress.XtraEditors.TextEdit teIndexName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Controls.TrlListComboBox comboTables;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private Controls.TrlListComboBox comboSchemas;
        private GlobalizedProperties.LivePropertyGrid indexOptionsGrid;
        /// <summary>
        /// Created by the field initializer, not by the designer, and placed on the General page by
        /// InitializeExtraComponents. Its IndexProperties stays null until the background
        /// initialization finishes, which is why the handlers below check it for null.
        /// </summary>
        private IndexColumnsEditControl indexColumnsEditControl = new IndexColumnsEditControl();

        public FTIndexCreateForm()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it adds the column editor to
            // doePageControl1, which is only created there.
            InitializeExtraComponents();
            InitializeBindUIEvents();

            DatabaseType = Global.GetString("Fulltext Index");

        }

        private void InitializeBindUIEvents()
        {
            comboSchemas.SelectedIndexChanged += ComboSchemas_SelectedIndexChanged;
            comboTables.SelectedIndexChanged += ComboxTables_SelectedIndexChanged;

        }

        private void InitializeExtraComponents()
        {
            indexColumnsEditControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            helpTopicProvider.SetHelpFile(indexColumnsEditControl, "");
            helpTopicProvider.SetHelpTopic(indexColumnsEditControl, "");
            indexColumnsEditControl.Location = new Point(6, 81);
            indexColumnsEditControl.Name = "indexColumnsEditControl";
            indexColumnsEditControl.Size = new Size(469, 281);
            indexColumnsEditControl.TabIndex = 7;
            // Puts the column editor on the General page below the table combo, which sits at
            // y=52, filling the page's lower part and resizing with it.
            doePageControl1.Controls.Add(this.indexColumnsEditControl);


        }


        /// <summary>
        /// Swaps the table list for the tables of the newly selected schema. It also mirrors the
        /// schema name into the index properties if they are loaded. A selection that is not a
        /// SchemaTrl is ignored.
        /// </summary>
        private void ComboSchemas_SelectedIndexChanged(object sender, EventArgs args)
        {
            SchemaTrl objSchema = comboSchemas.SelectedTrl as SchemaTrl;

            if (objSchema != null)
            {
                string strSchemaName = objSchema.Name;

                // init comboTables 
                comboTables.Trl = new TableListTrl(strSchemaName, Connection);

                if (indexColumnsEditControl.IndexProperties != null)
                {
                    indexColumnsEditControl.IndexProperties.ObjectSchema = strSchemaName;
                }
            }
        }

        private void ComboxTables_SelectedIndexChanged(object sender, EventArgs args)
        {
            TableTrl SelectedTableTrl = comboTables.SelectedTrl as TableTrl;

            if (SelectedTableTrl != null)
            {
                // Reloads the column editor's column list for the new table; a null selection
                // leaves the current columns in place.
                indexColumnsEditControl.LoadObjectColumnsList(SelectedTableTrl);
            }
        }

        /// <summary>
        /// The table selection is read here, on the UI thread, and passed in the worker parameters,
        /// so the pool-thread method never touches a control.
        /// </summary>
        protected override void Initialize()
        {
            // init comboSchemas
            comboSchemas.Trl = new SchemaListTrl(Connection);
            comboSchemas.SelectItemByName(Trl.Parser.Schema);

            // init properties
            AsyncWorker<AnotherThreadParameters<object>> initPropertiesWorker = new AsyncWorker<AnotherThreadParameters<object>>();

            initPropertiesWorker.DoWork += new DoWorkEventHandler(InitProperties);
            initPropertiesWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_indexProperties_PropertiesInitialized);

            AnotherThreadParameters<object> wokerParameters = new AnotherThreadParameters<object>();

            wokerParameters.Trl = comboTables.SelectedTrl;
            wokerParameters.ActionType = ActionType;
            initPropertiesWorker.RunWorkerAsync(wokerParameters);
        }

        /// <summary>
        /// Static and uses only its argument, so it can run off the UI thread; it builds
        /// IndexProperties with the SaveOriginalData option.
        /// </summary>
        [UsableFromNonMainThread("Called from pool thread")]
        static void InitProperties(object oWorker, DoWorkEventArgs e)
        {
            e.Result = new IndexProperties(
                        ((AnotherThreadParameters<object>)e.Argument).Trl,
                        ((AnotherThreadParameters<object>)e.Argument).ActionType,
                        TableProperties.EnumInitialOptions.SaveOriginalData);
        }

        /// <summary>
        /// Runs after the worker finishes. Name and schema edits made before this point were
        /// skipped by the null-checked handlers, so the current text and schema are copied in after
        /// ActivateControl installs the properties.
        /// </summary>
        private void _indexProperties_PropertiesInitialized(object oWorker, RunWorkerCompletedEventArgs e)
        {
            IndexProperties initedIndexProperties = e.Result as IndexProperties;

            indexColumnsEditControl.ActivateControl(comboTables.SelectedTrl, EnumIndexColumnType.Original, initedIndexProperties);

            indexColumnsEditControl.IndexProperties.IndexName = teIndexName.Text;
            indexColumnsEditControl.IndexProperties.ObjectSchema = comboSchemas.SelectedTrl.Name;

            // The options grid edits the same initedIndexProperties instance that was handed to
            // the column editor.
            indexOptionsGrid.SelectedObject = initedIndexProperties;
        }

        #region Create
        /// <summary>
        /// Collects every problem rather than stopping at the first. Each ScriptError carries the
        /// page and control to focus. An empty name fails, but a name of only spaces passes the
        /// IsNullOrEmpty test.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (String.IsNullOrEmpty(teIndexName.Text))
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Missing index name"),
                                                          Global.GetString("You need to enter a name"),
                                                          doePageControl1,
                                                          teIndexName,
                                                          null);

                script.Errors.Add(scriptError);
            }

            List<IndexColumnProperties> selectedColumIndexes = indexColumnsEditControl.IndexProperties.IndexColumns.GetColumnsList(EnumIndexColumnType.Selected);

            // A null list and an empty list are both treated as "no columns selected".
            if ((selectedColumIndexes == null) || (selectedColumIndexes.Count <= 0))
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Missing index columns"),
                                          Global.GetString("You need to select columns"),
                                          doePageControl1,
                                          indexColumnsEditControl,
                                          null);

                script.Errors.Add(scriptError);
            }

        }

        /// <summary>
        /// When validation fails, no SQL is produced: the returned ScriptInfo holds the errors plus
        /// a notification with two comment lines pointing to the error list.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            NotificationInfo ntInfo;
            CheckForErrors(script);
            if (script.Errors.Count > 0)
            {
                ntInfo = new NotificationInfo(ObjectActivity.None, Trl);
                ntInfo.Append(Global.GetString("-- Errors encountered generating script"));
                ntInfo.Append("\n");
                ntInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(ntInfo);
                return script;
            }

            ntInfo = new NotificationInfo(ObjectActivity.None, Trl);

            // The CREATE text comes entirely from the column editor, built from its
            // IndexProperties for this form's Trl.
            string indexCreateSql = indexColumnsEditControl.GetScript(Trl);



            ntInfo.Append(indexCreateSql);
            script.NotificationInfo.Add(ntInfo);
            return script;
        }

        #endregion

        /// <summary>
        /// Keeps the properties' index name in step with the text box once they exist; earlier
        /// edits are picked up when initialization completes.
        /// </summary>
        private void teIndexName_EditValueChanged(object sender, EventArgs e)
        {
            if (indexColumnsEditControl.IndexProperties != null)
            {
                indexColumnsEditControl.IndexProperties.IndexName = teIndexName.Text;
            }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Both pages share the same bounds and are registered in Pages, and ShowSqlPage adds the
        /// SQL view.
        /// </summary>
        private void InitializeComponent()
        {
            this.doePageControl1 = new Quest.Toad.Doe.Base.DoePageControl();
            this.comboSchemas = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
            this.comboTables = new Quest.Toad.SAPHana.Controls.TrlListComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.teIndexName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doePageControlOptions = new Quest.Toad.Doe.Base.DoePageControl();
            this.indexOptionsGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboSchemas.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTables.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIndexName.Properties)).BeginInit();
            this.doePageControlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // DoePageControl_General
            // 
            this.doePageControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.doePageControl1.Controls.Add(this.comboSchemas);
            this.doePageControl1.Controls.Add(this.comboTables);
            this.doePageControl1.Controls.Add(this.labelControl3);
            this.doePageControl1.Controls.Add(this.labelControl2);
            this.doePageControl1.Controls.Add(this.teIndexName);
            this.doePageControl1.Controls.Add(this.labelControl1);
            this.doePageControl1.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Location = new Point(144, 31);
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            this.doePageControl1.Size = new Size(480, 365);
            this.doePageControl1.TabIndex = 0;
            this.doePageControl1.Text = "General";
            // 
            // comboSchemas
            // 
            this.comboSchemas.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.helpTopicProvider.SetHelpFile(this.comboSchemas, "");
            this.helpTopicProvider.SetHelpTopic(this.comboSchemas, "");
            this.comboSchemas.Location = new Point(59, 26);
            this.comboSchemas.Name = "comboSchemas";
            this.comboSchemas.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboSchemas.Size = new Size(420, 20);
            this.comboSchemas.TabIndex = 6;
            this.comboSchemas.Trl = null;
            this.comboSchemas.TrlWithOwner = null;
            // 
            // comboTables
            // 
            this.comboTables.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.helpTopicProvider.SetHelpFile(this.comboTables, "");
            this.helpTopicProvider.SetHelpTopic(this.comboTables, "");
            this.comboTables.Location = new Point(60, 52);
            this.comboTables.Name = "comboTables";
            this.comboTables.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboTables.Size = new Size(420, 20);
            this.comboTables.TabIndex = 5;
            this.comboTables.Trl = null;
            this.comboTables.TrlWithOwner = null;
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new Point(6, 55);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(26, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "Table";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new Point(6, 29);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(37, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Schema";
            // 
            // teIndexName
            // 
            this.teIndexName.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.helpTopicProvider.SetHelpFile(this.teIndexName, "");
            this.helpTopicProvider.SetHelpTopic(this.teIndexName, "");
            this.teIndexName.Location = new Point(59, 0);
            this.teIndexName.Name = "teIndexName";
            this.teIndexName.Size = new Size(420, 20);
            this.teIndexName.TabIndex = 1;
            this.teIndexName.EditValueChanged += new System.EventHandler(this.teIndexName_EditValueChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new Point(6, 3);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(27, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Name";
            // 
            // DoePageControl_Options
            // 
            this.doePageControlOptions.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.doePageControlOptions.Controls.Add(this.indexOptionsGrid);
            this.doePageControlOptions.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControlOptions, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControlOptions, "");
            this.doePageControlOptions.ImageIndex = 44;
            this.doePageControlOptions.Location = new Point(144, 31);
            this.doePageControlOptions.Name = "doePageControlOptions";
            this.doePageControlOptions.ShowLabel = false;
            this.doePageControlOptions.ShowPage = true;
            this.doePageControlOptions.Size = new Size(480, 365);
            this.doePageControlOptions.TabIndex = 0;
            this.doePageControlOptions.Text = "Options";
            // 
            // indexOptionsGrid
            // 
            this.indexOptionsGrid.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.indexOptionsGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.indexOptionsGrid, "");
            this.indexOptionsGrid.Location = new Point(0, 0);
            this.indexOptionsGrid.Name = "indexOptionsGrid";
            this.indexOptionsGrid.PropertySort = PropertySort.Categorized;
            this.indexOptionsGrid.Size = new Size(480, 365);
            this.indexOptionsGrid.TabIndex = 0;
            // 
            // FTIndexCreateForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 429);
            this.Controls.Add(this.doePageControl1);
            this.Controls.Add(this.doePageControlOptions);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "FTIndexCreateForm";
            this.Pages.AddRange(new DoePageControl[] {
                                                                 this.doePageControl1,
                                                                 this.doePageControlOptions});
            this.ShowSqlPage = true;
            this.Text = "FTIndexCreateForm";
            this.Controls.SetChildIndex(this.doePageControlOptions, 0);
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.doePageControl1.ResumeLayout(false);
            this.doePageControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboSchemas.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboTables.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teIndexName.Properties)).EndInit();
            this.doePageControlOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
