/*
 * Edits an existing synonym. Initialize parses the form's Trl into an original property set and a
 * cloned working copy, which the property grid edits. The Find button searches for database
 * objects using the working copy's criteria and binds the results to a read-only grid. Focusing a
 * grid row writes that object's name and type into the working copy, and changing the object
 * schema clears them. GetScript compares the two copies and either emits a CREATE OR REPLACE
 * SYNONYM script with notification info or reports a missing object name, so Initialize must run
 * before Find or GetScript.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Grid;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Synonyms;

namespace Quest.Toad.Oracle.Doe.Synonyms {
    public sealed class SynonymEditForm : BaseDoeForm {
        #region Fields
        private DoePageControl doePageSynonym;
        private DevExpress.XtraEditors.SimpleButton btnFind;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid propertyGridObjectSearch;
        private ToadGridControl gridObjects;
        private DevExpress.XtraEditors.PanelControl pnlPropGrid;
        private DevExpress.XtraEditors.PanelControl pnlObjectsList;
        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter;
        /// <summary>
        /// Holds the table currently bound to gridObjects, which is replaced on every load.
        /// </summary>
        private FastTable _objectsList;
        /// <summary>
        /// Snapshot taken in Initialize and never edited, so GetScript can compare it against the
        /// working copy.
        /// </summary>
        private AlterSynonymProperties _origSynonymsProperties;
        /// <summary>
        /// Working copy edited through the property grid and by row selection, and the source of
        /// every generated script.
        /// </summary>
        private AlterSynonymProperties _newSynonymsProperties;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SynonymEditForm"/>.
        /// </summary>
        public SynonymEditForm() {
            InitializeComponent();
            SetObjectsGridControlVisualSettings();
        }
        #endregion

        #region Protected
        /// <summary>
        /// Connections are matched by reference, so a Trl from a different connection object to the
        /// same database is rejected.
        /// </summary>
        protected override bool HandleType(ITrl trl) {
            return(ReferenceEquals(trl.Connection, Connection) && (trl is SynonymTrl));
        }

        protected override void Initialize() {
            _origSynonymsProperties = new AlterSynonymProperties(Connection);

            var trlParser = new TrlParser(Trl);
            // A synonym counts as public only when the parsed schema is exactly "PUBLIC"; this is
            // a case-sensitive comparison.
            _origSynonymsProperties.IsPublic = trlParser.Schema == "PUBLIC";
            _origSynonymsProperties.SynonymSchema = DoeUtils.CreateSchemaTrl(Trl, trlParser.Schema);
            _origSynonymsProperties.SynonymName = DoeUtils.QuoteSql(trlParser.DatabaseObject);
            // The first two Extra entries are read as the target object's schema and name.
            _origSynonymsProperties.ObjectSchema = DoeUtils.CreateSchemaTrl(Trl, trlParser.Extra[0]);
            // The object name is kept unquoted here and quoted later in CreateAlterScript, whereas
            // SynonymName is quoted now.
            _origSynonymsProperties.CurrentObjectName = trlParser.Extra[1];
            _origSynonymsProperties.ObjectTypeString = SynonymUtils.GetObjectType(trlParser.Extra[0],
                trlParser.Extra[1], Trl, Connection, true);

            // The schema-changed handler below is attached only to this clone, so the original
            // stays inert.
            _newSynonymsProperties = (AlterSynonymProperties) _origSynonymsProperties.Clone();

            DatabaseObject = trlParser.DatabaseObject;
            DatabaseType = ToadObjectType.Synonym.ToString();

            propertyGridObjectSearch.SelectedObject = _newSynonymsProperties;
            _newSynonymsProperties.ObjectSchemaChanged += ObjectShemaChangedEventHandler;

            collapsibleSplitter.BackColor = pnlObjectsList.BackColor;
        }
        #endregion

        #region Public
        /// <summary>
        /// An empty result first gets a placeholder row added to the caller's table itself; the
        /// result of Copy is then sorted by Object and bound.
        /// </summary>
        public void LoadDataBaseObjects(FastTable objectsList) {
            CheckIfNoObjectsFound(ref objectsList);
	        _objectsList = objectsList.Copy();
            _objectsList.SortColumn = _objectsList.Columns["Object"];
            gridObjects.DataSource = _objectsList;
        }

        public override ScriptInfo GetScript() {
            var result = new ScriptInfo();
            if (_origSynonymsProperties == _newSynonymsProperties) {
                return result;
            }

            // This is reached, for example, after Find clears the name and no row is then focused.
            // The error points the user at CurrentObjectName on the synonym page.
            if (String.IsNullOrEmpty(_newSynonymsProperties.CurrentObjectName)) {
                result.Errors.Add(new ScriptError(Global.GetString("Missing object name"),
                    Global.GetString("You must specify object name"), doePageSynonym,
                    propertyGridObjectSearch, "CurrentObjectName"));
            }
            else {
                // The notification describes the new synonym and its target as Modified, and the
                // alter script is appended to it.
                var ni = SynonymUtils.CreateSynonymNotificationInfo(Connection, ObjectActivity.Modified,
                    _newSynonymsProperties.SynonymSchema.Name, _newSynonymsProperties.SynonymName,
                    _newSynonymsProperties.IsPublic, _newSynonymsProperties.ObjectSchema.Name,
                    _newSynonymsProperties.CurrentObjectName);
                ni.Append(CreateAlterScript());
                result.NotificationInfo.Add(ni);
            }

            return result;
        }
        #endregion

        #region Private
        /// <summary>
        /// Builds three bound columns whose field names must match the FastTable columns: Owner,
        /// Object and ObjectType. Only Object is visible. This runs from the constructor after
        /// InitializeComponent, because it needs the grid's MainView.
        /// </summary>
        private void SetObjectsGridControlVisualSettings() {
            var gridView = (GridView) gridObjects.GridControl.MainView;
            gridView.Columns.Clear();
            gridView.Columns.AddRange(new[] {
                new DevExpress.XtraGrid.Columns.GridColumn(),
                new DevExpress.XtraGrid.Columns.GridColumn(),
                new DevExpress.XtraGrid.Columns.GridColumn()
            });

            var gc = gridView.Columns[0];
            SetColumnOptions(gc, "Owner", "Owner", 0, false, true);
            gc.Visible = false;

            gc = gridView.Columns[1];
            SetColumnOptions(gc, "Object", "Available Objects", 1, false, true);

            gc = gridView.Columns[2];
            SetColumnOptions(gc, "ObjectType", "Object Type", 2, false, true);
            gc.Visible = false;

            gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsView.ShowIndicator = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsSelection.InvertSelection = true;
            gridView.OptionsNavigation.AutoFocusNewRow = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            gridView.FocusRectStyle = DrawFocusRectStyle.None;

            // Focusing a row is the only way a found object reaches the working copy.
            gridView.FocusedRowChanged += gridObjectsViewFocusedRowChanged;
        }

        private static void SetColumnOptions(DevExpress.XtraGrid.Columns.GridColumn gc, string fieldName,
                                      string caption, int visibleIndex, bool allowEdit, bool readOnly) {
            gc.UnboundType = DevExpress.Data.UnboundColumnType.Bound;
            gc.FieldName = fieldName;
            gc.Caption = caption;
            gc.VisibleIndex = visibleIndex;
            gc.OptionsColumn.AllowEdit = allowEdit;
            gc.OptionsColumn.ReadOnly = readOnly;
            gc.OptionsColumn.AllowSize = true;
            gc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            gc.OptionsFilter.AllowAutoFilter = false;
            gc.OptionsFilter.AllowFilter = false;
        }

        private void ChangeCurrentDataBaseObject(int rowHandle) {
            var currentRow = ToadGridControl.GetFastRow(gridObjects.GridView, rowHandle);
            // Only rows with a non-empty first column (Owner) are applied. That excludes the "No
            // available objects" placeholder, whose Object text is not an object
            // name.
            if (currentRow != null && !String.IsNullOrEmpty(currentRow[0].ToString())) {
                // Both casts assume the Object and ObjectType cells hold strings.
                _newSynonymsProperties.SetCurrentObjectName((string) currentRow["Object"]);
                _newSynonymsProperties.ObjectTypeString = (string) currentRow["ObjectType"];
            }
        }

        /// <summary>
        /// The placeholder row has an empty Owner and type, so ChangeCurrentDataBaseObject ignores
        /// it. The method returns false only when that row was added.
        /// </summary>
        private bool CheckIfNoObjectsFound(ref FastTable objectsList) {
            var noAvailableMessage = Global.GetString("No available objects");
            var result = true;

            if (objectsList.Rows.Count == 0) {
                objectsList.AddRowAccepted(new object[] {"", noAvailableMessage, ""});
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Public synonyms get no owner prefix. A public synonym yields "CREATE OR REPLACE PUBLIC
        /// SYNONYM &lt;name&gt; FOR &lt;objschema&gt;.&lt;object&gt;;", and a non-public one yields
        /// "CREATE OR REPLACE SYNONYM &lt;owner&gt;.&lt;name&gt; FOR
        /// &lt;objschema&gt;.&lt;object&gt;;".
        /// </summary>
        private string CreateAlterScript() {
            var sb = new StringBuilder("CREATE OR REPLACE ");

            if (_newSynonymsProperties.IsPublic) {
                sb.Append("PUBLIC ").Append("SYNONYM ");
            }
            else {
                sb.Append("SYNONYM ")
                    .Append(DoeUtils.SchemaName(_newSynonymsProperties.SynonymSchema))
                    .Append(".");
            }

            sb.Append(_newSynonymsProperties.SynonymName);
            sb.Append(" FOR ")
                .Append(DoeUtils.SchemaName(_newSynonymsProperties.ObjectSchema))
                .Append(".");
            sb.Append(DoeUtils.QuoteSql(_newSynonymsProperties.CurrentObjectName)).Append(";");

            return sb.ToString();
        }
        #endregion

        #region Events
        private void btnFind_Click(object sender, EventArgs e) {
            var oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            // The previous selection is cleared before searching, so a stale object name cannot
            // survive a new search.
            _newSynonymsProperties.CurrentObjectName = string.Empty;

            propertyGridObjectSearch.Refresh();

            // The search criteria come from the working copy as currently edited in the property
            // grid.
            var objectsList = SynonymUtils.FindDataBaseObjects(_newSynonymsProperties, Trl, Connection);

            LoadDataBaseObjects(objectsList);

            propertyGridObjectSearch.Focus();
            this.Cursor = oldCursor;
        }

        private void gridObjectsViewFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e) {
            // A focus change with no selected row leaves the working copy untouched.
            if (gridObjects.GridView.SelectedRowsCount > 0) {
                ChangeCurrentDataBaseObject(e.FocusedRowHandle);
            }
        }

        private void ObjectShemaChangedEventHandler(object sender, EventArgs e) {
            // A schema change invalidates the chosen object, so GetScript reports a missing name
            // until a new row is focused.
            _newSynonymsProperties.CurrentObjectName = _newSynonymsProperties.ObjectTypeString = string.Empty;
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if (disposing && (components != null)) {
				components.Dispose();
			}
            base.Dispose(disposing);
        }
        #endregion

		/// <summary>
		/// Lays out the synonym page: the objects grid fills one panel, and a collapsible splitter
		/// can hide the panel holding the Find button and the search property grid.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynonymEditForm));
            this.doePageSynonym = new DoePageControl();
            this.pnlObjectsList = new DevExpress.XtraEditors.PanelControl();
            this.gridObjects = new ToadGridControl();
            this.collapsibleSplitter = new NJFLib.Controls.CollapsibleSplitter();
            this.pnlPropGrid = new DevExpress.XtraEditors.PanelControl();
            this.btnFind = new DevExpress.XtraEditors.SimpleButton();
            this.propertyGridObjectSearch = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageSynonym.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlObjectsList)).BeginInit();
            this.pnlObjectsList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlPropGrid)).BeginInit();
            this.pnlPropGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageSynonym
            // 
            this.doePageSynonym.Controls.Add(this.pnlObjectsList);
            this.doePageSynonym.Controls.Add(this.collapsibleSplitter);
            this.doePageSynonym.Controls.Add(this.pnlPropGrid);
            this.doePageSynonym.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageSynonym, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageSynonym, "");
            this.doePageSynonym.ImageIndex = 44;
            resources.ApplyResources(this.doePageSynonym, "doePageSynonym");
            this.doePageSynonym.Name = "doePageSynonym";
            this.doePageSynonym.ShowLabel = false;
            this.doePageSynonym.ShowPage = true;
            // 
            // pnlObjectsList
            // 
            this.pnlObjectsList.Controls.Add(this.gridObjects);
            resources.ApplyResources(this.pnlObjectsList, "pnlObjectsList");
            this.helpTopicProvider.SetHelpFile(this.pnlObjectsList, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlObjectsList, "");
            this.pnlObjectsList.Name = "pnlObjectsList";
            this.pnlObjectsList.TabStop = true;
            // 
            // gridObjects
            // 
            this.gridObjects.AllowCardView = false;
            this.gridObjects.AllowDeleteRow = false;
            this.gridObjects.AllowFilter = Quest.Toad.Grid.SettingOverride.False;
            this.gridObjects.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.AllowGridView = true;
            this.gridObjects.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.AllowInsertRow = false;
            this.gridObjects.AllowOpenAsChart = false;
            this.gridObjects.AllowOpenInPivotGrid = false;
            this.gridObjects.AllowOpenInReportDesigner = false;
            this.gridObjects.AllowOpenInTableBrowser = false;
            this.gridObjects.AllowSaveToXSD = true;
            this.gridObjects.AllowSort = Quest.Toad.Grid.SettingOverride.Unspecified;
            this.gridObjects.AutoBestFit = Quest.Toad.Grid.SettingOverride.False;
            this.gridObjects.AutoPopulateColumns = true;
            this.gridObjects.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridObjects.ColumnAutoWidth = true;
            this.gridObjects.Connection = null;
            this.gridObjects.DataSource = null;
            this.gridObjects.DefaultSchema = null;
            this.gridObjects.DisposeOldSource = true;
            resources.ApplyResources(this.gridObjects, "gridObjects");
            this.gridObjects.Editable = false;
            this.gridObjects.ForceReadAll = false;
            this.gridObjects.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridObjects, "");
            this.helpTopicProvider.SetHelpTopic(this.gridObjects, "");
            this.gridObjects.Name = "gridObjects";
            this.gridObjects.ShowContextMenu = false;
            this.gridObjects.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
            this.gridObjects.ShowNavigatorPanelEditButtons = false;
            this.gridObjects.UseEmbeddedNavigator = false;
            // 
            // collapsibleSplitter
            // 
            this.collapsibleSplitter.AnimationDelay = 20;
            this.collapsibleSplitter.AnimationStep = 20;
            this.collapsibleSplitter.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter.ControlToHide = this.pnlPropGrid;
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            this.collapsibleSplitter.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            this.collapsibleSplitter.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter.Name = "collapsibleSplitter";
            this.collapsibleSplitter.UseAnimations = false;
            this.collapsibleSplitter.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // pnlPropGrid
            // 
            this.pnlPropGrid.Controls.Add(this.btnFind);
            this.pnlPropGrid.Controls.Add(this.propertyGridObjectSearch);
            resources.ApplyResources(this.pnlPropGrid, "pnlPropGrid");
            this.helpTopicProvider.SetHelpFile(this.pnlPropGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlPropGrid, "");
            this.pnlPropGrid.Name = "pnlPropGrid";
            this.pnlPropGrid.TabStop = true;
            // 
            // btnFind
            // 
            resources.ApplyResources(this.btnFind, "btnFind");
            this.helpTopicProvider.SetHelpFile(this.btnFind, "");
            this.helpTopicProvider.SetHelpTopic(this.btnFind, "");
            this.btnFind.Name = "btnFind";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // propertyGridObjectSearch
            // 
            resources.ApplyResources(this.propertyGridObjectSearch, "propertyGridObjectSearch");
            this.helpTopicProvider.SetHelpFile(this.propertyGridObjectSearch, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridObjectSearch, "");
            this.propertyGridObjectSearch.Name = "propertyGridObjectSearch";
            this.propertyGridObjectSearch.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridObjectSearch.ToolbarVisible = false;
            // 
            // SynonymEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageSynonym);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "SynonymEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageSynonym});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageSynonym, 0);
            this.doePageSynonym.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlObjectsList)).EndInit();
            this.pnlObjectsList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlPropGrid)).EndInit();
            this.pnlPropGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
    }
}
