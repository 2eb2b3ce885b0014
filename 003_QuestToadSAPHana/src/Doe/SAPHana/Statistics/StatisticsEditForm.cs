/*
 * A SAP HANA editor form for defining a statistics object on a column table. The user picks a
 * schema and then a table in two combo boxes, and the remaining options are edited in a property
 * grid bound to one shared StatisticsProperties instance. Changing the schema reloads the table
 * list with only column tables, and changing the table copies it into those properties. GetScript
 * validates the choices, turns the properties into a StatisticData and lets SAPHanaSqlBuilder
 * write the CREATE STATISTICS text. A static menu handler can open the form already set to a table
 * and its selected columns.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Doe.Common;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Statistics
{
    public sealed class StatisticsEditForm : SAPHanaBaseDoeForm
    {
        /// <summary>
        /// Shared state: the property grid edits this object directly, the table handler writes
        /// TableTrl into it, and GetScript and ConvertPropertiesToData read it back.
        /// </summary>
        private StatisticsProperties _properties;
        private System.ComponentModel.IContainer components;
        private DoePageControl generalPage;
        private TrlListComboBox schemaComboBox;
        private LabelControl tableLabel;
        private LabelControl schemaLabel;
        private TrlListComboBox tableComboBox;
        private LivePropertyGrid statisticsLiveProperties;

        public StatisticsEditForm()
        {
            InitializeComponent();

            _properties = new StatisticsProperties();
            // Binding the grid to the same instance means user edits reach the SQL without any
            // copy step.
            statisticsLiveProperties.SelectedObject = _properties;

            DatabaseType = ToadObjectType.StatisticsObject.ToString();
        }

        protected override void Initialize()
        {
            base.Initialize();

            // The schema handler wired in InitializeComponent reloads the table list whenever this
            // selection changes, so the form opens on the parser's schema.
            schemaComboBox.Trl = new SchemaListTrl(Trl.Connection);
            schemaComboBox.SelectItemByName(Trl.Parser.Schema);
        }

        private void schemaComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            tableComboBox.Properties.Items.Clear();
            var schemaName = schemaComboBox.SelectedTrl.Name;
            var tables = new TableListTrl(schemaName, Trl.Connection);
            // Only tables whose Is_Column_Table flag is set are offered; for example, if a schema
            // holds three row tables and one column table, the list holds just the one.
            var coulmnTables = new TrlCollection(tables.GetTrls().Where(w => ((TableTrl)w).Is_Column_Table).ToArray());
            tableComboBox.Trl = coulmnTables;
            if (coulmnTables.Count == 0)
            {
                // With an empty list, the table handler is called directly so _properties.TableTrl
                // is read again from the empty combo instead of keeping the previous schema's
                // table.
                tableComboBox_SelectedValueChanged(null, null);
            }
        }

        private void tableComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            _properties.TableTrl = tableComboBox.SelectedTrl;
        }

        private void CheckForErrors(ScriptInfo script)
        {

            // A missing table is the only check here; the error points the user to tableComboBox
            // on the general page.
            if (tableComboBox.SelectedItem == null)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Table"),
                                            Global.GetString("You need to select a table"),
                                            generalPage, tableComboBox, tableComboBox);
                script.Errors.Add(error);
            }
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);

            ObjectActivity activity = IsAlter ? ObjectActivity.Alter : ObjectActivity.Create;
            // Once any error is found, only the default error notification is returned and no SQL
            // is built.
            if (script.Errors.Count > 0)
            {
                script.NotificationInfo.Add(GetDefualtError(activity, Trl));
                return script;
            }

            NotificationInfo notification = new NotificationInfo(activity, Trl);

            var builder = new SAPHanaSqlBuilder(Trl.Connection);
            // A null column collection passes null to the builder, not an empty list.
            var columnsNames = _properties.Columns == null
                ? null
                : _properties.Columns.Select(s => s.Name).ToList();

            builder.CreateStatistics(_properties.Name, ConvertPropertiesToData(), columnsNames);

            notification.Append(builder.ToString());
            script.NotificationInfo.Add(notification);

            return script;

        }

        /// <summary>
        /// Optional settings are copied only when the user chose UserDefined (or a non-default
        /// constraint); otherwise those fields stay unset on the data object, so the builder
        /// receives only explicit choices.
        /// </summary>
        private StatisticData ConvertPropertiesToData()
        {
            var data = new StatisticData();
            data.Type = _properties.Type.ToString();
            data.DataSourceObjectName = tableComboBox.SelectedTrl.Name;
            data.DataSourceObjectSchema = schemaComboBox.SelectedTrl.Name;

            if (_properties.Constraint != ConstraintType.Default)
            {
                data.Constraint = _properties.Constraint.ToString();
            }

            if (_properties.BucketsType == DefaultUserEnum.UserDefined)
            {
                data.Buckets = _properties.Buckets;
            }

            if (_properties.QErrorType == DefaultUserEnum.UserDefined)
            {
                data.QError = _properties.QError;
            }

            if (_properties.QThetaType == DefaultUserEnum.UserDefined)
            {
                data.QTheta = _properties.QTheta;
            }

            if (_properties.MemoryPercentType == DefaultUserEnum.UserDefined)
            {
                data.MemoryPercent = _properties.MemoryPercent;
            }

            if (_properties.MemoryType == DefaultUserEnum.UserDefined)
            {
                data.Memory = _properties.Memory;
            }

            // Persistent is reduced to a bool: only PersistentType.ON gives true.
            data.IsPersistent = _properties.Persistent == PersistentType.ON;

            return data;
        }


        /// <summary>
        /// Relies on the table list for the current schema already being loaded, because the table
        /// is chosen by name from it.
        /// </summary>
        public void SelectTableAndColumns(string tableName, ITrl[] columns)
        {
            tableComboBox.SelectItemByName(tableName);
            _properties.Columns = new TrlCollection(columns);
        }

        /// <summary>
        /// Opens the form only when the context object is a table and the first selected item is a
        /// column; the callback captures that table name and the whole selection and applies them
        /// after the form is shown.
        /// </summary>
        public static void CreateStatisticsForTable(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
            if (uiActionEntry != null)
            {
                var contextTrl = UIActionEntry.GetContextTrl(uiActionEntry);
                if (contextTrl is TableTrl)
                {
                    var selectedTrls = uiActionEntry.UIInvocationPoint.GetDataTrls();
                    if (selectedTrls.Length > 0 && selectedTrls[0] is ColumnTrl)
                    {
                        var customArgs =
                            new SAPHanaDoeCustomTagArgs
                            {
                                OnShownAction = form =>
                                {
                                    ((StatisticsEditForm)form).SelectTableAndColumns(contextTrl.Name, selectedTrls);
                                }
                            }; 
                        BaseDoeForm.Create(uiActionEntry.InvocationPoint.Action,
                                                              new StatisticListTrl(contextTrl.Parser.Schema, contextTrl.Connection),
                                                              customArgs);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code; it also wires both SelectedValueChanged handlers that drive the
        /// schema-to-table-to-properties flow.
        /// </summary>
        private void InitializeComponent()
        {
            this.generalPage = new DoePageControl();
            this.statisticsLiveProperties = new LivePropertyGrid();
            this.tableLabel = new LabelControl();
            this.schemaLabel = new LabelControl();
            this.tableComboBox = new TrlListComboBox();
            this.schemaComboBox = new TrlListComboBox();
            this.generalPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, (string[])null);
            // 
            // generalPage
            // 
            this.generalPage.Controls.Add(this.statisticsLiveProperties);
            this.generalPage.Controls.Add(this.tableLabel);
            this.generalPage.Controls.Add(this.schemaLabel);
            this.generalPage.Controls.Add(this.tableComboBox);
            this.generalPage.Controls.Add(this.schemaComboBox);
            this.generalPage.Description = null;
            this.helpTopicProvider.SetHelpFile(this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic(this.generalPage, "");
            this.generalPage.ImageIndex = 44;
            this.generalPage.Location = new System.Drawing.Point(144, 31);
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
            this.generalPage.Size = new System.Drawing.Size(480, 365);
            this.generalPage.TabIndex = 7;
            this.generalPage.Text = "General";
            // 
            // statisticsLiveProperties
            // 
            this.statisticsLiveProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.statisticsLiveProperties, "");
            this.helpTopicProvider.SetHelpTopic(this.statisticsLiveProperties, "");
            this.statisticsLiveProperties.HelpVisible = true;
            this.statisticsLiveProperties.Location = new System.Drawing.Point(12, 55);
            this.statisticsLiveProperties.Name = "statisticsLiveProperties";
            this.statisticsLiveProperties.PropertySort = PropertySort.Categorized;
            this.statisticsLiveProperties.Size = new System.Drawing.Size(456, 294);
            this.statisticsLiveProperties.TabIndex = 6;
            this.statisticsLiveProperties.ToolbarVisible = false;
            // 
            // tableLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.tableLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.tableLabel, "");
            this.tableLabel.Location = new System.Drawing.Point(12, 32);
            this.tableLabel.Name = "tableLabel";
            this.tableLabel.Size = new System.Drawing.Size(26, 13);
            this.tableLabel.TabIndex = 4;
            this.tableLabel.Text = "Table";
            // 
            // schemaLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.schemaLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaLabel, "");
            this.schemaLabel.Location = new System.Drawing.Point(12, 6);
            this.schemaLabel.Name = "schemaLabel";
            this.schemaLabel.Size = new System.Drawing.Size(37, 13);
            this.schemaLabel.TabIndex = 2;
            this.schemaLabel.Text = "Schema";
            this.schemaComboBox.SelectedValueChanged += new EventHandler(this.schemaComboBox_SelectedValueChanged);
            // 
            // tableComboBox
            // 
            this.tableComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.tableComboBox, "");
            this.helpTopicProvider.SetHelpTopic(this.tableComboBox, "");
            this.tableComboBox.Location = new System.Drawing.Point(75, 29);
            this.tableComboBox.Name = "tableComboBox";
            this.tableComboBox.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.tableComboBox.Size = new System.Drawing.Size(393, 20);
            this.tableComboBox.TabIndex = 5;
            this.tableComboBox.Trl = null;
            this.tableComboBox.TrlWithOwner = null;
            this.tableComboBox.SelectedValueChanged += new EventHandler(this.tableComboBox_SelectedValueChanged);
            // 
            // schemaComboBox
            // 
            this.schemaComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.schemaComboBox, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaComboBox, "");
            this.schemaComboBox.Location = new System.Drawing.Point(75, 3);
            this.schemaComboBox.Name = "schemaComboBox";
            this.schemaComboBox.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.schemaComboBox.Size = new System.Drawing.Size(393, 20);
            this.schemaComboBox.TabIndex = 3;
            this.schemaComboBox.Trl = null;
            this.schemaComboBox.TrlWithOwner = null;
            // 
            // StatisticsEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.generalPage);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "StatisticsEditForm";
            this.Pages.AddRange(new DoePageControl[] { this.generalPage });
            this.ShowSqlPage = true;
            this.Text = "StatisticsEditForm";
            this.Controls.SetChildIndex(this.generalPage, 0);
            this.generalPage.ResumeLayout(false);
            this.generalPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.schemaComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
