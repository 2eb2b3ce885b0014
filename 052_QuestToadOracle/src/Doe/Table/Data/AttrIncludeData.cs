/*
 * Supports moving a table's rows into the table being defined. AttrIncludeData is the
 * property-grid object that holds the IncludeData flag and the row-source SELECT, and it turns
 * them into an INSERT ... SELECT over the columns both tables share. DataTransferOptionsControl
 * shows that object in a grid and previews the selected rows. It also lets the user replace the
 * SELECT through a filter dialog, in a panel shown only while IncludeData is on. Changing
 * IncludeData raises the table attributes' change delegate, and the control re-reads panel
 * visibility whenever AttributesChanged is raised.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

using Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Enums;

namespace Quest.Toad.Oracle.Doe.Table.Data
{
    /// <summary>
    /// The constructor stores the table's change delegate as it is at that moment, so a delegate
    /// assigned to the table afterwards is not invoked from here.
    /// </summary>
    public sealed class AttrIncludeData : GlobalizedObject
    {
        private AttributesChangedEventHandler _attrChangedDelegate;
        private TableAttributes _tableAttr;

        private bool _includeData;
        /// <summary>
        /// An empty value means no row source has been chosen yet, and SelectText then generates
        /// the default.
        /// </summary>
        private string _selectText = "";

        public AttrIncludeData(TableAttributes tableAttr)
        {
            _attrChangedDelegate = tableAttr.AttributesChangedDelegate;
            _tableAttr = tableAttr;
        }

        #region Properties
        [PropertyOrder(10)]
        [ReadOnly(true)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Source Table")]
        public string SourceTableName
        {
            get
            {
                return _tableAttr.ITrl.Name;
            }
        }

        [PropertyOrder(20)]
        [ReadOnly(true)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Schema")]
        public string SourceSchemaName
        {
            get
            {
                Quest.Toad.Trl.TrlParser trlParser = new Quest.Toad.Trl.TrlParser(_tableAttr.ITrl);
                return trlParser.Schema;
            }
        }

        [PropertyOrder(30)]
        [GlobalizedCategory("General")]
        [GlobalizedName("Include Data")]
        public bool IncludeData
        {
            get
            {
                return _includeData;
            }
            // Only a real change notifies, so assigning the current value again raises no events.
            set
            {
                if (_includeData != value)
                {
                    _includeData = value;

                    notifyAboutChanges();
                }
            }
        }

        [Browsable(false)]
        public string SelectText
        {
            // The default is created lazily: when the field is empty, the getter builds and caches
            // SELECT * FROM the quoted schema and table. Assigning "" later brings this default
            // back on the next read.
            get
            {
                if (string.IsNullOrEmpty(_selectText))
                {
                    //select which is used to copy table data
                    _selectText = generateSqlSelectAll();
                }

                return _selectText;
            }
            set
            {
                _selectText = value;
            }
        }

        [Browsable(false)]
        public string WhereCondition
        {
            // Returns the text after the first WHERE in SelectText, trimmed, and the match is
            // case-insensitive because the search runs on the upper-cased text. For example,
            // "SELECT * FROM A.B where X > 1" gives "X > 1". If there is no WHERE, if WHERE sits
            // at position 0, or if any exception occurs, the result is "".
            get
            {
                string sWhere = "";
                try
                {
                    int iWhereStart = SelectText.ToUpper().IndexOf("WHERE");
                    if (iWhereStart > 0)
                    {
                        sWhere = SelectText.Substring(iWhereStart + "WHERE".Length).Trim();
                    }
                }
                catch
                { }
                return sWhere;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Invokes the table's change delegate first and then OnPropertiesUpdated, so both the
        /// table and the grid hear of each change.
        /// </summary>
        private void notifyAboutChanges()
        {
            _attrChangedDelegate(this, new EventArgs());
            OnPropertiesUpdated(this, null);
        }

        /// <summary>
        /// The cast throws InvalidCastException if ITrl is not a TableTrl. Both the schema and the
        /// table name pass through DoeUtils.QuoteSql before they are joined.
        /// </summary>
        private string generateSqlSelectAll()
        {
            Quest.Toad.Oracle.Trl.Tables.TableTrl tableTrl = (Quest.Toad.Oracle.Trl.Tables.TableTrl)_tableAttr.ITrl;

            Quest.Toad.Trl.TrlParser trlParser = new Quest.Toad.Trl.TrlParser(_tableAttr.ITrl);

            string selectAll = string.Format("SELECT * FROM {0}.{1}", Utils.DoeUtils.QuoteSql(trlParser.Schema),
                                                                        Utils.DoeUtils.QuoteSql(tableTrl.Name));
            return selectAll;
        }

        /// <summary>
        /// IncludeData is hidden for advanced-queuing tables, and every other property stays
        /// visible.
        /// </summary>
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
        {
       
            bool bIsVisible = true;

            if (oProp.Name == "IncludeData")
            {
                bIsVisible = (_tableAttr.TableType != TableEnumTableType.AdvancedQueuing);
            }

            return bIsVisible;
        }

        /// <summary>
        /// Builds INSERT INTO target (columns) SELECT columns FROM source, with an optional WHERE.
        /// It uses only the columns found both in the source table, read through
        /// GetColumnsListForTable, and in TableColumnsList. It returns "" when either list is null
        /// or empty, or when no column matches.
        /// </summary>
        public string GetSqlDataTransfer()
        {
            System.Collections.ArrayList arSourceTableColumns = _tableAttr.GetColumnsListForTable(_tableAttr.TableNameFromTrl,
                                                                                             _tableAttr.SchemaNameFromTrl);

            System.Collections.ArrayList arNewTableColumns = new System.Collections.ArrayList();
            foreach (Quest.Toad.Oracle.Doe.Table.Columns.AttrColumn colDesc in _tableAttr.TableColumnsList)
            {
                arNewTableColumns.Add(colDesc.ColumnName);
            }

            System.Collections.ArrayList arCommonColumns = new System.Collections.ArrayList(); //sourceCol;
            System.Collections.ArrayList arCommonColumnsSorted = new System.Collections.ArrayList();        //newCol;

            if (arSourceTableColumns == null || arNewTableColumns == null || arSourceTableColumns.Count < 1 || arNewTableColumns.Count < 1)
            {
                return "";
            }

            // Each pair that StrEqual accepts adds the source name to one list and the new name to
            // the other, so the two lists keep the same length, line up by index and follow the
            // source column order. For example, source (ID, NAME, OLD) and new (NAME, ID) give ID,
            // NAME.
            foreach (object oSource in arSourceTableColumns)
            {
                string s1 = oSource.ToString();
                foreach (object oNew in arNewTableColumns)
                {
                    string s2 = oNew.ToString();
                    if (Doe.Table.Common.TableAttributes.StrEqual(s1, s2))
                    {
                        arCommonColumns.Add(s1);
                        arCommonColumnsSorted.Add(s2);
                    }
                }
            }
            if (arCommonColumns.Count < 1)
                return "";

            StringBuilder strBld = new StringBuilder();

            // The target uses the current SchemaName and TableName, while the source uses the
            // names parsed from the ITrl, so rows move from the existing table into the one being
            // defined.
            strBld.AppendLine("INSERT INTO " + _tableAttr.SchemaName + "." + _tableAttr.TableName);
            strBld.Append("(" + arCommonColumnsSorted[0].ToString());

            for (int i = 1; i < arCommonColumnsSorted.Count; i++)
            {
                strBld.AppendLine(",");
                strBld.Append(arCommonColumnsSorted[i].ToString());
            }
            strBld.AppendLine(")");
            strBld.Append("SELECT " + arCommonColumns[0].ToString());

            for (int i = 1; i < arCommonColumnsSorted.Count; i++)
            {
                strBld.AppendLine(",");
                strBld.Append(arCommonColumnsSorted[i].ToString());
            }
            strBld.AppendLine();
            strBld.Append("FROM " + _tableAttr.SchemaNameFromTrl + "." + _tableAttr.TableNameFromTrl);
            // The filter comes from WhereCondition, which reads SelectText, so a row source
            // without a WHERE copies every row.
            if (!string.IsNullOrEmpty(WhereCondition))
            {
                strBld.AppendLine();
                strBld.Append("WHERE " + WhereCondition);
            }
            // The statement ends with a semicolon so it can stand as one statement in a script.
            strBld.AppendLine(";");

            return strBld.ToString();

        }
        #endregion
    }
    /// <summary>
    /// Data-transfer page: a property grid over TableAttrIncludeData, a read-only text box showing
    /// the current WHERE, a button that opens the filter dialog, and a grid that previews the rows.
    /// </summary>
    public sealed class DataTransferOptionsControl : Quest.Toad.Controls.BaseUserControl
    {
        private TableAttributes _tableAttributes;
        /// <summary>
        /// Data-select reference behind the preview grid, rebuilt on activation and after each
        /// filter chosen in the dialog.
        /// </summary>
        private TableDataSelectTrl _dataTrlShow;
        /// <summary>
        /// Reference handed to the filter dialog, built once per activation at Location +
        /// "/DATAFILTERED".
        /// </summary>
        private Quest.Toad.Trl.ITrl _dataTrlForFilterForm;

        /// <summary>
        /// Counter that trlAppendString increments so each preview reference gets its own location.
        /// </summary>
        private int trlUniqId;

        private System.ComponentModel.IContainer components;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid DataTransferOptionsLpg;
        private DevExpress.XtraEditors.SimpleButton button;
        private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
        private Quest.Toad.Grid.ToadGridControl gridData;
        private System.Windows.Forms.Panel panel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor actiProFilterText;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        public DataTransferOptionsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detaches from any previous attributes first, so re-activation leaves no duplicate
        /// handler. A Create or None action disables the whole control and returns before anything
        /// is bound. Otherwise the method binds the grid, loads the preview, fills the filter text,
        /// sets panel visibility and subscribes to changes.
        /// </summary>
        public void ActivateControl(TableAttributes tableAttributes)
        {
            if (_tableAttributes != null)
            {
                _tableAttributes.AttributesChanged -= new Doe.Table.Common.AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
            }

            if (tableAttributes.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create || tableAttributes.CreateAction == EnumActionType.None)
            {
                this.Enabled = false;
                return;
            }

            _tableAttributes = tableAttributes;
            DataTransferOptionsLpg.SelectedObject = _tableAttributes.TableAttrIncludeData;

            //if it is a queue we don't want to see data
            if (tableAttributes.TableType == Enums.TableEnumTableType.AdvancedQueuing)
            {
                this.gridData.Enabled = false;
            }
            else
            {

                // Any failure while building or reading the preview leaves fastTable null, so the
                // grid is bound to no data instead of throwing.
                Quest.FastData.FastTable fastTable = null;
                try
                {
                    _dataTrlShow = new Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls.TableDataSelectTrl(_tableAttributes.ITrl.Location + trlAppendString(), _tableAttributes.ITrl.Connection,
                                                                                                                _tableAttributes.TableAttrIncludeData.SelectText);
                  
                    // Clears cached results so the preview reflects the current SelectText.
                    _dataTrlShow.InvalidateCache();
                    fastTable = _dataTrlShow.FastTable;
                }
                catch
                {
                    //some exceptions in trl
                }
                _dataTrlForFilterForm = Quest.Toad.Dov.TableDataViewControl.CreateTrl(tableAttributes.ITrl.Location + "/DATAFILTERED", tableAttributes.ITrl.Connection,
                                                      "Toad.chm", @"Database_Browser\Data.htm");

                gridData.DataSource = fastTable;
            }

            actiProFilterText.Text = _tableAttributes.TableAttrIncludeData.WhereCondition;


            // Visibility is set before subscribing, so the panel matches IncludeData even if no
            // change event ever fires.
            setEnablePanel();
            _tableAttributes.AttributesChanged += new Quest.Toad.Oracle.Doe.Table.Common.AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
        }

        void _tableAttributes_AttributesChanged(object source, EventArgs arg)
        {
            setEnablePanel();
        }
        /// <summary>
        /// Reads _tableAttributes, so it only works after ActivateControl has assigned them.
        /// </summary>
        private void setEnablePanel()
        {
            panel.Visible = _tableAttributes.TableAttrIncludeData.IncludeData;
        }

        /// <summary>
        /// A cancelled dialog (null) changes nothing. A filter that yields no SQL sets SelectText
        /// to "", so the next read regenerates the default select-all and WhereCondition becomes
        /// empty.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            Toad.Filter.FilterInfo filterInfo = Quest.Toad.Filter.FilterEditor.ShowDialog(_dataTrlForFilterForm);
            if (filterInfo != null)
            {
                string sFilter = filterInfo.GetSql();
                if (sFilter != null)
                {
                    _tableAttributes.TableAttrIncludeData.SelectText = sFilter;
                }
                else
                {
                    _tableAttributes.TableAttrIncludeData.SelectText = "";
                }


                Quest.FastData.FastTable fastTable = null;
                try
                {
                    _dataTrlShow = new Quest.Toad.Oracle.Trl.Tables.TableDetailInfoTrls.TableDataSelectTrl(_tableAttributes.ITrl.Location + trlAppendString(), _tableAttributes.ITrl.Connection,
                                                                                                                _tableAttributes.TableAttrIncludeData.SelectText);
                  
                    _dataTrlShow.InvalidateCache();
                    fastTable = _dataTrlShow.FastTable;
                }
                catch
                {
                    //some exceptions in trl
                }
                // The grid's data source is set to null before the new table is assigned, so the
                // grid drops the old binding before it takes the new one.
                gridData.GridControl.DataSource = null;
                gridData.GridControl.DataSource = fastTable;

                actiProFilterText.Text = _tableAttributes.TableAttrIncludeData.WhereCondition;
            }
        }

        /// <summary>
        /// Each call returns the next suffix: "/DATA1" first, then "/DATA2", and so on.
        /// </summary>
        private string trlAppendString()
        {
            trlUniqId++;
            return "/DATA" + trlUniqId.ToString();
        }

        #region IDisposable Members
        /// <summary>
        /// Removes the AttributesChanged handler so the attributes object no longer references this
        /// control after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {                
                if (_tableAttributes != null)
                {
                    _tableAttributes.AttributesChanged -= new Doe.Table.Common.AttributesChangedEventHandler(_tableAttributes_AttributesChanged);
                }
             
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: panel holds panel2 (a label, the read-only syntax editor and the button
        /// wired to button_Click), a splitter, and panel3 (a label and the data grid). Both panel
        /// and the property grid are added to the control itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataTransferOptionsControl));
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            this.DataTransferOptionsLpg = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.button = new DevExpress.XtraEditors.SimpleButton();
            this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gridData = new Quest.Toad.Grid.ToadGridControl();
            this.panel = new System.Windows.Forms.Panel();
            this.splitter = new System.Windows.Forms.Splitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.actiProFilterText = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.panel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataTransferOptionsLpg
            // 
            resources.ApplyResources(this.DataTransferOptionsLpg, "DataTransferOptionsLpg");
            this.helpTopicProvider.SetHelpFile(this.DataTransferOptionsLpg, "");
            this.helpTopicProvider.SetHelpTopic(this.DataTransferOptionsLpg, "");
            this.DataTransferOptionsLpg.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.DataTransferOptionsLpg.Name = "DataTransferOptionsLpg";
            this.DataTransferOptionsLpg.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.DataTransferOptionsLpg.ToolbarVisible = false;
            // 
            // button
            // 
            resources.ApplyResources(this.button, "button");
            this.globalImageListManager.SetGlobalImageList(this.button, ((System.Collections.Specialized.StringCollection)(resources.GetObject("button.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.button, "");
            this.helpTopicProvider.SetHelpTopic(this.button, "");
            this.button.ImageIndex = 344;
            this.button.Name = "button";
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // gridData
            // 
            this.gridData.AllowCardView = true;
            this.gridData.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.gridData.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridData.AllowGridView = true;
            this.gridData.AllowGroup = Quest.Toad.Grid.SettingOverride.False;
            this.gridData.AllowOpenInReportDesigner = true;
            this.gridData.AllowOpenInTableBrowser = true;
            this.gridData.AllowSaveToXSD = true;
            this.gridData.AllowSort = Quest.Toad.Grid.SettingOverride.True;
            resources.ApplyResources(this.gridData, "gridData");
            this.gridData.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
            this.gridData.AutoPopulateColumns = true;
            this.gridData.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridData.ColumnAutoWidth = true;
            this.gridData.Connection = null;
            this.gridData.DataSource = null;
            this.gridData.Editable = true;
            this.helpTopicProvider.SetHelpFile(this.gridData, "");
            this.helpTopicProvider.SetHelpTopic(this.gridData, "");
            this.gridData.Name = "gridData";
            this.gridData.ShowContextMenu = false;
            this.gridData.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
            this.gridData.ShowNavigatorPanelEditButtons = false;
            this.gridData.UseEmbeddedNavigator = false;
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.Controls.Add(this.splitter);
            this.panel.Controls.Add(this.panel3);
            this.panel.Controls.Add(this.panel2);
            this.helpTopicProvider.SetHelpFile(this.panel, "");
            this.helpTopicProvider.SetHelpTopic(this.panel, "");
            this.panel.Name = "panel";
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.SystemColors.ControlDark;
            resources.ApplyResources(this.splitter, "splitter");
            this.helpTopicProvider.SetHelpFile(this.splitter, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter, "");
            this.splitter.Name = "splitter";
            this.splitter.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.gridData);
            resources.ApplyResources(this.panel3, "panel3");
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.actiProFilterText);
            this.panel2.Controls.Add(this.button);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // actiProFilterText
            // 
            this.actiProFilterText.AllowDrop = true;
            resources.ApplyResources(this.actiProFilterText, "actiProFilterText");
            document1.LineModificationMarkingEnabled = true;
            document1.ReadOnly = true;
            this.actiProFilterText.Document = document1;
            this.helpTopicProvider.SetHelpFile(this.actiProFilterText, "");
            this.helpTopicProvider.SetHelpTopic(this.actiProFilterText, "");
            this.actiProFilterText.Name = "actiProFilterText";
            this.actiProFilterText.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.actiProFilterText.WordWrap = ActiproSoftware.SyntaxEditor.WordWrapType.Token;
            // 
            // DataTransferOptionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.DataTransferOptionsLpg);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataTransferOptionsControl";
            this.panel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
