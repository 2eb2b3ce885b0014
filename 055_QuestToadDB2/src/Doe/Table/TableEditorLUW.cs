/*
 * Edits one DB2 table definition as a set of pages around a shared LuwTableProperties object held
 * in m_tableProperties. When the editor opens, MapOriginalCnsObjectToControls takes the original
 * CNS2Table_UDB node from the controller and fills that object through GetTableInformation, which
 * the property grid and child pages then display. When a script is needed, GetScript first
 * collects problems through HasErrors; if there are none, the base GenerateScript is called, and
 * MapControlsToTargetCnsObject, which is also part of this class, writes the object back into a
 * fresh target node. Page visibility follows property values through
 * propertyGrid_PropertyValueChanged and SetClusterPages, and EditorForm_ActivePageChanged sends
 * the user back to the columns page when a page's prerequisites are missing. The static AlterTable
 * sends a single selected table to Alter and several to TableEditorLUWMulti.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Quest.Data.DB2.Admin;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.ActionManagement;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.GlobalizedStrings;
using Quest.Toad.Gui.AutoUpgrades;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Trl;
using Quest.Toad.TreeList;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.TableColumns;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.StructuredType;
using Quest.Toad.DB2.Trl.LbacSystem;
using Quest.Toad.DB2.Trl.NodeGroup;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;
using DorleRia.Schema.Common.Pl.DBModel;
using Quest.Toad.DB2.Doe.TableZOS;

namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// The base flags IsCreate, IsAlter and IsCreateLike pick the branches taken in nearly every
    /// mapping step below, so a change to one path usually needs a matching change on the other.
    /// </summary>
    public sealed class TableEditorLUW : DB2DoeFormWithControllerSupport
    {
        /// <summary>
        /// Replaced with a new instance in MapOriginalCnsObjectToControls and swapped for the
        /// passed object in SetObjectProperties; each replacement subscribes
        /// DistributionKey_ListChanged on the new instance. It stays null until one of those runs,
        /// and HasErrors and the page-change handler dereference it without a check.
        /// </summary>
        private LuwTableProperties m_tableProperties = null;

        internal LuwTableProperties TableProperties
        {
            get { return m_tableProperties; }
        }

        /// <summary>
        /// Null until the first renamed existing column is found in alter mode. Keys are model-form
        /// original names and values are model-form new names; it is cleared at the start of every
        /// target mapping so renames from an earlier script generation do not build up.
        /// </summary>
        SortedList<string, string> m_slRenamedColumns = null;

        private System.ComponentModel.IContainer components = null;
        private Quest.Toad.Doe.Base.DoePageControl pgctlGeneral;
        private Quest.Toad.Doe.Base.DoePageControl pgctlColumns;
        private Quest.Toad.Doe.Base.DoePageControl pgctlMDC;
        private System.Windows.Forms.Panel topPanel;
        private SchemaListControl schemaListControl;
        private System.Windows.Forms.Label lblSchema;
        private DevExpress.XtraEditors.TextEdit txtName;
        private System.Windows.Forms.Label lblName;
        private System.Data.DataTable tableColumns;
        private System.Data.DataColumn dcName;
        private System.Data.DataColumn dcDataType;
        private System.Data.DataColumn dcLength;
        private System.Data.DataColumn dcScale;
        private System.Data.DataColumn dcNulls;
        private System.Data.DataColumn dcIdentity;
        private System.Data.DataColumn dcDefault;
        private System.Data.DataColumn dcComment;
        private System.Data.DataColumn dcColNo;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataTable tableKeys;
        private System.Data.DataColumn dataColumn21;
        private System.Data.DataColumn dataColumn22;
        private System.Data.DataColumn dataColumn23;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        private System.Data.DataColumn dataColumn7;
        private System.Data.DataColumn dataColumn8;
        private System.Data.DataColumn dataColumn9;
        private System.Data.DataColumn dataColumn10;
        private System.Data.DataColumn dataColumn11;
        private System.Data.DataColumn dataColumn12;
        private System.Data.DataColumn dataColumn13;
        private System.Data.DataTable dataTable2;
        private System.Data.DataColumn dataColumn14;
        private System.Data.DataColumn dataColumn15;
        private System.Data.DataColumn dataColumn16;
        private System.Data.DataTable dataTable3;
        private System.Data.DataColumn dataColumn17;
        private System.Data.DataColumn dataColumn18;
        private System.Data.DataColumn dataColumn19;
        private System.Data.DataColumn dataColumn20;
        private System.Data.DataColumn dataColumn24;
        private System.Data.DataColumn dataColumn25;
        private System.Data.DataColumn dataColumn26;
        private System.Data.DataColumn dataColumn27;
        private System.Data.DataColumn dataColumn28;
        private System.Data.DataColumn dataColumn29;
        private System.Data.DataColumn dataColumn30;
        private System.Data.DataTable dataTable4;
        private System.Data.DataColumn dataColumn31;
        private System.Data.DataColumn dataColumn32;
        private System.Data.DataColumn dataColumn33;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGrid;
        private Quest.Toad.Doe.Base.DoePageControl pgctlRCT;
        private Quest.Toad.Doe.Base.DoePageControl pgctlPartitions;
        private DevExpress.XtraTab.XtraTabControl tabcontrolMain;
        private DevExpress.XtraTab.XtraTabPage tabpageGeneral;
        private DevExpress.XtraTab.XtraTabPage tabpageTablespace;
        private Quest.Toad.TreeList.ToadTreeList treelistTS;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTSUse;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTSName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colDBPG;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNodes;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit redtCycledTSChecked;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTSType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colTSLob;
        private System.Windows.Forms.ContextMenuStrip menuTS;
        private System.Windows.Forms.ToolStripMenuItem mitmSelectAll;
        private System.Windows.Forms.ToolStripMenuItem mitmUnselectAll;
        private TableEditorColumnsPage tableEditorColumnsPage;
        private TableEditorPartitionsPage tableEditorPartitionsPage;
        private Quest.Toad.Doe.Base.DoePageControl pgctlDistribution;
        private TableEditorDistributionPage tableEditorDistributionPage;
        private TableEditorMdcPage tableEditorMdcPage;
        private TableEditorRcPage tableEditorRcPage;
        private Quest.Toad.Doe.Base.DoePageControl pgctlPeriods;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControlPeriods;
        private DevExpress.XtraGrid.GridControl gridControlPeriods;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPeriods;
        private DevExpress.XtraEditors.SimpleButton btnPeriodRemove;
        private DevExpress.XtraEditors.SimpleButton btnPeriodAdd;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridPeriod;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBeginColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEndColumn;

        #region Constuctor
        /// <summary>
        /// Defaults to true and is exposed only through TrackSelectionChanging; nothing in this
        /// class reads it.
        /// </summary>
        bool m_trackSelectionChanging = true;
        internal bool TrackSelectionChanging
        {
            get { return m_trackSelectionChanging; }
            set { m_trackSelectionChanging = value; }
        }

        /// <summary>
        /// InitializeComponent must run first because InitController and the ActivePage assignment
        /// use page controls that it creates.
        /// </summary>
        public TableEditorLUW()
        {
            this.InitializeComponent();
            InitController(typeof(TableTrl), SQLObject.TABLE);
            ActivePage = pgctlGeneral;
            this.m_slRenamedColumns = null;
        }

        /// <summary>
        /// These three lists belong to the partitions and MDC child pages; the editor only passes
        /// them through, so changes made through them change the pages' own data.
        /// </summary>
        internal List<PartitionLUW> Partitions
        {
            get { return tableEditorPartitionsPage.Partitions; }
        }
        internal List<PartitionColumnLUW> PartColumns
        {
            get { return tableEditorPartitionsPage.PartColumns; }
        }
        internal IList<Dimension> Dimensions
        {
            get { return tableEditorMdcPage.Dimensions; }
        }

        /// <summary>
        /// Lets outside code switch straight to the MDC page through the base ActivePage, which
        /// raises the same page-changed checks as a user click.
        /// </summary>
        internal void ActivateMdcPage()
        {
            base.ActivePage = pgctlMDC;
        }

        internal void ActivateRctPage()
        {
            base.ActivePage = pgctlRCT;
        }

        /// <summary>
        /// The schema text used in CREATE statements comes from the schema list control, not from
        /// m_tableProperties.Schema.
        /// </summary>
        internal string GetSchemaForCreateStatement()
        {
            return this.schemaListControl.GetSchemaForCreateStatement();
        }

        /// <summary>
        /// Pass-through to the columns page so code outside it can enable or disable column
        /// removal.
        /// </summary>
        internal bool RemoveColumnButtonEnabled
        {
            get { return tableEditorColumnsPage.RemoveColumnButtonEnabled; }
            set { tableEditorColumnsPage.RemoveColumnButtonEnabled = value; }
        }
        #endregion

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The ActivePageChanged subscription made in InitializeComponent and
            // MapOriginalCnsObjectToControls is removed here, so a disposed form no longer reacts
            // to page changes.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Unsubscribe events
                base.ActivePageChanged -= new EventHandler(this.EditorForm_ActivePageChanged);
            }
            base.Dispose(disposing);
        }
        #endregion
        #region MapControlsToCnsObject
        /// <summary>
        /// Builds a new properties object, loads it from the original node, binds it to the grid
        /// and pages, and then sets page visibility from the loaded values. The early returns for
        /// typed and staging tables happen before anything is bound or registered.
        /// </summary>
        internal override void MapOriginalCnsObjectToControls()
        {
            // The original node supplies both the table-type check and every value that
            // GetTableInformation copies into the properties.
            CNS2Table_UDB origCns = Controller.GetOriginalNode<CNS2Table_UDB>();
            // A new properties object is made on every call, so the distribution-key handler has
            // to be attached to this instance before anything fills DistributionKey;
            // SetDistributionPageVisibility then hides the page while the key is still empty.
            m_tableProperties = new LuwTableProperties(Connection, IsAlter);
            m_tableProperties.DistributionKey.ListChanged += new ListChangedEventHandler(DistributionKey_ListChanged);
            SetDistributionPageVisibility();

            m_tableProperties.Name = string.Empty;
            // On create there is no existing object, so the name stays empty; otherwise the schema
            // control and properties name are taken from the parsed Trl.
            if (!IsCreate)
            {
                TrlParser tp = new TrlParser(Trl);
                this.schemaListControl.SchemaName = tp.Schema;
                m_tableProperties.Name = tp.DatabaseObject;
            }
            this.tableEditorColumnsPage.Initialize();

            // Typed and staging tables show a warning and cancel the editor through the
            // cancel-button handler, then return before the grid is bound.
            if (origCns.Type == CNS2Table.TypeInd.Typed)
            {
                ConfirmationForm.Show(SystemIcons.Exclamation, Global.GetString("Typed tables are not supported at this time."));
                this.buttonPanelControl_CancelButtonClick(null, null);
                return;
            }
            else if (origCns.Type == CNS2Table.TypeInd.Staging)
            {
                ConfirmationForm.Show(SystemIcons.Exclamation, Global.GetString("Staging tables are not supported at this time."));
                this.buttonPanelControl_CancelButtonClick(null, null);
                return;
            }

            // GetTableInformation fills columns, distribution key, dimensions, partitions and
            // periods before the pages that show them are initialized below.
            this.GetTableInformation(origCns);
            if (IsAlter)
            {
                // The temp-table button appears only when the advanced-alter setting is on, but
                // UseTempTables is set from the LUW utility settings in every alter.
                if(DB2Settings.Instance.AdvancedAlterPreserveData)
                  base.ShowUseTempTablesButton = true;
                base.UseTempTables = DB2Settings.Instance.LUWSettings.AllUtilSettings.UseTempTables;
            }

            this.tableEditorPartitionsPage.Initialize();

            // The grid is bound before RegisterObject so the registered object is the one the user
            // edits.
            this.propertyGrid.SelectedObject = m_tableProperties;
            this.RegisterObject(this.m_tableProperties);
            this.tableEditorColumnsPage.InitColumnsEditor(IsAlter);

            // The handler is detached while page visibility is set and reattached afterwards, so
            // any page change during this step skips the prerequisite checks in
            // EditorForm_ActivePageChanged.
            this.ActivePageChanged -= new EventHandler(this.EditorForm_ActivePageChanged);

            // The MDC and RCT pages follow the clustering value that GetTableInformation loaded.
            SetClusterPages(m_tableProperties.Clustering);

            //If partitioned, the page should be shown, if not, it should not.
            if (m_tableProperties.IsPartitioned)
                pgctlPartitions.ShowPage = true;
            else
                pgctlPartitions.ShowPage = false;
            
            //If Cycling, the page should be shown, if not it should not.
            if (m_tableProperties.Cycle)
                this.tabpageTablespace.PageVisible = true;
            else
                this.tabpageTablespace.PageVisible = false;

            //If Temporal, the page should be shown, if not it should not.
            if (m_tableProperties.IsTemporal)
                pgctlPeriods.ShowPage = true;
            else
                pgctlPeriods.ShowPage = false;

            this.ActivePageChanged += new EventHandler(this.EditorForm_ActivePageChanged);

            // The periods grid is bound directly to the Periods list, so the add and remove
            // handlers work on this list and the grid refreshes from it.
            this.gridControlPeriods.DataSource = TableProperties.Periods;
            DisablePeriodButtons();

            // Focus goes to the name box only if it can take focus, which avoids an exception
            // while the form is not yet shown.
            if (txtName.CanFocus)
                txtName.Focus();

        }
        #endregion

        #region MapCnsObjectToControls

        /// <summary>
        /// Rebuilds the target node from the current properties each time it runs. Columns,
        /// partition columns, periods, dimensions and key-sequence columns are cleared first and
        /// filled again, so repeated calls give the same node for the same input.
        /// </summary>
        internal override void MapControlsToTargetCnsObject()
        {
            // Schema and table names are turned into model form before the node id is built, so
            // the target node matches how names are stored in the model.
            var tableId = NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.SCHEMA,
                NameToModel(this.txtName.Text), SQLObject.TABLE, null);

            // The qualifier is always the connection's default schema, whatever schema the user
            // picked.
            CNS2Table_UDB tableNode = Controller.CreateAddTargetNode<CNS2Table_UDB>(tableId);
            tableNode.Qualifier = Connection.DefaultSchema;

            var origCns = Controller.GetOriginalNode<CNS2Table_UDB>();

            // Clearing the column collection ensures that columns removed in the UI disappear from
            // the target.
            tableNode.CollectionPack[SQLObject.COLUMN].Clear();

            if (m_slRenamedColumns != null)
                m_slRenamedColumns.Clear();
            tableNode.PartitionColumns.Clear();

            // Columns are processed in TableColumns order, and that position becomes each column's
            // sequence number.
            foreach (var column in m_tableProperties.TableColumns)
            {
                // Rename detection compares model-form names. For example, an existing column with
                // original name c1 and new name c2 adds model(c1)→model(c2), and the node is still
                // built under c1 until RenameColumn runs at the end.
                if (IsAlter && !column.IsNewColumn)
                {
                    if (NameToModel(column.Name) != NameToModel(column.OriginalName))
                    {
                        if (m_slRenamedColumns == null)
                            m_slRenamedColumns = new SortedList<string, string>();
                        if (!m_slRenamedColumns.ContainsKey(column.OriginalName))
                        {
                            m_slRenamedColumns.Add(NameToModel(column.OriginalName), NameToModel(column.Name));
                        }
                    }
                }

                // On alter the node keeps the original name so it lines up with the original
                // column; a new column with no OriginalName falls back to its current name.
                string colName;
                if (!IsAlter)
                    colName = column.Name;
                else
                    colName = column.OriginalName ?? column.Name;

                string colNameModel = NameToModel(colName);
                CNS2Column_UDB colNode = (CNS2Column_UDB)tableNode.CreateColumn(colNameModel, m_tableProperties.TableColumns.IndexOf(column));

                // For alter or create-like, the original column's settings are copied into the new
                // node first, so any property not set below keeps its original value.
                if (IsAlter || IsCreateLike)
                    if (origCns != null && origCns.Columns.ContainsKey(colNode.RealFullID))
                        origCns.Columns[colNode.FullID].CopyTo(colNode);


                colNode.SeqNo = m_tableProperties.TableColumns.IndexOf(column);
                // Standard types map the UI type string through CNS2Datatype.SwitchType, and FOR
                // BIT DATA becomes the subtype; all other kinds take one of the branches below.
                if (column.ColDatatype == ColumnDatatypeEnum.Standard)
                {
                    colNode.Datatype.TypeInd = CNS2Datatype.SwitchType(column.DataType);
                    colNode.Datatype.Subtype = column.IsForBitData ? CNS2Datatype.SubtypeInd.FOR_BIT_DATA : CNS2Datatype.SubtypeInd.None;
                }
                else
                    if (column.ColDatatype == ColumnDatatypeEnum.Referenced)
                    {
                        // A referenced type stores the schema and name parsed from its Trls, and a
                        // scope table only when one was chosen.
                        colNode.Datatype.TypeInd = DataTypeInd.Reference;
                        colNode.Datatype.SetCustom(column.ReferencedTypeSchema.Parser.DatabaseObject, column.ReferencedTypeName.Parser.DatabaseObject);

                        if (column.ScopeTable != null)
                            colNode.ScopeTable = NodeId.Create(column.ScopeSchema, SQLObject.SCHEMA, column.ScopeTable, SQLObject.TABLE, null);
                    }
                    else
                    {
                        //Structured or Distinct types
                        string schemaName;
                        string typeName;
                        // Distinct and structured types both store schema and type name through
                        // SetCustom; only distinct types also look up a base type.
                        if (column.ColDatatype == ColumnDatatypeEnum.UDDT)
                        {
                            colNode.Datatype.TypeInd = DataTypeInd.DistinctType;
                            schemaName = column.DistinctTypeSchema.Name;
                            typeName = column.DistinctTypeName.Name;
                        }
                        else
                        {
                            colNode.Datatype.TypeInd = DataTypeInd.Structured;
                            schemaName = column.StructuredTypeSchema.Name;
                            typeName = column.StructuredTypeName.Name;
                        }
                        colNode.Datatype.SetCustom(schemaName, typeName);

                        // The base type comes from a DistinctTypePropertyTrl built from the type
                        // name and the column's connection, so this step depends on that type
                        // being found.
                        if (colNode.Datatype.TypeInd == DataTypeInd.DistinctType)
                        {
                            DistinctTypePropertyTrl sourceTypeTrl = new DistinctTypePropertyTrl(column.DistinctTypeName.ToString(), column.DatatypeTrl.Connection);
                            colNode.Datatype.BaseTypeInd = CNS2Datatype.SwitchType(sourceTypeTrl.SourceDataType);
                        }
                    }

                // Scale and precision are first taken directly from the column; the type switch
                // below then overwrites precision for the types it lists.
                colNode.Logged = column.IsLogged;
                colNode.Compact = column.IsCompact;
                colNode.Datatype.Scale = column.Scale;
                colNode.Datatype.Precision = column.Precision;

                if (column.ColDatatype == ColumnDatatypeEnum.Standard)
                {
                    string dataType = column.DataType;
                    // Maps UI sizes to model precision. LOBs use byte length, character and
                    // graphic types use Length, DECFLOAT snaps to 16 or 34 (precision 10 gives 16
                    // and 20 gives 34), XML keeps inline length, and TIMESTAMP on V97 or later
                    // moves the UI precision into model scale.
                    switch (dataType)
                    {
                        case "BLOB":
                        case "CLOB":
                        case "DBCLOB":
                            colNode.Datatype.Precision = (int)column.GetLengthInBytes();
                            break;
                        case "CHARACTER":
                        case "CHAR":
                        case "VARCHAR":
                            colNode.Datatype.Precision = (int)column.Length;
                            break;
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                            colNode.Datatype.Precision = (int)column.Length;
                            break;
                        case "DECFLOAT":
                            if (column.Precision <= 16)
                                colNode.Datatype.Precision = 16;
                            else
                                colNode.Datatype.Precision = 34;
                            break;
                        case "XML":
                            colNode.InlineLength = column.InlineLength;
                            break;
                        case "TIMESTAMP":
                            if (Connection.Version >= Constants.Versions.V97)
                            {
                                colNode.Datatype.Scale = column.Precision;
                                // For TIMESTAMP the model precision is the storage length computed
                                // from fractional-second precision; GetTableInformation reverses
                                // this by reading UI precision from model scale.
                                colNode.Datatype.Precision = column.GetTimestampColumnLength(column.Precision);
                            }
                            break;
                    }
                    // The string unit is copied by enum name, so ColumnStringUnitEnum and
                    // CNS2Datatype.StringUnitInd must have matching member names, or Enum.Parse
                    // throws.
                    if (column.StringAttributeSupported && colNode.Datatype.IsStringUnitSupported)
                    {
                        CNS2Datatype.StringUnitInd stringUnit;
                        Type t = typeof(CNS2Datatype.StringUnitInd);
                        stringUnit = (CNS2Datatype.StringUnitInd)Enum.Parse(t, column.StringUnitAttribute.ToString());
                        colNode.Datatype.StringUnit = stringUnit;
                    }
                }

                // For structured types the inline length is stored as datatype precision; for
                // every other type that supports it, the inline length goes to InlineLength.
                if (column.SupportsInlineLength())
                {
                    if (colNode.Datatype.TypeInd == DataTypeInd.Structured)
                        colNode.Datatype.Precision = column.InlineLength;
                    else
                        colNode.InlineLength = column.InlineLength;
                }

                if (column.TypeOptions != null)
                    colNode.DatalinkFeatures = column.TypeOptions.DataLinkOptions;

                colNode.NotNullable = column.IsNotNulls;
                colNode.Logged = column.IsLogged;
                colNode.Compact = column.IsCompact;
                // A column with IsDefault set always gets a non-null DataDefault. It is the
                // literal DefaultValue only when the system default is not NullString, EmptyString
                // or UserDefined and a value exists; otherwise it is an empty string. Null is kept
                // for columns without a default.
                if (column.IsDefault)
                {
                    if (column.IsNotNulls && column.ColumnDataEnum == ColumnDataEnum.SysDefault && column.SystemDefault == ColumnSystemDefaultEnum.None)
                        colNode.DataDefault = "";
                    else if (column.DefaultValue == null)
                        colNode.DataDefault = "";
                    else
                        switch (column.SystemDefault)
                        {
                            case ColumnSystemDefaultEnum.NullString:
                            case ColumnSystemDefaultEnum.EmptyString:
                            case ColumnSystemDefaultEnum.UserDefined:
                                colNode.DataDefault = "";
                                break;
                            default:
                                colNode.DataDefault = column.DefaultValue;
                                break;
                        }
                }
                else
                    colNode.DataDefault = null;

                colNode.Identity = column.IsIdentity;
                // An identity column gets a new sequence object every time, sharing the column's
                // datatype. Numbers are written as strings, NoMinValue and NoMaxValue call the
                // setters that mark the limit as absent, and any generation expression is cleared.
                if (column.IsIdentity)
                {
                    colNode.GeneratedAlways = !column.IsGenerateByDefault;
                    colNode.IdSequence = new CNS2Sequence_UDB();
                    colNode.IdSequence.Datatype = colNode.Datatype;
                    colNode.IdSequence.Start = Convert.ToString(column.StartWith);
                    colNode.IdSequence.Increment = Convert.ToString(column.Increment);
                    colNode.IdSequence.Cache = column.Cache;
                    if (!column.NoMinValue)
                        colNode.IdSequence.MinValue = Convert.ToString(column.MinValue);
                    else
                        colNode.IdSequence.SetNoMinvalue();
                    if (!column.NoMaxValue)
                        colNode.IdSequence.MaxValue = Convert.ToString(column.MaxValue);
                    else
                        colNode.IdSequence.SetNoMaxvalue();
                    colNode.IdSequence.Cycled = column.IsCycle;
                    colNode.IdSequence.Ordered = column.IsOrder;
                    // RESTART is only scripted on alter; with no RestartWith value it is stored as
                    // an empty string rather than a number.
                    if (IsAlter && column.IsRestart)
                        colNode.IdSequence.Restart = column.RestartWith.HasValue ? column.RestartWith.ToString() : string.Empty;
                    colNode.GenerationExpression = null;
                }
                else if (column.IsGenerated)
                {
                    colNode.GeneratedAlways = column.ColumnGeneratedType == ColumnGeneratedTypeEnum.GeneratedAlways ? true : false;
                    if (colNode.Datatype.TypeInd == DataTypeInd.Timestamp)
                    {
                        if (Connection.Version >= Constants.Versions.V10)
                        {
                            colNode.GenerateType = GenerateTypeStringListConverter.GetModelValue(column.RowChangeTimestamp);
                        }
                        else if (Connection.Version >= Constants.Versions.V95)
                        {
                            if (column.RowChangeTimestamp == "AS ROW CHANGE")
                            {
                                colNode.GenerateType = CNS2Column.GenerateTypeInd.RowChangeTimestamp;
                            }
                        }
                    }

                    // An expression is scripted only when no row-change option is chosen. Text
                    // already starting with "AS (" in any case is kept; "C1 + 1" becomes "AS (C1 +
                    // 1)", which GetTableInformation strips again on load.
                    if ((column.RowChangeTimestamp == "None") && (!String.IsNullOrWhiteSpace(column.GeneratedAlwaysAs)))
                    {
                        if (column.GeneratedAlwaysAs.StartsWith("AS (", true, null))
                            colNode.GenerationExpression = column.GeneratedAlwaysAs;
                        else
                            colNode.GenerationExpression = String.Format("AS ({0})", column.GeneratedAlwaysAs);
                    }
                }
                else
                {
                    // A column that is neither identity nor generated has both its expression and
                    // its generate type cleared, which overrides anything copied from the original
                    // node.
                    colNode.GenerationExpression = null;
                    colNode.GenerateType = CNS2Column.GenerateTypeInd.None;
                }
                colNode.Hidden = column.Hidden;

                colNode.Compressed = column.DefaultCompression;

                // The security label is stored by name only; with no label the node gets null.
                colNode.SecLabel = column.SecuredWith != null ? column.SecuredWith.Name : null;

                colNode.Comments = String.IsNullOrEmpty(column.Comment) ? null : column.Comment;


                // Permissions on existing columns are carried over from the original column found
                // under the node's name, which on alter is the original column name.
                if ((IsAlter) && (!column.IsNewColumn))
                {
                    CNS2Column_UDB origColNode = (CNS2Column_UDB)origCns.Columns[colNode.Name];
                    if (origColNode != null)
                        origColNode.CopyCollectionTo(origColNode.Permissions, colNode, colNode.Permissions);
                }
            }

            // Periods and versioning are rebuilt from scratch. A system period with a history
            // table creates the versioning node; if more than one such period exists, the last one
            // processed wins.
            tableNode.Periods.Clear();
            tableNode.Versioning = null;
            if (TableProperties.IsTemporal)
            {
                foreach (var pr in TableProperties.Periods)
                {
                    CNS2Table.Period period = new CNS2Table.Period();
                    period.Parent = tableNode;
                    period.Name = pr.Name;
                    // Period begin and end columns are stored as column ids under the table's
                    // FullID, with names in model form.
                    period.BeginColName = NodeId.Create(tableNode.FullID, NodeId.Create(NameToModel(pr.BeginColumn), SQLObject.COLUMN, null));
                    period.EndColName = NodeId.Create(tableNode.FullID, NodeId.Create(NameToModel(pr.EndColumn), SQLObject.COLUMN, null));
                    tableNode.Periods.Add(period);
                    if (pr.IsSystemPeriod && (!String.IsNullOrEmpty(pr.HistoryTableName)))
                    {
                        CNS2Table.CNS2Versioning version = (CNS2Table.CNS2Versioning)NodeActivator.CreateNode(typeof(CNS2Table.CNS2Versioning), tableNode.Name, tableNode.FullID);
                        tableNode.Versioning = version;
                        version.Parent = tableNode;
                        version.HistoryTable = NodeId.Create(pr.HistoryTableSchema, SQLObject.SCHEMA, pr.HistoryTableName, SQLObject.TABLE, null);
                    }
                }
            }
            // Only the three strings "Column", "Row" and "Default" change TableOrg; a null or any
            // other value leaves whatever the node already holds.
            if (TableProperties.ColumnOrganized != null)
            {
                switch (TableProperties.ColumnOrganized)
                {
                    case "Column":
                        tableNode.TableOrg = CNS2Table_UDB.TableOrgInd.Column;
                        break;
                    case "Row":
                        tableNode.TableOrg = CNS2Table_UDB.TableOrgInd.Row;
                        break;
                    case "Default":
                        tableNode.TableOrg = m_tableProperties.ColumnOrganizedDefault;
                        break;
                }
            }

            // Distribution key positions start at 1, so a key of [A, B] is stored as {1: A, 2: B}.
            tableNode.PartitionColumns.Clear();
            for (int i = 0; i < TableProperties.DistributionKey.Count; i++)
            {
                tableNode.PartitionColumns.Add(i + 1, NameToModel(TableProperties.DistributionKey[i].Name));
            }

            tableNode.Dimensions.Clear();
            tableNode.KeySequenceOrganization.Columns.Clear();
            // MDC clustering adds one dimension per MDC page entry; an empty dimension list still
            // marks the table as dimension-clustered.
            if (m_tableProperties.Clustering == ClusterStringListConverter.ClusteringMDC)
            {
                tableNode.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.Dimension;
                if (Dimensions.Count > 0)
                {
                    foreach (var dimension in Dimensions)
                    {
                        tableNode.AddDimension(dimension.ArColumns);
                    }
                }
            }
            else if (m_tableProperties.Clustering == ClusterStringListConverter.ClusteringRange)
            {
                // Range clustering adds only dimensions marked Selected, with their start and end
                // bounds, and takes PCTFREE from the RCT properties. For that reason the general
                // PCTFREE assignment further down is skipped in this case.
                tableNode.KeySequenceOrganization.Columns.Clear();
                foreach (Dimension dim in m_tableProperties.Dimensions)
                {
                    if (dim.Selected)
                        tableNode.KeySequenceOrganization.AddCol(NameToModel(dim.RCTColumn),
                            dim.StartAt, dim.EndAt);
                }
                tableNode.KeySequenceOrganization.OverflowAllowed = m_tableProperties.RCTProps.AllowOverflow;
                tableNode.PCTFree = m_tableProperties.RCTProps.PercentFree;

            }
            else if (m_tableProperties.Clustering == ClusterStringListConverter.ClusteringInsertTime)
                tableNode.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.InsertTime;
            else
                tableNode.ClusteredStatus = CNS2Table_UDB.TableClusteredInd.None;

            // Partitioning is cleared for an unpartitioned table; otherwise the partitions page
            // writes its own columns and ranges into the node.
            if ((!m_tableProperties.IsPartitioned))
            {
                tableNode.Partitioning.Clear();
            }
            else
            {
                tableEditorPartitionsPage.MapControlsToCnsTable(tableNode);
            }


            // A cycled table gets no single tablespace; index and long-data tablespaces are
            // dropped whenever the main tablespace is SMS.
            if ((m_tableProperties.Tablespace != null) && (!tableNode.Cycled))
                tableNode.Tablespace = m_tableProperties.Tablespace.Name;
            else
                tableNode.Tablespace = null;
            if ((!m_tableProperties.TablespaceIsSMS) && (m_tableProperties.TablespaceForIndexes != null))
                tableNode.TablespaceIndex = m_tableProperties.TablespaceForIndexes.Name;
            else
                tableNode.TablespaceIndex = null;

            if ((!m_tableProperties.TablespaceIsSMS) && (m_tableProperties.TablespaceForLongData != null))
                tableNode.TablespaceLong = m_tableProperties.TablespaceForLongData.Name;
            else
                tableNode.TablespaceLong = null;

            // CHANGES with IncludeLongvarColumns maps to the combined model value;
            // GetTableInformation splits it back into the two properties.
            if (m_tableProperties.DataCapture == LuwTableProperties.DataCaptureEnum.Changes)
                tableNode.DataCapture = m_tableProperties.IsIncludeLongvarColumns ? CNS2Table.DataCaptureInd.Changes_IncludeLongvar : CNS2Table.DataCaptureInd.Changes;
            else
                tableNode.DataCapture = CNS2Table.DataCaptureInd.None;
            tableNode.ValueCompression = m_tableProperties.IsValueCompression;
            // Compression is left unchanged under range clustering. Versions before 10 use the
            // yes/no flag, and version 10 and later use the compression mode.
            if (m_tableProperties.Clustering != ClusterStringListConverter.ClusteringRange)
            {
                if (Connection.Version.Major < 10)
                {
                    tableNode.RowCompression = m_tableProperties.IsDataCompression;
                }
                else if (Connection.Version.Major >= 10)
                {
                    tableNode.RowCompressionMode = m_tableProperties.RowCompressionMode;
                }
            }
            tableNode.RestrictedDrop = m_tableProperties.IsRestrictOnDrop;
            if (m_tableProperties.Clustering != ClusterStringListConverter.ClusteringRange)
            {
                tableNode.PCTFree = m_tableProperties.PercentFree;
            }
            // ASCII and Unicode map directly; any other value means no explicit encoding.
            switch (m_tableProperties.CCSID)
            {
                case EncodingEnum.ASCII:
                    tableNode.Encoding = DB2EncodingInd.ASCII;
                    break;
                case EncodingEnum.Unicode:
                    tableNode.Encoding = DB2EncodingInd.UNICODE;
                    break;
                default:
                    tableNode.Encoding = DB2EncodingInd.None;
                    break;
            }
            tableNode.Volatile = m_tableProperties.IsVolatile;

            // Append, lock size and the logging options are written only on alter; a Locksize
            // value not listed in the switch leaves the node's lock size as it was.
            if (IsAlter)
            {
                tableNode.Append_ON = m_tableProperties.AppendData;
                switch (m_tableProperties.Locksize)
                {
                    case LocksizeEnum.BlockInsert:
                        tableNode.LockSize = CNS2Table_UDB.LockSizeInd.BLOCKINSERT;
                        break;
                    case LocksizeEnum.Row:
                        tableNode.LockSize = CNS2Table_UDB.LockSizeInd.ROW;
                        break;
                    case LocksizeEnum.Table:
                        tableNode.LockSize = CNS2Table_UDB.LockSizeInd.TABLE;
                        break;
                }

                switch (m_tableProperties.LogUOW)
                {
                    case LoggingEnum.NotLogged:
                        tableNode.NotLoggedInitially = true;
                        break;
                    case LoggingEnum.Default:
                        tableNode.NotLoggedInitially = false;
                        break;
                    // Activating NOT LOGGED also carries the WithEmptyTable choice; the other two
                    // logging values set only NotLoggedInitially.
                    case LoggingEnum.Activate:
                        tableNode.ActivateNoLogging = true;
                        tableNode.WithEmptyTable = m_tableProperties.WithEmptyTable;
                        break;
                }
            }
            else
                tableNode.NotLoggedInitially = m_tableProperties.NotLoggedInitially;
            // With no policy chosen, a missing security policy becomes null and a missing audit
            // policy becomes an empty string.
            tableNode.SecPolicy = m_tableProperties.SecurityPolicy != null ? m_tableProperties.SecurityPolicy.Name : null;
            tableNode.AuditPolicy = m_tableProperties.AuditPolicy != null ? m_tableProperties.AuditPolicy.Name : string.Empty;
            tableNode.Comments = String.IsNullOrEmpty(m_tableProperties.Comment) ? null : m_tableProperties.Comment;

            // A create-like copy drops the source table's indexes from the target node.
            if (IsCreateLike)
            {
                tableNode.CollectionPack[SQLObject.INDEX].Clear();
            }

            // Renames run after every column node exists under its original name, so RenameColumn
            // can find each one.
            if (IsAlter)
            {
                if (m_slRenamedColumns != null)
                {
                    foreach (KeyValuePair<string, string> pair in m_slRenamedColumns)
                        tableNode.RenameColumn(pair.Key, pair.Value, true);
                }
            }

            // On alter, the recovery-script option gets the configured path when recovery scripts
            // are enabled and null otherwise.
            if (IsAlter)
                Controller.SetOption(ScripterOptionInd.CreateRecoveryScript, DB2Settings.Instance.GenerateRecoveryScript ? DB2Settings.Instance.RecoveryPath : null);
        }
        #endregion

        #region GetTableInformation
        /// <summary>
        /// Reverses MapControlsToTargetCnsObject: copies table-level options, tablespaces,
        /// policies, clustering, every column, distribution key, dimensions, partitions, periods
        /// and organization from the node into m_tableProperties, then binds the column and
        /// dimension data sources last.
        /// </summary>
        private void GetTableInformation(CNS2Table_UDB m_cnsTable)
        {
            switch (m_cnsTable.DataCapture)
            {
                case CNS2Table.DataCaptureInd.Changes:
                    m_tableProperties.DataCapture = LuwTableProperties.DataCaptureEnum.Changes;
                    break;
                case CNS2Table.DataCaptureInd.Changes_IncludeLongvar:
                    m_tableProperties.DataCapture = LuwTableProperties.DataCaptureEnum.Changes;
                    m_tableProperties.IsIncludeLongvarColumns = true;
                    break;
                default:
                    m_tableProperties.DataCapture = LuwTableProperties.DataCaptureEnum.None;
                    break;
            }
            m_tableProperties.IsValueCompression = m_cnsTable.ValueCompression;
            // The same version split as in target mapping: before version 10 only the yes/no
            // compression flag is read, otherwise the compression mode.
            if (Connection.Version.Major < 10)
            {
                m_tableProperties.IsDataCompression = m_cnsTable.RowCompression;
            }
            else
            {
                m_tableProperties.RowCompressionMode = m_cnsTable.RowCompressionMode;
            }
            m_tableProperties.IsRestrictOnDrop = m_cnsTable.RestrictedDrop;
            m_tableProperties.IsVolatile = m_cnsTable.Volatile;
            m_tableProperties.Comment = m_cnsTable.Comments;
            m_tableProperties.PercentFree = m_cnsTable.PCTFree;
            m_tableProperties.AppendData = m_cnsTable.Append_ON;
            // On alter the logging state is shown through LogUOW; on create it goes straight to
            // NotLoggedInitially.
            if (IsAlter)
            {
                if (m_cnsTable.NotLoggedInitially)
                    m_tableProperties.LogUOW = LoggingEnum.NotLogged;
                else
                    m_tableProperties.LogUOW = LoggingEnum.Default;
            }
            else
                m_tableProperties.NotLoggedInitially = m_cnsTable.NotLoggedInitially;
            switch (m_cnsTable.Encoding)
            {
                case DB2EncodingInd.ASCII:
                    m_tableProperties.CCSID = EncodingEnum.ASCII;
                    break;
                case DB2EncodingInd.UNICODE:
                    m_tableProperties.CCSID = EncodingEnum.Unicode;
                    break;
                default:
                    m_tableProperties.CCSID = EncodingEnum.Default;
                    break;
            }
            // The name box is filled only on alter, so create-like starts with an empty name even
            // though the properties name may already be set.
            txtName.Text = IsAlter ? NameToUI(m_tableProperties.Name) : string.Empty;

            // Each tablespace is matched by name within its own list; a name not found in the list
            // leaves that property null.
            if (m_cnsTable.Tablespace != null)
                m_tableProperties.Tablespace =
                    m_tableProperties.TablespaceList.GetTrls().FirstOrDefault(listTrl => listTrl.Name == m_cnsTable.Tablespace);
            if (m_cnsTable.TablespaceIndex != null)
                m_tableProperties.TablespaceForIndexes =
                    m_tableProperties.RegularLargeDMSTablespaceList.GetTrls().FirstOrDefault(listTrl => listTrl.Name == m_cnsTable.TablespaceIndex);
            if (m_cnsTable.TablespaceLong != null)
                m_tableProperties.TablespaceForLongData =
                    m_tableProperties.LargeDMSTablespaceList.GetTrls().FirstOrDefault(listTrl => listTrl.Name == m_cnsTable.TablespaceLong);

            switch (m_cnsTable.LockSize)
            {
                case CNS2Table_UDB.LockSizeInd.BLOCKINSERT:
                    m_tableProperties.Locksize = LocksizeEnum.BlockInsert;
                    break;
                case CNS2Table_UDB.LockSizeInd.ROW:
                    m_tableProperties.Locksize = LocksizeEnum.Row;
                    break;
                case CNS2Table_UDB.LockSizeInd.TABLE:
                    m_tableProperties.Locksize = LocksizeEnum.Table;
                    break;
            }

            // Policies are rebuilt as BaseTrl objects from a path made of the connection's type
            // location, a fixed segment and the policy name.
            if (m_cnsTable.SecPolicy != null)
                m_tableProperties.SecurityPolicy = new BaseTrl(Connection.TypeTrl.Location + "SECURITYPOLICY/QUEST_SCHEMA_PLACE_HOLDER/" + m_cnsTable.SecPolicy, Connection);
            if (m_cnsTable.AuditPolicy != null)
                m_tableProperties.AuditPolicy = new BaseTrl(Connection.TypeTrl.Location + "AUDITPOLICY/QUEST_SCHEMA_PLACE_HOLDER/" + m_cnsTable.AuditPolicy, Connection);

            // Only insert-time and dimension clustering are set here; any other status leaves
            // Clustering at the value it already had.
            switch (m_cnsTable.ClusteredStatus)
            {
                case CNS2Table_UDB.TableClusteredInd.InsertTime:
                    m_tableProperties.Clustering = ClusterStringListConverter.ClusteringInsertTime;
                    break;
                case CNS2Table_UDB.TableClusteredInd.Dimension:
                    m_tableProperties.Clustering = ClusterStringListConverter.ClusteringMDC;
                    break;
                default:
                    break;
            }

            // Distribution key columns are gathered by their position in PartitionColumns.Values,
            // so values [B, A] put B at key 0 and A at key 1, and the key is rebuilt in that
            // order.
            SortedList<int, LuwTableColumnProperties> partCols = new SortedList<int, LuwTableColumnProperties>();
            foreach (CNS2Column_UDB column in (ICollection<ICNSNode>)m_cnsTable.Columns)
            {
                string colName = NameToUI(column.Name);
                // Each column starts with the same UI name as its original name; IsNewColumn is
                // true outside alter, so create-like copies count as new columns.
                LuwTableColumnProperties tableColumn = new LuwTableColumnProperties(Connection, schemaListControl.SchemaName, IsAlter, false, TableProperties)
                {
                    Name = colName,
                    OriginalName = colName,
                    IsNewColumn = !IsAlter,
                    DataType = GetColPropDatatype(column.Datatype.TypeInd),
                };
                // Built-in type names replace underscores with spaces, such as LONG_VARCHAR to
                // "LONG VARCHAR"; placeholder names for custom types are left as they are.
                if (column.Datatype.TypeInd != DataTypeInd.DistinctType && 
                    column.Datatype.TypeInd != DataTypeInd.Structured &&
                    column.Datatype.TypeInd != DataTypeInd.Reference)
                    tableColumn.DataType = tableColumn.DataType.Replace('_', ' ');
                // A CHARACTER column with precision 32700 is shown as LONG VARCHAR.
                if (tableColumn.DataType == "CHARACTER" && column.Datatype.Precision == 32700)
                    tableColumn.DataType = "LONG VARCHAR";
                tableColumn.LastDatatype = tableColumn.DataType;
                switch (column.Datatype.TypeInd)
                {
                    // The distinct type's schema and name are set only when the lookup finds the
                    // schema; the datatype Trl is assigned either way.
                    case DataTypeInd.DistinctType:
                        {
                            string schemaName = column.Datatype.Custom.Owner;
                            string typeName = column.Datatype.Custom.Name;
                            TabColumnTypeTrl datatypeTrl;
                            SchemaTrl distinctTypeSchema;      // Schema on the list of distinct types.
                            DistinctTypeTrl distinctTypeTrl;   // Distinct type on the list of distinct types.
                            LuwTableProperties.FindDistinctTypeTrls(Connection, schemaName, typeName,
                                out datatypeTrl, out distinctTypeSchema, out distinctTypeTrl);
                            tableColumn.DatatypeTrl = datatypeTrl;
                            if (distinctTypeSchema != null)
                            {
                                tableColumn.DistinctTypeSchema = distinctTypeSchema;
                                tableColumn.DistinctTypeName = distinctTypeTrl;
                            }
                            tableColumn.InlineLength = column.InlineLength;
                            break;
                        }
                    case DataTypeInd.Structured:
                        {
                            string schemaName = column.Datatype.Custom.Owner;
                            string typeName = column.Datatype.Custom.Name;
                            TabColumnTypeTrl datatypeTrl;
                            SchemaTrl structuredTypeSchema;      // Schema on the list of structured types.
                            StructuredTypeTrl structuredTypeTrl; // Structured type on the list of structured types.
                            m_tableProperties.FindStructuredTypeTrls(Connection, schemaName, typeName,
                                out datatypeTrl, out structuredTypeSchema, out structuredTypeTrl);
                            // The structured type's schema and name are set only when the lookup
                            // finds the schema.
                            if (structuredTypeSchema != null)
                            {
                                tableColumn.StructuredTypeSchema = structuredTypeSchema;
                                tableColumn.StructuredTypeName = structuredTypeTrl;
                            }
                            long maxLengthLongint = Convert.ToInt64(column.Datatype.Precision);
                            if (maxLengthLongint > tableColumn.Length)
                                tableColumn.Length = maxLengthLongint;
                            break;
                        }
                    case DataTypeInd.Reference:
                        {
                            string schemaName = column.Datatype.Custom.Owner;
                            string typeName = column.Datatype.Custom.Name;
                            TabColumnTypeTrl datatypeTrl;
                            SchemaTrl referencedTypeSchema;      // Schema on the list of referenced types.
                            ReferencedTypeTrl referencedTypeTrl; // Referenced type on the list of referenced types.
                            m_tableProperties.FindReferencedTypeTrls(Connection, schemaName, typeName,
                                out datatypeTrl, out referencedTypeSchema, out referencedTypeTrl);
                            if (referencedTypeSchema != null)
                            {
                                tableColumn.ReferencedTypeSchema = referencedTypeSchema;
                                tableColumn.ReferencedTypeName = referencedTypeTrl;
                            }
                            // With no scope table in the model, ScopeTable ends up null; otherwise
                            // schema and table come from the node's scope id.
                            if (column.ScopeTable == null)
                            {
                                tableColumn.ScopeTable = referencedTypeSchema != null ? referencedTypeSchema.Name : null;
                                tableColumn.ScopeTable = null;
                            }
                            else
                            {
                                tableColumn.ScopeSchema = column.ScopeTable.Owner;
                                tableColumn.ScopeTable = column.ScopeTable.Name;
                            }
                            break;
                        }
                }


                // Length, scale and precision are copied from the model for every type, and the
                // string unit is parsed by name, the reverse of the target mapping.
                tableColumn.Length = column.Datatype.Precision;
                tableColumn.StringUnitAttribute = (ColumnStringUnitEnum)Enum.Parse(typeof(ColumnStringUnitEnum), column.Datatype.StringUnit.ToString());
                tableColumn.LastLength = tableColumn.Length;
                tableColumn.Scale = column.Datatype.Scale;
                tableColumn.Precision = column.Datatype.Precision;
                tableColumn.Hidden = column.Hidden;
                switch (tableColumn.DataType)
                {
                    case "DECIMAL":
                    case "DEC":
                    case "NUMERIC":
                    case "NUM":
                        tableColumn.Precision = column.Datatype.Precision;
                        break;
                    case "DECFLOAT":
                        tableColumn.Precision = column.Datatype.Precision;
                        break;
                    case "CLOB":
                    case "BLOB":
                    case "DBCLOB":
                        tableColumn.LobUnit = SelectTypeControl.LOBUnits.Bytes;
                        tableColumn.InlineLength = column.InlineLength;
                        break;
                    case "CHARACTER":
                    case "CHAR":
                    case "VARCHAR":
                    case "LONG VARCHAR":
                        switch (column.Datatype.Subtype)
                        {
                            case CNS2Datatype.SubtypeInd.FOR_BIT_DATA:
                                tableColumn.IsForBitData = true;
                                break;
                            default:
                                tableColumn.IsForBitData = false;
                                break;
                        }
                        break;
                    case "XML":
                        tableColumn.InlineLength = column.InlineLength;
                        break;
                    // The RowChangeTimestamp strings set here are the same literals that the
                    // target mapping compares against ("None", "AS ROW CHANGE"), so the two must
                    // be changed together.
                    case "TIMESTAMP":
                        switch (column.GenerateType)
                        {
                            case CNS2Column.GenerateTypeInd.None:
                                tableColumn.RowChangeTimestamp = "None";
                                break;
                            case CNS2Column.GenerateTypeInd.RowBegin:
                                tableColumn.RowChangeTimestamp = "AS ROW BEGIN";
                                break;
                            case CNS2Column.GenerateTypeInd.RowEnd:
                                tableColumn.RowChangeTimestamp = "AS ROW END";
                                break;
                            case CNS2Column.GenerateTypeInd.RowChangeTimestamp:
                                tableColumn.RowChangeTimestamp = "AS ROW CHANGE";
                                break;
                            case CNS2Column.GenerateTypeInd.TransactionStartId:
                                tableColumn.RowChangeTimestamp = "AS TRANSACTION START ID";
                                break;
                        }

                        // On V97 or later, the UI precision of a timestamp is read from model
                        // scale, matching how the target mapping stores it.
                        if (Connection.Version >= Constants.Versions.V97)
                            tableColumn.Precision = column.Datatype.Scale;
                        break;
                }
                tableColumn.IsNotNulls = column.NotNullable;
                // Known special registers, in either underscore or space form, become system
                // defaults. Any other non-empty text becomes a user default, and empty text on
                // DATE, TIME or TIMESTAMP becomes the matching current-value default. In every
                // case DefaultValue is then set to the raw model text.
                if (column.DataDefault != null)
                {
                    switch (column.DataDefault)
                    {
                        case "CURRENT_SCHEMA":
                        case "CURRENT SCHEMA":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentSchema;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "CURRENT_DATE":
                        case "CURRENT DATE":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "CURRENT_TIME":
                        case "CURRENT TIME":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "CURRENT_TIMESTAMP":
                        case "CURRENT TIMESTAMP":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "CURRENT_USER":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentUser;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "SESSION_USER":
                        case "USER":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.SessionUser;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "SYSTEM_USER":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.SystemUser;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        case "NULL":
                            tableColumn.SystemDefault = ColumnSystemDefaultEnum.Null;
                            tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                            break;
                        default:
                            if (column.DataDefault.Length > 0)
                            {
                                tableColumn.ColumnDataEnum = ColumnDataEnum.UserDefault;
                                tableColumn.DefaultValue = column.DataDefault;
                            }
                            else
                            {
                                tableColumn.ColumnDataEnum = ColumnDataEnum.SysDefault;
                                switch (tableColumn.DataType)
                                {
                                    case "DATE":
                                        tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentDate;
                                        break;
                                    case "TIME":
                                        tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTime;
                                        break;
                                    case "TIMESTAMP":
                                        tableColumn.SystemDefault = ColumnSystemDefaultEnum.CurrentTimestamp;
                                        break;
                                }
                            }
                            break;

                    }

                    tableColumn.DefaultValue = column.DataDefault;
                    tableColumn.IsDefault = true;
                }
                tableColumn.IsLogged = column.Logged;
                tableColumn.IsCompact = column.Compact;
                tableColumn.DefaultCompression = column.Compressed;
                // The security label Trl path adds the label name and the table's security policy
                // name to the connection location.
                if (!String.IsNullOrEmpty(column.SecLabel))
                    tableColumn.SecuredWith = new SecurityLabelTrl(Connection.TypeTrl.Location + "SECURITYLABEL/QUEST_SCHEMA_PLACE_HOLDER/" + column.SecLabel + "/" + m_cnsTable.SecPolicy, Connection);

                tableColumn.Comment = column.Comments;
                tableColumn.IsIdentity = column.Identity;
                // Identity settings are loaded from the sequence. For BIGINT, TryParse leaves 0
                // when the text does not parse; other types use Convert.ToInt64, which gives 0 for
                // null and throws on unparseable text.
                if (tableColumn.IsIdentity)
                {
                    tableColumn.ColumnDataEnum = ColumnDataEnum.Identity;
                    tableColumn.StartWith = Convert.ToInt64(column.IdSequence.Start);
                    tableColumn.Increment = Convert.ToInt32(column.IdSequence.Increment);
                    if (column.Datatype.TypeInd == DataTypeInd.BigInt)
                    {
                        long minValue;
                        long.TryParse(column.IdSequence.MinValue, out minValue);
                        long maxValue;
                        long.TryParse(column.IdSequence.MaxValue, out maxValue);
                        tableColumn.MaxValue = maxValue;
                        tableColumn.MinValue = minValue;
                    }
                    else
                    {
                        tableColumn.MinValue = Convert.ToInt64(column.IdSequence.MinValue);
                        tableColumn.MaxValue = Convert.ToInt64(column.IdSequence.MaxValue);
                    }
                    tableColumn.NoMinValue = column.IdSequence.IsNoMinValue();
                    tableColumn.NoMaxValue = column.IdSequence.IsNoMaxValue();
                    tableColumn.IsCycle = column.IdSequence.Cycled;
                    tableColumn.Cache = column.IdSequence.Cache;
                    // A cache of 0 or 1 is shown as 0, so a sequence with cache 1 loads as 0.
                    if (tableColumn.Cache < 2)
                        tableColumn.Cache = 0;
                    tableColumn.IsOrder = column.IdSequence.Ordered;
                    tableColumn.IsGenerateByDefault = !column.GeneratedAlways;
                }

                // A column counts as generated when it is not identity and is either GENERATED
                // ALWAYS or a row-change timestamp. The stored expression is stripped of a leading
                // AS and one outer pair of parentheses, so "AS (C1 + 1)" becomes "C1 + 1".
                if (!tableColumn.IsIdentity && (column.GeneratedAlways || column.GenerateType == CNS2Column.GenerateTypeInd.RowChangeTimestamp))
                {
                    tableColumn.IsGenerated = true;
                    if (column.GenerationExpression != null)
                    {
                        tableColumn.GeneratedAlwaysAs = column.GenerationExpression;
                        if (tableColumn.GeneratedAlwaysAs.StartsWith("AS"))
                            tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(0, 2);
                        tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Trim();
                        if (tableColumn.GeneratedAlwaysAs.StartsWith("("))
                            tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(0, 1);
                        if (tableColumn.GeneratedAlwaysAs.EndsWith(")"))
                            tableColumn.GeneratedAlwaysAs = tableColumn.GeneratedAlwaysAs.Remove(tableColumn.GeneratedAlwaysAs.Length - 1, 1);
                    }
                    tableColumn.ColumnDataEnum = ColumnDataEnum.Generated;
                    tableColumn.ColumnGeneratedType = column.GeneratedAlways ? ColumnGeneratedTypeEnum.GeneratedAlways : ColumnGeneratedTypeEnum.GeneratedByDefault;
                }
                else
                    tableColumn.IsGenerated = false;

                // IsFileLinkControl is True only when the trimmed feature string equals the one
                // literal compared here; any other value gives False.
                if (column.DatalinkFeatures != null)
                {
                    string datalinkFeatures = column.DatalinkFeatures.Trim();
                    DBTypeOptions options = new DBTypeOptions(tableColumn.TypeSchema, tableColumn.DataType);
                    options.IsFileLinkControl = (datalinkFeatures == "UNNFFNN") ? BoolOptionValues.True : BoolOptionValues.False;
                    tableColumn.TypeOptions = options;
                }

                // Columns are collected for the distribution key only when the table is not
                // distributed by replication and the column appears among the partition columns.
                if ((!m_cnsTable.DistributedByReplication) && (m_cnsTable.PartitionColumns.Count > 0) && (m_cnsTable.PartitionColumns.Values.Contains(column.Name)))
                    partCols.Add(m_cnsTable.PartitionColumns.Values.IndexOf(column.Name), tableColumn);
                m_tableProperties.TableColumns.Add(tableColumn);
            }
            // Adding to DistributionKey raises ListChanged, which shows or hides the distribution
            // page as the key fills.
            m_tableProperties.DistributionKey.Clear();
            foreach (var col in partCols.Values)
            {
                m_tableProperties.DistributionKey.Add(col);
            }
            tableEditorMdcPage.LoadDimensions(m_cnsTable);
            tableEditorRcPage.LoadDimensions(m_cnsTable);

            // Partition details load only when the node has partitioning columns; otherwise
            // IsPartitioned is set to false.
            if (m_cnsTable.Partitioning.Columns.Count > 0)
                tableEditorPartitionsPage.MapCnsTableToControls(m_cnsTable);
            else
                m_tableProperties.IsPartitioned = false;
            tableEditorPartitionsPage.ResumeFocusedNodeChanged();

            //Map Temporal tables
            foreach (var period in m_cnsTable.Periods)
                TableProperties.Periods.Add(new TablePeriodProperties(period, TableProperties, IsAlter));
            TableProperties.IsTemporal = TableProperties.Periods.Count > 0;
            DisablePeriodButtons();

            // The history table is attached to the first system period found; nothing is attached
            // when there is no versioning or no system period.
            TablePeriodProperties sysPeriodProps = TableProperties.Periods.FirstOrDefault(periodProps => periodProps.IsSystemPeriod);
            if ((m_cnsTable.Versioning != null) && sysPeriodProps != null)
            {
                sysPeriodProps.HistoryTableSchema = m_cnsTable.Versioning.HistoryTable.Owner;
                sysPeriodProps.HistoryTableName = m_cnsTable.Versioning.HistoryTable.Name;
            }

            switch (m_cnsTable.TableOrg)
            {
                case CNS2Table_UDB.TableOrgInd.Default:
                    TableProperties.ColumnOrganized = "Default";
                    break;
                case CNS2Table_UDB.TableOrgInd.Column:
                    TableProperties.ColumnOrganized = "Column";
                    break;
                case CNS2Table_UDB.TableOrgInd.Row:
                    TableProperties.ColumnOrganized = "Row";
                    break;
            }
            // For create-like copies, constraint names and columns are prepared for a new CREATE.
            if (IsCreateLike)
            {
                PrepareTableForCreateLike_QuoteNonStdConstraints(m_cnsTable);
            }

            // Data sources are bound last, after all columns and dimensions have been added to the
            // properties.
            tableEditorColumnsPage.InitColumnsDataSource();
            tableEditorMdcPage.InitDimensionsDataSource();
        }

        /// <summary>
        /// Custom kinds return fixed placeholder text. CHARACTER and LONG_VARCHAR return the
        /// upper-case name with spaces, such as "LONG VARCHAR", and every other kind returns its
        /// upper-case enum name unchanged.
        /// </summary>
        private static string GetColPropDatatype(DataTypeInd _type)
        {
            switch (_type)
            {
                case DataTypeInd.DistinctType:
                    return "<User defined>";
                case DataTypeInd.Structured:
                    return "<Structured type>";
                case DataTypeInd.Reference:
                    return "<Referenced>";
                case DataTypeInd.CHARACTER:
                case DataTypeInd.LONG_VARCHAR:
                    return _type.ToString().ToUpperInvariant().Replace("_", " ");
                default:
                    return _type.ToString().ToUpperInvariant();
            }
        }
        #endregion

        /// <summary>
        /// No selected objects does nothing, one opens the single-table alter, and two or more open
        /// the multi-table editor.
        /// </summary>
        public static void AlterTable(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                //This gets the datatrls. Used to build the editor object below.
                ITrl[] datatrls = entry.UIInvocationPoint.GetDataTrls();
                if (datatrls.Length == 0)
                    return;
                if (datatrls.Length == 1)
                    Alter(sender, e);
                else
                    TableEditorLUWMulti.AlterTable(sender, e);

            }
        }

        /// <summary>
        /// With more than one selected object the item is enabled only when the freeware check on
        /// the first object's connection fails; with zero or one it is enabled, and a missing
        /// action entry leaves it unchanged.
        /// </summary>
        public static void CheckAlterTableEnabled(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                //This gets the datatrls. Used to build the editor object below.
                ITrl[] datatrls = entry.UIInvocationPoint.GetDataTrls();
                if (datatrls.Length > 1)
                {
                    item.Enabled = !Quest.Toad.Map.MapValidation.IsValidFreeware(datatrls[0].Connection);
                    return;
                }
                item.Enabled = true;

            }

        }
        /// <summary>
        /// Schema and name controls are registered as qualifiers before base.Initialize runs, then
        /// help files and topics are attached per page. Column drop options are shown only on
        /// alter.
        /// </summary>
        protected override void Initialize()
        {
            this.AddQualifierControl(QualifierTypeEnum.SchemaName, this.schemaListControl);
            this.AddQualifierControl(QualifierTypeEnum.ObjectName, this.txtName);
            base.Initialize();

            this.helpTopicProvider.SetHelpFile(this.pgctlGeneral, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.pgctlColumns, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.pgctlMDC, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.pgctlRCT, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.pgctlPartitions, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.pgctlPeriods, "TS90.chm");
            this.helpTopicProvider.SetHelpFile(this.SqlPageControl, "Toad.chm");
            this.helpTopicProvider.SetHelpTopic(this.pgctlGeneral, "103");
            this.helpTopicProvider.SetHelpTopic(this.pgctlColumns, "101");
            this.helpTopicProvider.SetHelpTopic(this.pgctlMDC, "102");
            this.helpTopicProvider.SetHelpTopic(this.pgctlRCT, "100");
            this.helpTopicProvider.SetHelpTopic(this.pgctlPartitions, "99");
            this.helpTopicProvider.SetHelpTopic(this.pgctlPeriods, "166");
            this.helpTopicProvider.SetHelpTopic(this.SqlPageControl, "1010");
            this.tableEditorColumnsPage.ShowColumnDropOptions = IsAlter;

        }
        
        /// <summary>
        /// Any change to the distribution key, including the Clear and Add calls in
        /// GetTableInformation, updates the distribution page's visibility.
        /// </summary>
        void DistributionKey_ListChanged(object sender, ListChangedEventArgs e)
        {
            SetDistributionPageVisibility();
        }

        void SetDistributionPageVisibility()
        {
            // The page is shown exactly when at least one distribution key column exists.
            pgctlDistribution.ShowPage = m_tableProperties.DistributionKey.Count > 0;
        }

        #region Get and Set Object
        /// <summary>
        /// Copies the current name and schema from the controls into the properties before handing
        /// them out, since those two values live only in the controls while editing.
        /// </summary>
        protected override object GetObjectProperties()
        {
            m_tableProperties.Name = txtName.Text;
            m_tableProperties.Schema = schemaListControl.SchemaName;
            return m_tableProperties;
        }

        /// <summary>
        /// A value that is not LuwTableProperties is ignored. Otherwise the object is rebound to
        /// this connection and controls, clustering is reset to none, tablespaces come from the
        /// template, and it is unregistered and registered again around the grid rebinding.
        /// </summary>
        protected override void SetObjectProperties(object properties)
        {
            m_tableProperties = properties as LuwTableProperties;
            if (m_tableProperties != null)
            {
                m_tableProperties.DistributionKey.ListChanged += new ListChangedEventHandler(DistributionKey_ListChanged);
                SetDistributionPageVisibility();
                m_tableProperties.Connection = this.Connection;
                this.txtName.Text = m_tableProperties.Name;
                this.schemaListControl.SchemaName = m_tableProperties.Schema;
                m_tableProperties.Clustering = ClusterStringListConverter.ClusteringNone;
                m_tableProperties.SetTablespacesFromTemplate();
                this.UnregisterObject(this.m_tableProperties);
                this.propertyGrid.SelectedObject = m_tableProperties;
                this.RegisterObject(this.m_tableProperties);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Checks run in order: MDC and RCT need a column, the child page is told it was selected,
        /// partitions need columns with a partitioning flag, and periods need two date-type
        /// columns. A failed check shows a message and moves to the columns page.
        /// </summary>
        private void EditorForm_ActivePageChanged(object sender, EventArgs e)
        {
            if (ActivePage.Name == pgctlMDC.Name || ActivePage.Name == pgctlRCT.Name)
            {
                if (m_tableProperties.TableColumns.Count < 1)
                {
                    string msg = Global.GetString("You must have at least one column in your table before you can specify a dimension.");
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                    this.ActivePage = pgctlColumns;
                    return;
                }
            }

            if (this.ActivePage.Controls.Count > 0 && this.ActivePage.Controls[0] is TableEditorBasePage)
                ((TableEditorBasePage)this.ActivePage.Controls[0]).PageSelected();

            if (ActivePage.Name == pgctlPartitions.Name)
            {
                if (m_tableProperties.TableColumns.Count < 1)
                {
                    string msg = Global.GetString("You must have at least one column in your table before you can define partitions.");
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                    this.ActivePage = pgctlColumns;
                    return;
                }
                // Partitions can be defined only when at least one column has its Partitioning
                // flag set.
                bool anyPartCol = m_tableProperties.TableColumns.Any(colprop => colprop.Partitioning);
                if (!anyPartCol)
                {
                    string msg = Global.GetString("You must specify columns to be used in the partitioning key before defining partitions.");
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                    this.ActivePage = pgctlColumns;
                    return;
                }
                tableEditorPartitionsPage.RefreshData();
            }

            if (ActivePage.Name == pgctlPeriods.Name)
            {
                // Needs at least two columns whose type is DATE or contains TIMESTAMP; one DATE
                // and one TIMESTAMP column pass, a single TIMESTAMP column fails.
                bool hasDateColumns = TableProperties.TableColumns.Count(colprop => ((colprop.DataType == "DATE") || colprop.DataType.Contains("TIMESTAMP"))) >= 2;
                if (!hasDateColumns)
                {
                    string msg = Global.GetString("You must specify at least two columns with DATE or TIMESTAMP datatype before defining periods.");
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                    this.ActivePage = pgctlColumns;
                    return;
                }
                propertyGridPeriod.Refresh();
            }

            if (ActivePage.Name == pgctlMDC.Name || ActivePage.Name == pgctlRCT.Name)
            {
                if (m_tableProperties.TableColumns.Count < 1)
                {
                    string msg = Global.GetString("You must have at least one column in your table before you can specify a dimension.");
                    ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                    this.ActivePage = pgctlColumns;
                    return;
                }
            }
        }

        /// <summary>
        /// The period property grid shows the focused grid row, and the buttons are updated for the
        /// new state.
        /// </summary>
        private void gridViewPeriods_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            propertyGridPeriod.SelectedObject = (TablePeriodProperties)gridViewPeriods.GetRow(e.FocusedRowHandle);
            DisablePeriodButtons();
        }
        /// <summary>
        /// At most two periods are allowed: with 0 only Add is enabled, with 1 both are, and with 2
        /// only Remove.
        /// </summary>
        private void DisablePeriodButtons()
        {
            btnPeriodRemove.Enabled = TableProperties.Periods.Count > 0;
            btnPeriodAdd.Enabled = TableProperties.Periods.Count < 2;
        }
        /// <summary>
        /// Edits in the period property grid are pushed back into the periods list view.
        /// </summary>
        private void propertyGridPeriod_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            gridControlPeriods.RefreshDataSource();
        }
        /// <summary>
        /// A new period is appended and focused; the focus change updates the property grid and
        /// button states.
        /// </summary>
        private void btnPeriodAdd_Click(object sender, EventArgs e)
        {
            TablePeriodProperties period = new TablePeriodProperties(m_tableProperties, IsAlter);
            TableProperties.Periods.Add(period);
            gridViewPeriods.FocusedRowHandle = gridViewPeriods.GetRowHandle(TableProperties.Periods.Count - 1);
        }

        /// <summary>
        /// The removed period is the one at the focused row's data-source index.
        /// </summary>
        private void btnPeriodRemove_Click(object sender, EventArgs e)
        {
            TableProperties.Periods.RemoveAt(gridViewPeriods.GetFocusedDataSourceRowIndex());
            DisablePeriodButtons();
        }
        #endregion
        #region Validations and Script Generations
        /// <summary>
        /// Collects every error instead of stopping at the first, each tied to the page and control
        /// to show. Partition validation runs only when there are columns.
        /// </summary>
        protected override ScriptInfo HasErrors()
        {
            ScriptInfo si = new ScriptInfo();

            if (IsNullOrWhiteSpace(txtName.Text))
            {
                si.Errors.Add(new ScriptError(GlobalString.MissingName, Global.GetString("Please specify Table Name"), pgctlGeneral, txtName));
            }

            if (IsNullOrWhiteSpace(schemaListControl.SchemaName))
            {
                si.Errors.Add(new ScriptError(Global.GetString("Missing Schema"), Global.GetString("Please select Table Schema"), pgctlGeneral, schemaListControl));
            }

            tableEditorColumnsPage.Validate(si, pgctlColumns);
            tableEditorMdcPage.Validate(si, pgctlMDC);
            tableEditorRcPage.Validate(si, pgctlRCT);
            if (m_tableProperties.TableColumns.Count > 0)
                tableEditorPartitionsPage.Validate(si, pgctlPartitions);

            // Before V9.7, DATA CAPTURE CHANGES combined with row compression is rejected.
            if (m_tableProperties.DataCapture == LuwTableProperties.DataCaptureEnum.Changes &&
                m_tableProperties.IsDataCompression && Connection.Version < Constants.Versions.V97)
                si.Errors.Add(
                    new ScriptError(Global.GetString("Incompatible properties"),
                        Global.GetString("For versions of DB2 database prior to V9.7, DATA CAPTURE CHANGES and COMPRESS YES are not compatible."),
                        pgctlGeneral, null));

            if (m_tableProperties.Locksize == LocksizeEnum.BlockInsert && m_tableProperties.Clustering != ClusterStringListConverter.ClusteringMDC)
                si.Errors.Add(
                    new ScriptError(Global.GetString("Invalid locksize"),
                        Global.GetString("LOCKSIZE BLOCKINSERT is only valid for MDC tables (SQLSTATE 628N)."),
                        pgctlGeneral, null));

            // PERCENTFREE must be 0 to 99, so 100 or -1 adds an error pointing at the PercentFree
            // property.
            if (m_tableProperties.PercentFree < 0 || m_tableProperties.PercentFree > 99)
                si.Errors.Add(new ScriptError(Global.GetString("Invalid Percent Free."), Global.GetString("Percent Free value can range from 0 to 99"), pgctlGeneral, propertyGrid, "PercentFree"));

            // A temporal table needs at least one period, and every period needs a name and two
            // different begin and end columns.
            if (m_tableProperties.IsTemporal)
            {
                if (TableProperties.Periods.Count == 0)
                    si.Errors.Add(new ScriptError(Global.GetString("Missing Periods definition"), Global.GetString("Please specify Periods for Temporal table"), pgctlPeriods, null));
                if (TableProperties.Periods.Any(period => String.IsNullOrEmpty(period.Name)))
                    si.Errors.Add(new ScriptError(Global.GetString("Missing Period name"), Global.GetString("Please specify Period Name"), pgctlPeriods, null));
                if (TableProperties.Periods.Any(period => String.IsNullOrEmpty(period.BeginColumn) || String.IsNullOrEmpty(period.EndColumn)))
                    si.Errors.Add(new ScriptError(Global.GetString("Missing Period column(s)"), Global.GetString("Please specify Period column(s)"), pgctlPeriods, null));
                if (TableProperties.Periods.Any(period => period.BeginColumn == period.EndColumn))
                    si.Errors.Add(new ScriptError(Global.GetString("Period has equal BEGIN and END columns"), Global.GetString("Please specify different Period BEGIN and END columns"), pgctlPeriods, null));
            }

            return si;
        }

        /// <summary>
        /// Generates a script only when there are no errors. Create builds a new TableTrl from the
        /// connection's Trl with the entered schema and name in model form; alter reuses the
        /// editor's Trl. The column page's drop-restrict choice is passed as a scripter parameter.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            ScriptInfo si = HasErrors();
            if (si.Errors.Count == 0)
            {
                NotificationInfo ni;
                if (!IsAlter)
                {
                    TrlParser tp = new TrlParser(this.Connection.TypeTrl);
                    tp.Type = "TABLE";
                    tp.Schema = NameToModel(schemaListControl.SchemaName);
                    tp.DatabaseObject = NameToModel(txtName.Text);
                    ni = new NotificationInfo(ObjectActivity.Created, new TableTrl(tp.Trl, Connection));
                }
                else
                {
                    ni = new NotificationInfo(ObjectActivity.Altered, Trl);
                }
                var parms = new List<DoeScripterParam>();
                parms.Add(new DoeScripterParam(PlOptionIdx.ALTER_DROPS_RESTRICT, tableEditorColumnsPage.ColumnDropRestrict));
                ni.Append(GenerateScript(parms));
                si.NotificationInfo.Add(ni);
            }
            return si;
        }

        /// <summary>
        /// Each constraint is prepared on its own, and an exception for one constraint is swallowed
        /// so the remaining constraints are still processed.
        /// </summary>
        internal static void PrepareTableForCreateLike_QuoteNonStdConstraints(CNS2NodeWithConstraints oNodeWConstrs)
        {
            foreach (CNS2Constraint oCnsCnstr in oNodeWConstrs.Constraints)
            {
                try
                {
                    oCnsCnstr.Name = oCnsCnstr.Name;

                    DBConstraint.PrepareConstraintForCreate_QuoteColumns(oCnsCnstr);
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region propertyGrid_PropertyValueChanged
        /// <summary>
        /// Dispatches on the changed row's label text, so these strings must match the grid's
        /// displayed labels exactly.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            GridItem changedItem = e.ChangedItem;
            switch (changedItem.Label)
            {
                case "Multi-dimensional": //case select multi-dimensional clustering
                    {
                        if ((bool)changedItem.Value == true)
                            SetClusterPages(ClusterStringListConverter.ClusteringMDC);
                        else
                            SetClusterPages(ClusterStringListConverter.ClusteringNone);
                        break;
                    }
                case "Clustering": //case select other clustering options
                    {
                        string strNewValue = changedItem.Value.ToString();
                        if (strNewValue == ClusterStringListConverter.ClusteringRange)
                        {
                            // Range clustering before V8.1.7 shows a message, resets Clustering to
                            // none and returns without updating the cluster pages.
                            if (Connection.Version < Constants.Versions.V817)
                            {
                                string msg = Global.GetString("Range clustering is only valid in DB2 version 8.2 or greater");
                                ConfirmationForm.Show(Confirmations.Ok, ConfirmationButtons.Ok, SystemIcons.Information, Global.ApplicationTitle, msg);
                                m_tableProperties.Clustering = ClusterStringListConverter.ClusteringNone;
                                return;
                            }
                        }
                        SetClusterPages(changedItem.Value.ToString());
                        break;
                    }

                // The selected value is passed to SetClusterPages, where any value other than the
                // MDC or range constants hides both cluster pages.
                case "Organized by":
                    {
                        SetClusterPages(changedItem.Value.ToString());
                        break;
                    }

                case "Partitioned":
                    {
                        if (m_tableProperties.IsPartitioned == true)
                            pgctlPartitions.ShowPage = true;
                        else
                            pgctlPartitions.ShowPage = false;
                        // The columns page is refreshed so column properties that depend on
                        // partitioning update.
                        tableEditorColumnsPage.OnSelectedColumnPropetiesUpdated();
                        break;
                    }
                case "Cycle":
                    {
                        bool newValue = (bool)changedItem.Value;
                        this.tabpageTablespace.PageVisible = newValue;
                        break;
                    }

                case "Temporal":
                    {
                        if (m_tableProperties.IsTemporal == true)
                            pgctlPeriods.ShowPage = true;
                        else
                            pgctlPeriods.ShowPage = false;
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Shows at most one of the MDC and RCT pages; any value other than the two clustering
        /// constants hides both.
        /// </summary>
        private void SetClusterPages(string clusterType)
        {
            if (clusterType == ClusterStringListConverter.ClusteringMDC)
            {
                pgctlMDC.ShowPage = true;
                pgctlRCT.ShowPage = false;
            }
            else if (clusterType == ClusterStringListConverter.ClusteringRange)
            {
                pgctlMDC.ShowPage = false;
                pgctlRCT.ShowPage = true;
            }
            else
            {
                pgctlMDC.ShowPage = false;
                pgctlRCT.ShowPage = false;
            }
        }

        /// <summary>
        /// The cycled-tablespace list is built only the first time, while the tree has no data
        /// source, and is bound again on every tab change before the selected page is told it was
        /// selected.
        /// </summary>
        private void tabcontrolMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (this.treelistTS.DataSource == null)
            {
                tableEditorPartitionsPage.CreateCycledTablespaces();
            }

            this.treelistTS.DataSource = tableEditorPartitionsPage.CycledTablespaces;

            if (e.Page != null && e.Page.Controls.Count > 0 && e.Page.Controls[0] is TableEditorBasePage)
                ((TableEditorBasePage)e.Page.Controls[0]).PageSelected();

        }

        private void mitmSelectAll_Click(object sender, EventArgs e)
        {
            mitmSelectUnselect(true);
        }

        /// <summary>
        /// Only the focused tree list is changed: the cycled-tablespace tree if it has focus,
        /// otherwise the partition tablespace tree; with neither focused nothing changes.
        /// </summary>
        private void mitmSelectUnselect(bool select)
        {
            if (this.treelistTS.Focused)
            {
                foreach (var ctsl in tableEditorPartitionsPage.CycledTablespaces)
                {
                    ctsl.Selected = select;
                }
            }
            else if (tableEditorPartitionsPage.TreelistPartTSFocused())
            {
                foreach (var pts in tableEditorPartitionsPage.TablespacesForParts)
                {
                    pts.Selected = select;
                }
            }
        }

        private void mitmUnselectAll_Click(object sender, EventArgs e)
        {
            mitmSelectUnselect(false);
        }

        /// <summary>
        /// Trims the name and removes one pair of surrounding double quotes, turning doubled quotes
        /// into single ones, so "My""Col" becomes My"Col. Unquoted names come back trimmed, null
        /// returns null, and a lone quote character is returned unchanged because its length is 1.
        /// </summary>
        internal static string UnquoteName(string _name)
        {
            string value = null;
            if (_name != null)
            {
                _name = _name.Trim();
                if (_name.StartsWith("\"") && _name.EndsWith("\"") && _name.Length >= 2)
                {
                    value = _name.Substring(1, _name.Length - 2).Replace("\"\"", "\"");
                }
                else
                {
                    value = _name;
                }
            }
            return value;
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds every control, page and data table and wires the event handlers, including the
        /// ActivePageChanged subscription that Dispose removes. The Pages array sets the page order
        /// from General through Periods.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEditorLUW));
            this.menuTS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mitmSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mitmUnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.pgctlGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.tabcontrolMain = new DevExpress.XtraTab.XtraTabControl();
            this.tabpageGeneral = new DevExpress.XtraTab.XtraTabPage();
            this.propertyGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.tabpageTablespace = new DevExpress.XtraTab.XtraTabPage();
            this.treelistTS = new Quest.Toad.TreeList.ToadTreeList();
            this.colTSUse = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.redtCycledTSChecked = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colTSName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTSType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colDBPG = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNodes = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colTSLob = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.topPanel = new System.Windows.Forms.Panel();
            this.schemaListControl = new SchemaListControl();
            this.lblSchema = new System.Windows.Forms.Label();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new System.Windows.Forms.Label();
            this.pgctlColumns = new Quest.Toad.Doe.Base.DoePageControl();
            this.tableEditorColumnsPage = new TableEditorColumnsPage();
            this.tableEditorMdcPage = new TableEditorMdcPage();
            this.tableEditorRcPage = new TableEditorRcPage();
            this.pgctlMDC = new Quest.Toad.Doe.Base.DoePageControl();
            this.tableColumns = new System.Data.DataTable();
            this.dcName = new System.Data.DataColumn();
            this.dcDataType = new System.Data.DataColumn();
            this.dcLength = new System.Data.DataColumn();
            this.dcScale = new System.Data.DataColumn();
            this.dcNulls = new System.Data.DataColumn();
            this.dcIdentity = new System.Data.DataColumn();
            this.dcDefault = new System.Data.DataColumn();
            this.dcComment = new System.Data.DataColumn();
            this.dcColNo = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.tableKeys = new System.Data.DataTable();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataTable3 = new System.Data.DataTable();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.dataColumn25 = new System.Data.DataColumn();
            this.dataColumn26 = new System.Data.DataColumn();
            this.dataColumn27 = new System.Data.DataColumn();
            this.dataColumn28 = new System.Data.DataColumn();
            this.dataColumn29 = new System.Data.DataColumn();
            this.dataColumn30 = new System.Data.DataColumn();
            this.dataTable4 = new System.Data.DataTable();
            this.dataColumn31 = new System.Data.DataColumn();
            this.dataColumn32 = new System.Data.DataColumn();
            this.dataColumn33 = new System.Data.DataColumn();
            this.pgctlRCT = new Quest.Toad.Doe.Base.DoePageControl();
            this.pgctlPartitions = new Quest.Toad.Doe.Base.DoePageControl();
            this.tableEditorPartitionsPage = new TableEditorPartitionsPage();
            this.tableEditorDistributionPage = new TableEditorDistributionPage();
            this.pgctlDistribution = new Quest.Toad.Doe.Base.DoePageControl();
            this.pgctlPeriods = new Quest.Toad.Doe.Base.DoePageControl();
            this.splitContainerControlPeriods = new DevExpress.XtraEditors.SplitContainerControl();
            this.btnPeriodRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnPeriodAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gridControlPeriods = new DevExpress.XtraGrid.GridControl();
            this.gridViewPeriods = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBeginColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEndColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.propertyGridPeriod = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.menuTS.SuspendLayout();
            this.pgctlGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).BeginInit();
            this.tabcontrolMain.SuspendLayout();
            this.tabpageGeneral.SuspendLayout();
            this.tabpageTablespace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treelistTS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redtCycledTSChecked)).BeginInit();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.pgctlColumns.SuspendLayout();
            this.pgctlMDC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tableColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).BeginInit();
            this.pgctlRCT.SuspendLayout();
            this.pgctlPartitions.SuspendLayout();
            this.pgctlDistribution.SuspendLayout();
            this.pgctlPeriods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).BeginInit();
            this.splitContainerControlPeriods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPeriods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPeriods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // menuTS
            // 
            this.helpTopicProvider.SetHelpFile(this.menuTS, "");
            this.helpTopicProvider.SetHelpTopic(this.menuTS, "");
            this.menuTS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitmSelectAll,
            this.mitmUnselectAll});
            this.menuTS.Name = "menuTS";
            resources.ApplyResources(this.menuTS, "menuTS");
            // 
            // mitmSelectAll
            // 
            this.mitmSelectAll.Name = "mitmSelectAll";
            resources.ApplyResources(this.mitmSelectAll, "mitmSelectAll");
            this.mitmSelectAll.Click += new System.EventHandler(this.mitmSelectAll_Click);
            // 
            // mitmUnselectAll
            // 
            this.mitmUnselectAll.Name = "mitmUnselectAll";
            resources.ApplyResources(this.mitmUnselectAll, "mitmUnselectAll");
            this.mitmUnselectAll.Click += new System.EventHandler(this.mitmUnselectAll_Click);
            // 
            // pgctlGeneral
            // 
            this.pgctlGeneral.Controls.Add(this.tabcontrolMain);
            this.pgctlGeneral.Controls.Add(this.topPanel);
            resources.ApplyResources(this.pgctlGeneral, "pgctlGeneral");
            this.helpTopicProvider.SetHelpFile(this.pgctlGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlGeneral, "");
            this.pgctlGeneral.ImageIndex = 44;
            this.pgctlGeneral.Name = "pgctlGeneral";
            this.pgctlGeneral.ShowLabel = false;
            this.pgctlGeneral.ShowPage = true;
            // 
            // tabcontrolMain
            // 
            resources.ApplyResources(this.tabcontrolMain, "tabcontrolMain");
            this.globalImageListManager.SetGlobalImages(this.tabcontrolMain, null);
            this.helpTopicProvider.SetHelpFile(this.tabcontrolMain, "");
            this.helpTopicProvider.SetHelpTopic(this.tabcontrolMain, "");
            this.tabcontrolMain.Name = "tabcontrolMain";
            this.tabcontrolMain.SelectedTabPage = this.tabpageGeneral;
            this.tabcontrolMain.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabpageGeneral,
            this.tabpageTablespace});
            this.tabcontrolMain.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.tabcontrolMain_SelectedPageChanged);
            // 
            // tabpageGeneral
            // 
            this.tabpageGeneral.Controls.Add(this.propertyGrid);
            this.helpTopicProvider.SetHelpFile(this.tabpageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.tabpageGeneral, "");
            this.tabpageGeneral.Name = "tabpageGeneral";
            resources.ApplyResources(this.tabpageGeneral, "tabpageGeneral");
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // tabpageTablespace
            // 
            this.tabpageTablespace.Controls.Add(this.treelistTS);
            this.helpTopicProvider.SetHelpFile(this.tabpageTablespace, "");
            this.helpTopicProvider.SetHelpTopic(this.tabpageTablespace, "");
            this.tabpageTablespace.Name = "tabpageTablespace";
            resources.ApplyResources(this.tabpageTablespace, "tabpageTablespace");
            // 
            // treelistTS
            // 
            this.treelistTS.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colTSUse,
            this.colTSName,
            this.colTSType,
            this.colDBPG,
            this.colNodes,
            this.colTSLob});
            this.treelistTS.ContextMenuStrip = this.menuTS;
            resources.ApplyResources(this.treelistTS, "treelistTS");
            this.globalImageListManager.SetGlobalImages(this.treelistTS, null);
            this.helpTopicProvider.SetHelpFile(this.treelistTS, "");
            this.helpTopicProvider.SetHelpTopic(this.treelistTS, "");
            this.treelistTS.Name = "treelistTS";
            this.treelistTS.OptionsBehavior.AllowIncrementalSearch = true;
            this.treelistTS.OptionsBehavior.AutoNodeHeight = false;
            this.treelistTS.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treelistTS.OptionsView.ShowIndicator = false;
            this.treelistTS.OptionsView.ShowRoot = false;
            this.treelistTS.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.redtCycledTSChecked});
            this.treelistTS.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            // 
            // colTSUse
            // 
            resources.ApplyResources(this.colTSUse, "colTSUse");
            this.colTSUse.ColumnEdit = this.redtCycledTSChecked;
            this.colTSUse.FieldName = "Selected";
            this.colTSUse.Name = "colTSUse";
            this.colTSUse.OptionsColumn.AllowSize = false;
            this.colTSUse.OptionsColumn.FixedWidth = true;
            // 
            // redtCycledTSChecked
            // 
            resources.ApplyResources(this.redtCycledTSChecked, "redtCycledTSChecked");
            this.globalImageListManager.SetGlobalImages(this.redtCycledTSChecked, null);
            this.redtCycledTSChecked.Name = "redtCycledTSChecked";
            // 
            // colTSName
            // 
            resources.ApplyResources(this.colTSName, "colTSName");
            this.colTSName.FieldName = "Name";
            this.colTSName.Name = "colTSName";
            this.colTSName.OptionsColumn.ReadOnly = true;
            // 
            // colTSType
            // 
            resources.ApplyResources(this.colTSType, "colTSType");
            this.colTSType.FieldName = "Type";
            this.colTSType.Name = "colTSType";
            // 
            // colDBPG
            // 
            resources.ApplyResources(this.colDBPG, "colDBPG");
            this.colDBPG.FieldName = "GroupName";
            this.colDBPG.Name = "colDBPG";
            this.colDBPG.OptionsColumn.ReadOnly = true;
            // 
            // colNodes
            // 
            resources.ApplyResources(this.colNodes, "colNodes");
            this.colNodes.FieldName = "Nodes";
            this.colNodes.Name = "colNodes";
            this.colNodes.OptionsColumn.ReadOnly = true;
            // 
            // colTSLob
            // 
            resources.ApplyResources(this.colTSLob, "colTSLob");
            this.colTSLob.FieldName = "LOB";
            this.colTSLob.Name = "colTSLob";
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.schemaListControl);
            this.topPanel.Controls.Add(this.lblSchema);
            this.topPanel.Controls.Add(this.txtName);
            this.topPanel.Controls.Add(this.lblName);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.helpTopicProvider.SetHelpFile(this.topPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.topPanel, "");
            this.topPanel.Name = "topPanel";
            this.topPanel.TabStop = true;
            // 
            // schemaListControl
            // 
            resources.ApplyResources(this.schemaListControl, "schemaListControl");
            this.schemaListControl.Connection = null;
            this.helpTopicProvider.SetHelpFile(this.schemaListControl, "");
            this.helpTopicProvider.SetHelpTopic(this.schemaListControl, "");
            this.schemaListControl.Name = "schemaListControl";
            this.schemaListControl.SchemaName = "";
            this.schemaListControl.ShowSystemSchemas = false;
            // 
            // lblSchema
            // 
            resources.ApplyResources(this.lblSchema, "lblSchema");
            this.helpTopicProvider.SetHelpFile(this.lblSchema, "");
            this.helpTopicProvider.SetHelpTopic(this.lblSchema, "");
            this.lblSchema.Name = "lblSchema";
            this.lblSchema.TabStop = true;
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Name = "txtName";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            this.lblName.Name = "lblName";
            this.lblName.TabStop = true;
            // 
            // pgctlColumns
            // 
            this.pgctlColumns.Controls.Add(this.tableEditorColumnsPage);
            resources.ApplyResources(this.pgctlColumns, "pgctlColumns");
            this.helpTopicProvider.SetHelpFile(this.pgctlColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlColumns, "");
            this.pgctlColumns.ImageIndex = 44;
            this.pgctlColumns.Name = "pgctlColumns";
            this.pgctlColumns.ShowLabel = false;
            this.pgctlColumns.ShowPage = true;
            // 
            // tableEditorColumnsPage
            // 
            resources.ApplyResources(this.tableEditorColumnsPage, "tableEditorColumnsPage");
            this.helpTopicProvider.SetHelpFile(this.tableEditorColumnsPage, "");
            this.helpTopicProvider.SetHelpTopic(this.tableEditorColumnsPage, "");
            this.tableEditorColumnsPage.Name = "tableEditorColumnsPage";
            // 
            // tableEditorMdcPage
            // 
            resources.ApplyResources(this.tableEditorMdcPage, "tableEditorMdcPage");
            this.helpTopicProvider.SetHelpFile(this.tableEditorMdcPage, "");
            this.helpTopicProvider.SetHelpTopic(this.tableEditorMdcPage, "");
            this.tableEditorMdcPage.Name = "tableEditorMdcPage";
            // 
            // tableEditorRcPage
            // 
            resources.ApplyResources(this.tableEditorRcPage, "tableEditorRcPage");
            this.helpTopicProvider.SetHelpFile(this.tableEditorRcPage, "");
            this.helpTopicProvider.SetHelpTopic(this.tableEditorRcPage, "");
            this.tableEditorRcPage.Name = "tableEditorRcPage";
            // 
            // pgctlMDC
            // 
            this.pgctlMDC.Controls.Add(this.tableEditorMdcPage);
            resources.ApplyResources(this.pgctlMDC, "pgctlMDC");
            this.helpTopicProvider.SetHelpFile(this.pgctlMDC, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlMDC, "");
            this.pgctlMDC.ImageIndex = 44;
            this.pgctlMDC.Name = "pgctlMDC";
            this.pgctlMDC.ShowLabel = false;
            this.pgctlMDC.ShowPage = true;
            // 
            // tableColumns
            // 
            this.tableColumns.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcName,
            this.dcDataType,
            this.dcLength,
            this.dcScale,
            this.dcNulls,
            this.dcIdentity,
            this.dcDefault,
            this.dcComment,
            this.dcColNo,
            this.dataColumn1,
            this.dataColumn2});
            this.tableColumns.TableName = "Columns";
            // 
            // dcName
            // 
            this.dcName.Caption = "Name";
            this.dcName.ColumnName = "ColName";
            this.dcName.MaxLength = 128;
            // 
            // dcDataType
            // 
            this.dcDataType.Caption = "Data Type";
            this.dcDataType.ColumnName = "TypeName";
            this.dcDataType.MaxLength = 18;
            // 
            // dcLength
            // 
            this.dcLength.ColumnName = "Length";
            this.dcLength.DataType = typeof(int);
            // 
            // dcScale
            // 
            this.dcScale.ColumnName = "Scale";
            this.dcScale.DataType = typeof(short);
            // 
            // dcNulls
            // 
            this.dcNulls.ColumnName = "Nulls";
            this.dcNulls.MaxLength = 1;
            // 
            // dcIdentity
            // 
            this.dcIdentity.ColumnName = "Identity";
            this.dcIdentity.MaxLength = 1;
            // 
            // dcDefault
            // 
            this.dcDefault.ColumnName = "Default";
            this.dcDefault.MaxLength = 254;
            // 
            // dcComment
            // 
            this.dcComment.ColumnName = "Remarks";
            this.dcComment.MaxLength = 254;
            // 
            // dcColNo
            // 
            this.dcColNo.AutoIncrement = true;
            this.dcColNo.ColumnName = "ColNo";
            this.dcColNo.DataType = typeof(short);
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Lob Unit";
            this.dataColumn1.ColumnName = "LobUnit";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "System Default Compression";
            this.dataColumn2.ColumnName = "Compress";
            // 
            // tableKeys
            // 
            this.tableKeys.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn21,
            this.dataColumn22,
            this.dataColumn23});
            this.tableKeys.TableName = "Keys";
            // 
            // dataColumn21
            // 
            this.dataColumn21.Caption = "Constraint Name";
            this.dataColumn21.ColumnName = "KeyName";
            // 
            // dataColumn22
            // 
            this.dataColumn22.Caption = "Key Type";
            this.dataColumn22.ColumnName = "KeyType";
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "Columns";
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13});
            this.dataTable1.TableName = "Columns";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Name";
            this.dataColumn3.ColumnName = "ColName";
            this.dataColumn3.MaxLength = 128;
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Data Type";
            this.dataColumn4.ColumnName = "TypeName";
            this.dataColumn4.MaxLength = 18;
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "Length";
            this.dataColumn5.DataType = typeof(int);
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "Scale";
            this.dataColumn6.DataType = typeof(short);
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "Nulls";
            this.dataColumn7.MaxLength = 1;
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Identity";
            this.dataColumn8.MaxLength = 1;
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "Default";
            this.dataColumn9.MaxLength = 254;
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Remarks";
            this.dataColumn10.MaxLength = 254;
            // 
            // dataColumn11
            // 
            this.dataColumn11.AutoIncrement = true;
            this.dataColumn11.ColumnName = "ColNo";
            this.dataColumn11.DataType = typeof(short);
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Lob Unit";
            this.dataColumn12.ColumnName = "LobUnit";
            // 
            // dataColumn13
            // 
            this.dataColumn13.Caption = "System Default Compression";
            this.dataColumn13.ColumnName = "Compress";
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16});
            this.dataTable2.TableName = "Keys";
            // 
            // dataColumn14
            // 
            this.dataColumn14.Caption = "Constraint Name";
            this.dataColumn14.ColumnName = "KeyName";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "Key Type";
            this.dataColumn15.ColumnName = "KeyType";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "Columns";
            // 
            // dataTable3
            // 
            this.dataTable3.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn24,
            this.dataColumn25,
            this.dataColumn26,
            this.dataColumn27,
            this.dataColumn28,
            this.dataColumn29,
            this.dataColumn30});
            this.dataTable3.TableName = "Columns";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "Name";
            this.dataColumn17.ColumnName = "ColName";
            this.dataColumn17.MaxLength = 128;
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Data Type";
            this.dataColumn18.ColumnName = "TypeName";
            this.dataColumn18.MaxLength = 18;
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "Length";
            this.dataColumn19.DataType = typeof(int);
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "Scale";
            this.dataColumn20.DataType = typeof(short);
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "Nulls";
            this.dataColumn24.MaxLength = 1;
            // 
            // dataColumn25
            // 
            this.dataColumn25.ColumnName = "Identity";
            this.dataColumn25.MaxLength = 1;
            // 
            // dataColumn26
            // 
            this.dataColumn26.ColumnName = "Default";
            this.dataColumn26.MaxLength = 254;
            // 
            // dataColumn27
            // 
            this.dataColumn27.ColumnName = "Remarks";
            this.dataColumn27.MaxLength = 254;
            // 
            // dataColumn28
            // 
            this.dataColumn28.AutoIncrement = true;
            this.dataColumn28.ColumnName = "ColNo";
            this.dataColumn28.DataType = typeof(short);
            // 
            // dataColumn29
            // 
            this.dataColumn29.Caption = "Lob Unit";
            this.dataColumn29.ColumnName = "LobUnit";
            // 
            // dataColumn30
            // 
            this.dataColumn30.Caption = "System Default Compression";
            this.dataColumn30.ColumnName = "Compress";
            // 
            // dataTable4
            // 
            this.dataTable4.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn31,
            this.dataColumn32,
            this.dataColumn33});
            this.dataTable4.TableName = "Keys";
            // 
            // dataColumn31
            // 
            this.dataColumn31.Caption = "Constraint Name";
            this.dataColumn31.ColumnName = "KeyName";
            // 
            // dataColumn32
            // 
            this.dataColumn32.Caption = "Key Type";
            this.dataColumn32.ColumnName = "KeyType";
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "Columns";
            // 
            // pgctlRCT
            // 
            this.pgctlRCT.Controls.Add(this.tableEditorRcPage);
            resources.ApplyResources(this.pgctlRCT, "pgctlRCT");
            this.helpTopicProvider.SetHelpFile(this.pgctlRCT, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlRCT, "");
            this.pgctlRCT.ImageIndex = 44;
            this.pgctlRCT.Name = "pgctlRCT";
            this.pgctlRCT.ShowLabel = false;
            this.pgctlRCT.ShowPage = true;
            // 
            // pgctlPartitions
            // 
            this.pgctlPartitions.Controls.Add(this.tableEditorPartitionsPage);
            resources.ApplyResources(this.pgctlPartitions, "pgctlPartitions");
            this.helpTopicProvider.SetHelpFile(this.pgctlPartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlPartitions, "");
            this.pgctlPartitions.ImageIndex = 44;
            this.pgctlPartitions.Name = "pgctlPartitions";
            this.pgctlPartitions.ShowLabel = false;
            this.pgctlPartitions.ShowPage = true;
            // 
            // tableEditorPartitionsPage
            // 
            resources.ApplyResources(this.tableEditorPartitionsPage, "tableEditorPartitionsPage");
            this.helpTopicProvider.SetHelpFile(this.tableEditorPartitionsPage, "");
            this.helpTopicProvider.SetHelpTopic(this.tableEditorPartitionsPage, "");
            this.tableEditorPartitionsPage.Name = "tableEditorPartitionsPage";
            // 
            // tableEditorDistributionPage
            // 
            resources.ApplyResources(this.tableEditorDistributionPage, "tableEditorDistributionPage");
            this.helpTopicProvider.SetHelpFile(this.tableEditorDistributionPage, "");
            this.helpTopicProvider.SetHelpTopic(this.tableEditorDistributionPage, "");
            this.tableEditorDistributionPage.Name = "tableEditorDistributionPage";
            // 
            // pgctlDistribution
            // 
            this.pgctlDistribution.Controls.Add(this.tableEditorDistributionPage);
            resources.ApplyResources(this.pgctlDistribution, "pgctlDistribution");
            this.helpTopicProvider.SetHelpFile(this.pgctlDistribution, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlDistribution, "");
            this.pgctlDistribution.ImageIndex = 44;
            this.pgctlDistribution.Name = "pgctlDistribution";
            this.pgctlDistribution.ShowLabel = false;
            this.pgctlDistribution.ShowPage = true;
            // 
            // pgctlPeriods
            // 
            this.pgctlPeriods.Controls.Add(this.splitContainerControlPeriods);
            resources.ApplyResources(this.pgctlPeriods, "pgctlPeriods");
            this.helpTopicProvider.SetHelpFile(this.pgctlPeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.pgctlPeriods, "");
            this.pgctlPeriods.ImageIndex = 44;
            this.pgctlPeriods.Name = "pgctlPeriods";
            this.pgctlPeriods.ShowLabel = false;
            this.pgctlPeriods.ShowPage = true;
            // 
            // splitContainerControlPeriods
            // 
            resources.ApplyResources(this.splitContainerControlPeriods, "splitContainerControlPeriods");
            this.helpTopicProvider.SetHelpFile(this.splitContainerControlPeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerControlPeriods, "");
            this.splitContainerControlPeriods.Horizontal = false;
            this.splitContainerControlPeriods.Name = "splitContainerControlPeriods";
            this.splitContainerControlPeriods.Panel1.Controls.Add(this.btnPeriodRemove);
            this.splitContainerControlPeriods.Panel1.Controls.Add(this.btnPeriodAdd);
            this.splitContainerControlPeriods.Panel1.Controls.Add(this.gridControlPeriods);
            this.splitContainerControlPeriods.Panel2.Controls.Add(this.propertyGridPeriod);
            this.splitContainerControlPeriods.SplitterPosition = 154;
            // 
            // btnPeriodRemove
            // 
            resources.ApplyResources(this.btnPeriodRemove, "btnPeriodRemove");
            this.globalImageListManager.SetGlobalImages(this.btnPeriodRemove, null);
            this.helpTopicProvider.SetHelpFile(this.btnPeriodRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPeriodRemove, "");
            this.btnPeriodRemove.Image = Quest.Toad.Properties.Resources.Remove16;
            this.btnPeriodRemove.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPeriodRemove.Name = "btnPeriodRemove";
            this.btnPeriodRemove.TabStop = false;
            this.btnPeriodRemove.Click += new System.EventHandler(this.btnPeriodRemove_Click);
            // 
            // btnPeriodAdd
            // 
            resources.ApplyResources(this.btnPeriodAdd, "btnPeriodAdd");
            this.globalImageListManager.SetGlobalImages(this.btnPeriodAdd, null);
            this.helpTopicProvider.SetHelpFile(this.btnPeriodAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.btnPeriodAdd, "");
            this.btnPeriodAdd.Image = Quest.Toad.Properties.Resources.Add16;
            this.btnPeriodAdd.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnPeriodAdd.Name = "btnPeriodAdd";
            this.btnPeriodAdd.TabStop = false;
            this.btnPeriodAdd.Click += new System.EventHandler(this.btnPeriodAdd_Click);
            // 
            // gridControlPeriods
            // 
            resources.ApplyResources(this.gridControlPeriods, "gridControlPeriods");
            this.helpTopicProvider.SetHelpFile(this.gridControlPeriods, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControlPeriods, "");
            this.gridControlPeriods.MainView = this.gridViewPeriods;
            this.gridControlPeriods.Name = "gridControlPeriods";
            this.gridControlPeriods.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewPeriods});
            // 
            // gridViewPeriods
            // 
            this.gridViewPeriods.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnBeginColumn,
            this.gridColumnEndColumn});
            this.globalImageListManager.SetGlobalImages(this.gridViewPeriods, null);
            this.gridViewPeriods.GridControl = this.gridControlPeriods;
            this.gridViewPeriods.Name = "gridViewPeriods";
            this.gridViewPeriods.OptionsView.ShowGroupPanel = false;
            this.gridViewPeriods.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewPeriods_FocusedRowChanged);
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnBeginColumn
            // 
            resources.ApplyResources(this.gridColumnBeginColumn, "gridColumnBeginColumn");
            this.gridColumnBeginColumn.FieldName = "BeginColumn";
            this.gridColumnBeginColumn.Name = "gridColumnBeginColumn";
            this.gridColumnBeginColumn.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnEndColumn
            // 
            resources.ApplyResources(this.gridColumnEndColumn, "gridColumnEndColumn");
            this.gridColumnEndColumn.FieldName = "EndColumn";
            this.gridColumnEndColumn.Name = "gridColumnEndColumn";
            this.gridColumnEndColumn.OptionsColumn.AllowEdit = false;
            // 
            // propertyGridPeriod
            // 
            resources.ApplyResources(this.propertyGridPeriod, "propertyGridPeriod");
            this.helpTopicProvider.SetHelpFile(this.propertyGridPeriod, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridPeriod, "");
            this.propertyGridPeriod.Name = "propertyGridPeriod";
            this.propertyGridPeriod.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridPeriod.TabStop = false;
            this.propertyGridPeriod.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridPeriod_PropertyValueChanged);
            // 
            // TableEditorLUW
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.pgctlColumns);
            this.Controls.Add(this.pgctlMDC);
            this.Controls.Add(this.pgctlRCT);
            this.Controls.Add(this.pgctlDistribution);
            this.Controls.Add(this.pgctlPartitions);
            this.Controls.Add(this.pgctlPeriods);
            this.Controls.Add(this.pgctlGeneral);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.KeepMarqueeBar = true;
            this.Name = "TableEditorLUW";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pgctlGeneral,
            this.pgctlColumns,
            this.pgctlMDC,
            this.pgctlRCT,
            this.pgctlDistribution,
            this.pgctlPartitions,
            this.pgctlPeriods});
            this.ShowSqlPage = true;
            this.TopPanel = this.topPanel;
            this.ActivePageChanged += new System.EventHandler(this.EditorForm_ActivePageChanged);
            this.Controls.SetChildIndex(this.pgctlGeneral, 0);
            this.Controls.SetChildIndex(this.pgctlPeriods, 0);
            this.Controls.SetChildIndex(this.pgctlPartitions, 0);
            this.Controls.SetChildIndex(this.pgctlDistribution, 0);
            this.Controls.SetChildIndex(this.pgctlRCT, 0);
            this.Controls.SetChildIndex(this.pgctlMDC, 0);
            this.Controls.SetChildIndex(this.pgctlColumns, 0);
            this.menuTS.ResumeLayout(false);
            this.pgctlGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabcontrolMain)).EndInit();
            this.tabcontrolMain.ResumeLayout(false);
            this.tabpageGeneral.ResumeLayout(false);
            this.tabpageTablespace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treelistTS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redtCycledTSChecked)).EndInit();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.pgctlColumns.ResumeLayout(false);
            this.pgctlMDC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tableColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tableKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).EndInit();
            this.pgctlRCT.ResumeLayout(false);
            this.pgctlPartitions.ResumeLayout(false);
            this.pgctlDistribution.ResumeLayout(false);
            this.pgctlPeriods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlPeriods)).EndInit();
            this.splitContainerControlPeriods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlPeriods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewPeriods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

}
}
