/*
 * A create-or-alter editor form for DB2 z/OS tables, driven by a DB2DoeFormController that the
 * constructor sets up for TableTrl objects. The static AlterTable entry point sends a one-object
 * selection to the single editor and a larger selection to TableEditorZOSMulti, and
 * CheckAlterTableEnabled decides whether that menu item can be used. When the form loads,
 * MapOriginalCnsObjectToControls builds a TablePropertiesZOS from the controller's original node
 * and fills the controls from it. It also shows the partition, period and hash pages that fit the
 * table's kind and sets the temp-table options that apply only when altering.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.ActionManagement;
using Quest.Toad.Doe.Base;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Doe.Base.Validation;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Map;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.TableZOS {
   /// <summary>
   /// Class used to create or alter a Table.
   /// </summary>
   public sealed partial class TableEditorZOS : DB2DoeFormWithControllerSupport  {
      /// <summary>
      /// The object that holds all the properties of the table.
      /// </summary>
      private TablePropertiesZOS _tableProps;
      private SqlTrl TSPartTrl;
      private SqlTrl TSImplicitTrl;
      private bool lobColumns = false;
      private SortedList<string, string> m_slRenamedColumns;
      private int m_upRowIndex;
      private bool m_notnullmsgonce;
      private int m_origpartcount;
      private bool bTableHasData;
      /// <summary>
      /// Available hash-key columns, bound as a list; the constructor creates it empty, as it does
      /// _hashKeyCols.
      /// </summary>
      private BindingList<string> _availableColsForHashKey;
      private BindingList<string> _hashKeyCols;
      private string OldTS;
      private string OldDatabase;
      private const string TSGridLabel = "Tablespace";
      private const string PartitionGridLabel = "Partitioned";
      private const string PartitionBySizeLabel = "Partition By Size";
      private const string DatabaseLabel = "Database";

      private IContainer components;
      private DoePageControl pageGeneral;
      private DoePageControl pageColumns;
      private SplitContainer splitContainer1;
      private SimpleButton moveDown;
      private SimpleButton moveUp;
      private SimpleButton addColumnButton;
      private SimpleButton removeColumnButton;
      private Panel panelTop;
      private Label labelName;
      private Label labelCreator;
      private SchemaListControl schemaListControl;
      private LivePropertyGrid columnPropertyGrid;
      private LivePropertyGrid propertyGrid;
      private DoePageControl pagePartitions;
      private IndexPartitionsControl partitionControl;
      private TextEdit tbName;
      private GridControl gridColumns;
      private GridView gridviewColumns;
      private GridColumn colName;
      private GridColumn colDatatype;
      private GridColumn colNotNull;
      private GridColumn colDefault;
      private RepositoryItemCheckEdit repoitemNotNull;
      private PanelControl panelPartitionButtons;
      private SimpleButton buttonAddPartition;
      private SimpleButton btnRemovePartition;
      private DoePageControl pagePeriods;
      private SplitContainerControl splitContainerControlPeriods;
      private SimpleButton btnPeriodRemove;
      private SimpleButton btnPeriodAdd;
      private GridControl gridControlPeriods;
      private GridView gridViewPeriods;
      private GridColumn gridColumnName;
      private GridColumn gridColumnBeginColumn;
      private GridColumn gridColumnEndColumn;
      private LivePropertyGrid propertyGridPeriod;
      private DoePageControl pageHashDataOrg;
      private TextEdit textEditHashSpace;
      private SimpleButton simpleButtonRemoveCol;
      private SimpleButton simpleButtonAddCol;
      private ListBoxControl listBoxControlAvailableCols;
      private LabelControl labelControlHashSpace;
      private LabelControl labelControlAvailableCols;
      private PanelControl panelControlAvailableCols;
      private GroupControl groupControlHashColumnsSplit;
      private PanelControl panelControlColsInHash;
      private ListBoxControl listBoxControlColsInHash;
      private SimpleButton simpleButtonUp;
      private LabelControl labelControlColsInHash;
      private SimpleButton simpleButtonDown;
      private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter2;
      private PanelControl panelControl3;
      private PanelControl panelControl1;
      private PanelControl panelControl2;
      private RepositoryItemImageComboBox repositoryComboBoxDataType;

      /// <summary>
      /// DB2DoeFormController casted object of the base.Controller property.
      /// </summary>
      private DB2DoeFormController Controller {
         // The cast throws InvalidCastException if base.Controller holds a non-null object of
         // another type, so the controller must be created by InitController before this is read.
         get { return (DB2DoeFormController)base.Controller; }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="TableEditorZOS"/> class.
      /// </summary>
      public TableEditorZOS()
         : base() {
         InitializeComponent();
         DatabaseType = "Table";
         m_slRenamedColumns = null;
         m_origpartcount = 0;          // count of separate partition retrieved from server
         _availableColsForHashKey = new BindingList<string>();
         _hashKeyCols = new BindingList<string>();
         // Ties the controller to TableTrl and the Table object kind;
         // MapOriginalCnsObjectToControls later asks this controller for the original node.
         InitController(typeof(TableTrl), SQLObject.Table);
         repositoryComboBoxDataType.EditValueChanged += repositoryComboBoxDataType_EditValueChanged;
      }
      
      /// <summary>
      /// Does nothing when the clicked item has no action entry or no selected objects. One
      /// selected object opens this editor through Alter; two or more, say three tables, go to
      /// TableEditorZOSMulti instead.
      /// </summary>
      public static void AlterTable(object sender, ItemClickEventArgs e) {
         UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(e.Item);
         if (uiActionEntry != null) {
            ITrl[] dataTrls = uiActionEntry.UIInvocationPoint.GetDataTrls();
            if (dataTrls.Length == 0) {
               return;
            }
            if (dataTrls.Length == 1) {
               Alter(sender, e);
            }
            else {
               TableEditorZOSMulti.AlterTable(sender, e);
            }
         }
      }

      /// <summary>
      /// With zero or one selected object the item is enabled. With more, it is enabled only when
      /// IsValidFreeware returns false for the connection. If there is no action entry, Enabled is
      /// left unchanged.
      /// </summary>
      public static void CheckAlterTableEnabled(BarItem item) {
         UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(item);
         if (uiActionEntry != null) {
            ITrl[] dataTrls = uiActionEntry.UIInvocationPoint.GetDataTrls();
            if (dataTrls.Length <= 1) {
               item.Enabled = true;
            }
            else {
               // Only the first selected object's connection is checked, even when several are
               // selected.
               item.Enabled = !MapValidation.IsValidFreeware(dataTrls[0].Connection);
            }
         }
      }

      internal override void MapOriginalCnsObjectToControls() {
         CNS2Table_ZOS originalNode = Controller.GetOriginalNode<CNS2Table_ZOS>();
         // Must be assigned before the lines below, because the page visibility checks, the
         // property grid and RegisterObject all read _tableProps.
         _tableProps = new TablePropertiesZOS(Connection, IsAlter, this);
         if (originalNode.ParentDatabase != null) {
            // The parent database's dataset templates are appended to the node's own collection
            // before SetTableInfo receives the node. This is skipped when the node has no parent
            // database.
            foreach (ICNSNode datasetTemplate in originalNode.ParentDatabase.DatasetsTemplates) {
               originalNode.DatasetsTemplates.Add(datasetTemplate);
            }
         }
         SetTableInfo(originalNode);
         // A grid with zero rows has no row 0, so focus is set only when at least one row exists.
         if (gridviewColumns.RowCount > 0) {
            gridviewColumns.FocusedRowHandle = 0;
         }
         // Focus is moved only when the name box can take it; an unfocusable control would not
         // accept it.
         if (tbName.CanFocus) {
            tbName.Focus();
         }
         // The partition page shows only for a partitioned table that is not partitioned by size.
         // A partition-by-size table, for example, keeps the page hidden.
         pagePartitions.ShowPage = (_tableProps.IsPartitioned) && (!_tableProps.IsPartitionedBySize);
         partitionControl.ObjectType = ObjectType.Table;
         propertyGrid.SelectedObject = _tableProps;
         RegisterObject(_tableProps);

         if (IsAlter) {
            if (DB2Settings.Instance.AdvancedAlterPreserveData) {
               ShowUseTempTablesButton = true;
            }

            // If the dataset template for the configured preserve-data method is installed, the
            // user's temp-table setting is used. Otherwise temp tables are forced on and the
            // button stays disabled.
            if (((DB2ToadConnection)Connection).DatasetTemplateInstall(DB2Settings.Instance.PreserveDataMethod)) {
               UseTempTables = DB2Settings.Instance.ZOSSettings.AllUtilSettings.UseTempTables;
            }
            else {
               UseTempTables = true;
               EnableUseTempTablesButton = false;
               AlwaysDisableTempTablesButton = true; // prevent button from being enabled by user clicks on forms
            }
            // Partition row focus changes are tracked only in alter mode, where partitions fetched
            // from the server exist.
            partitionControl.gridView.FocusedRowChanged += gridView_FocusedRowChanged;
         }
         // Even rows get a diagonal gradient from ControlLight to ControlLightLight; UseBackColor
         // must be true or the grid ignores these colors.
         gridviewColumns.Appearance.EvenRow.BackColor = SystemColors.ControlLight;
         gridviewColumns.Appearance.EvenRow.BackColor2 = SystemColors.ControlLightLight;
         gridviewColumns.Appearance.EvenRow.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
         gridviewColumns.Appearance.EvenRow.Options.UseBackColor = true;
         
         // Handle Periods
         pagePeriods.ShowPage = _tableProps.IsTemporal;

         // Handle Hash Data Organized Table
         pageHashDataOrg.ShowPage = _tableProps.IsHashOrganized;

         // The periods grid is bound even when the period page is hidden, so it always shows
         // _tableProps.Periods.
         gridControlPeriods.DataSource = _tableProps.Periods;
         DisablePeriodButtons();
         // Only a plain create, neither alter nor create-like, starts with one column; alter and
         // create-like forms keep the columns they loaded.
         if (!IsAlter && !IsCreateLike) {
            // By default, create a column when showing the create dialog.
            AddColumn();
         }
      }
   }
}
