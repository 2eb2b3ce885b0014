/*
 * Two grids form an editor for picking objects and turning them into synonyms to create. Objects
 * on the left live in `_objectsList` and synonyms on the right live in `_synonymsList`. Add moves
 * the selected objects into synonym rows and deletes them from the object grid. Remove drops a
 * synonym and returns its object to the left list only when it belongs to the loaded schema. Every
 * move raises the two quantity events, and the control's own handlers use them to enable or
 * disable the Add and Remove buttons. `LoadDataBaseObjects` filters out objects that already have
 * a synonym here, and a placeholder row with an empty Owner marks an empty object list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Util;



namespace Quest.Toad.Oracle.Doe.Synonyms
{
    public sealed partial class SynonymAddEditControl : BaseUserControl
    {
        /// <summary>
        /// Columns are SynonymName, Object, MakePublic, ObjectType, Owner. This table stays bound
        /// to `gridSynonyms` for the control's lifetime; only `_objectsList` is replaced, by
        /// `LoadDataBaseObjects`.
        /// </summary>
        private FastTable _synonymsList;
        private FastTable _objectsList;

        /// <summary>
        /// Keys into the inherited `Events` list; only their object identity matters, so each event
        /// needs its own instance.
        /// </summary>
        private static readonly object synonymsQuantityChangedEvent = new object();
        private static readonly object objectQuantityChangedEvent = new object();

        /// <summary>
        /// Raised after Add and Remove with a null `EventArgs`, so subscribers must not dereference
        /// `e`.
        /// </summary>
        public event SynonymsQuauntityChangedEventDelegate SynonymsQuantityChanged
        {
            add { Events.AddHandler(synonymsQuantityChangedEvent, value); }
            remove { Events.RemoveHandler(synonymsQuantityChangedEvent, value); }
        }
        public event EventHandler ObjectQuantityChanged
        {
            add { Events.AddHandler(objectQuantityChangedEvent,value);}
            remove { Events.RemoveHandler(objectQuantityChangedEvent,value);}
        }

        /// <summary>
        /// `_objectsSchema` holds the owner of the currently loaded objects, taken from the loaded
        /// table's `TableName`. It filters synonyms in `CheckForExistingObjects` and decides
        /// whether `RemoveSynonym` returns an object to the list.
        /// </summary>
        private string _synonymsSchema = string.Empty;
        private string _objectsSchema = string.Empty;

        /// <summary>
        /// Order matters: `InitializeComponent` creates the grids, the tables are bound next, and
        /// the column setup runs after binding. The setup methods also subscribe the button-state
        /// handlers, so the buttons keep their designer state until the first quantity event fires.
        /// </summary>
        public SynonymAddEditControl()
        {
            InitializeComponent();
            SetGridsDataSources();
            SetObjectsGridControlVisualSettings();
            SetSynonymsGridControlVisualSettings();
        }

        #region :::: privat methods ::::

        /// <summary>
        /// Column names here must match the `FieldName` values given in the two visual-settings
        /// methods, or the bound grid columns show nothing.
        /// </summary>
        private void SetGridsDataSources()
        {
            _synonymsList = new FastTable();
            _synonymsList.Columns.AddRange(new FastColumn[]
                                          {
                                              new FastColumn("SynonymName", typeof(string)), 
                                              new FastColumn("Object", typeof(string)), 
                                              new FastColumn("MakePublic", typeof(bool)), 
                                              new FastColumn("ObjectType", typeof(string)), 
                                              new FastColumn("Owner", typeof(string))
                                          });
            _objectsList = new FastTable();
            _objectsList.Columns.AddRange(new FastColumn[]
                                         {
                                             new FastColumn("Owner", typeof(string)),
                                             new FastColumn("Object", typeof(string)),
                                             new FastColumn("ObjectType", typeof(string))
                                         });
            _objectsList.SortColumn = _objectsList.Columns["Object"];

            gridSynonyms.DataSource = _synonymsList;
            gridObjects.DataSource = _objectsList;
        }

        /// <summary>
        /// The object grid binds Owner, Object and ObjectType but shows only the Object column.
        /// Cell-select multi-selection lets `CreateSynonyms` add several objects at once.
        /// </summary>
        private void SetObjectsGridControlVisualSettings()
        {
            var gv = (GridView)gridObjects.GridControl.MainView;

            gv.Columns.Clear();
            gv.Columns.AddRange(new GridColumn[] { new GridColumn(), new GridColumn(), new GridColumn() });

            GridColumn gc = gv.Columns[0];
            SetColumnOptions(gc, "Owner", "Owner", 0, false, true);
            gc.Visible = false;

            gc = gv.Columns[1];
            SetColumnOptions(gc, "Object", "Available Objects", 1, false,true);

            gc=gv.Columns[2];
            SetColumnOptions(gc, "ObjectType", "Object Type", 2, false, true);
            gc.Visible = false;

            gv.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gv.OptionsView.ShowIndicator = false;

            gv.OptionsSelection.MultiSelectMode= DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CellSelect;
            gv.OptionsSelection.EnableAppearanceFocusedCell = true;
            
            gv.OptionsCustomization.AllowColumnMoving = false;
            gv.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;

            ObjectQuantityChanged += this.ObjectQuantityChangedEventHandler;
        }

        /// <summary>
        /// Only SynonymName and MakePublic are editable. `gridSynonyms_Leave` relies on their
        /// absolute column indexes (0 and 2) being fixed by the `AddRange` order here. Single
        /// selection matches `RemoveSynonym`, which handles one selected row.
        /// </summary>
        private void SetSynonymsGridControlVisualSettings()
        {
           var gv = (GridView)gridSynonyms.GridControl.MainView;
            gv.Columns.Clear();
            gv.Columns.AddRange(new GridColumn[] {new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn(), new GridColumn()});

            GridColumn gc = gv.Columns[0];
            SetColumnOptions(gc, "SynonymName", "Synonym Name", 0, true, false);

            gc = gv.Columns[1];
            SetColumnOptions(gc, "Object", "Object", 1, false, true);

            gc = gv.Columns[2];
            SetColumnOptions(gc, "MakePublic", "Make Public", 2, true, false);

            gc = gv.Columns[3];
            SetColumnOptions(gc, "ObjectType", "Object Type", 3, false, true);

            gc = gv.Columns[4];
            SetColumnOptions(gc, "Owner", "Owner", 4, false, true);

            gv.OptionsView.ShowFooter = false;
            gv.OptionsSelection.MultiSelect = false;
            gv.OptionsCustomization.AllowColumnMoving = false;
            gv.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;

            this.SynonymsQuantityChanged += this.SynonymsQuantityChangedEventHandler;
        }

        /// <summary>
        /// Each column binds to a table field, and sorting, grouping, merging and filtering are
        /// switched off per column. Editability comes from the caller: `allowEdit` and `readOnly`
        /// are passed together as opposites.
        /// </summary>
        private static void SetColumnOptions(GridColumn gc, string fieldName, string caption, int visibleIndex, bool allowEdit, bool readOnly)
        {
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

        #endregion


        #region :::: public methods ::::

        /// <summary>
        /// Load oracle db object to be controlled by synonym.
        /// </summary>
        public void LoadDataBaseObjects(FastTable objectsList, string objectsTypes)
        {
            // `TableName` carries the owner schema of the objects. It must be stored before
            // `CheckForExistingObjects`, which filters by it.
            this._objectsSchema = objectsList.TableName;
            
            this.CheckForExistingObjects(objectsTypes, ref objectsList);
            this.CheckIfNoObjectsFound(ref objectsList);
            
            // The grid's `DataSource` is cleared and then set so it binds to the new table. The
            // event that follows lets `ObjectQuantityChangedEventHandler` re-check the Add button,
            // including the placeholder case.
            this._objectsList = objectsList.Copy();
            this.gridObjects.DataSource = null;
            this.gridObjects.DataSource = _objectsList;
            EventHandler handler = (EventHandler)Events[objectQuantityChangedEvent];
            if (handler != null) { handler(this, null); }

        }

        /// <summary>
        /// Edits the incoming table in place, removing each object that already has a synonym row
        /// with the same Object, ObjectType and schema. For example, with synonym rows (EMP, TABLE,
        /// HR) and (DEPT, VIEW, SCOTT), a load for HR with types "TABLE" removes only EMP. Returns
        /// at once when there are no synonyms.
        /// </summary>
        private void CheckForExistingObjects(string objectsTypes, ref FastTable objectsList)
        {
            if (_synonymsList.Rows.Count == 0)
                return;

            var expressionForSelect = CreateExpressionForSelect(objectsTypes, _objectsSchema);

            var items = new FastView(this._synonymsList, new FastViewExpression(expressionForSelect));
            foreach (FastRow row in items)
            {
                // The view is used only as a presence test; the loop below then removes the first
                // row matching both Object and ObjectType, one row per synonym.
                var expression= string.Format("Object = '{0}' AND ObjectType= '{1}'",(string)row["Object"],(string)row["ObjectType"]);
                var itemsInCurList = new FastView(objectsList, new FastViewExpression(expression));

                if (itemsInCurList.Rows.Count > 0)
                {
                    for (var j = 0; j < objectsList.Rows.Count; j++)
                    {
                        if (objectsList.Rows[j]["Object"].ToString() == (string)row["Object"] && objectsList.Rows[j]["ObjectType"].ToString() == (string)row["ObjectType"])
                        {
                            objectsList.Rows.RemoveAt(j);
                            break;
                        }
                    }
                }
            }
            objectsList.AcceptChanges();
        }

        /// <summary>
        /// The placeholder row holds an empty Owner and ObjectType and the localized message in
        /// Object. `RemoveSynonym` and `ObjectQuantityChangedEventHandler` recognise it by its
        /// empty first column.
        /// </summary>
        private void CheckIfNoObjectsFound(ref FastTable objectsList)
        {
            if (objectsList.Rows.Count == 0)
            {
                var message = Global.GetString("No available objects");
                objectsList.AddRowAccepted(new object[] {"", message, ""});
                objectsList.AcceptChanges();
            }
        }

        /// <summary>
        /// Builds a filter over the comma-separated types. "TABLE" with HR gives "ObjectType =
        /// 'TABLE' AND Owner = 'HR'". "TABLE,VIEW" gives two parenthesised terms joined by OR, and
        /// TrimEnd strips the characters 'O', 'R' and space from the end back to the closing
        /// parenthesis.
        /// </summary>
        private string CreateExpressionForSelect(string objectsTypes, string schema)
        {
            var expressionTokens = objectsTypes.Split(',');            
            
            if (expressionTokens.Length == 1)           
                return string.Format("ObjectType = '{0}' AND Owner = '{1}'", expressionTokens[0], schema);            
            var expression = new StringBuilder(100);            
            for (int i = 0; i < expressionTokens.Length; i++)            
                expression.Append(string.Format("(ObjectType = '{0}' AND Owner = '{1}') OR ", expressionTokens[i], schema));                                    
            return expression.ToString().TrimEnd("OR ".ToCharArray());            
        }

        private void btnAddSyn_Click(object sender, EventArgs e)
        {
            this.CreateSynonyms();
        }        

        /// <summary>
        /// On leaving the grid, writes the pending editor value into the focused row, because the
        /// edit may not yet be posted. SynonymName is written only when it differs ignoring case,
        /// so a case-only change is not written here. For MakePublic, the editor text
        /// ("True"/"False") is compared with the stored bool and the value is toggled when they
        /// differ. Any exception is ignored, for example a null `EditingValue` when no editor is
        /// open.
        /// </summary>
        private void gridSynonyms_Leave(object sender, EventArgs e)
        {
            var grid = sender as ToadGridControl;
            if (grid != null)
            {
                try
                {
                    var enteredValue = grid.CurrentView.EditingValue.ToString();
                    int currentColumnIndex = grid.CurrentView.FocusedColumn.AbsoluteIndex;

                    if (currentColumnIndex == 0) // синоним
                    {
                        var row = (FastRow)grid.CurrentView.GetRow(grid.CurrentView.FocusedRowHandle);
                        if (!enteredValue.Equals(row["SynonymName"].ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            row["SynonymName"] = enteredValue;
                        }                                                
                    }
                    else if (currentColumnIndex == 2) // публичный
                    {
                        var row = (FastRow)grid.CurrentView.GetRow(grid.CurrentView.FocusedRowHandle);
                        var boolValue = ((bool)row["MakePublic"]).ToString();
                        if (!enteredValue.Equals(boolValue, StringComparison.InvariantCultureIgnoreCase))
                        {
                            row["MakePublic"] = !(bool)row["MakePublic"];
                        }                        
                    }                    
                }
                catch (Exception) {}
            }
        }

        /// <summary>
        /// Synonym rows are built before `DeleteSelectedRows`, because the selected handles point
        /// at the rows being deleted. Both events are raised afterwards so both buttons refresh.
        /// The placeholder row cannot be added through the button, since its presence keeps Add
        /// disabled.
        /// </summary>
        private void CreateSynonyms()
        {
            if (gridObjects.GridView.SelectedRowsCount == 0)
                return;

            var selectedHandles = gridObjects.GridView.GetSelectedRows();

            gridSynonyms.GridView.BeginUpdate();
            for (var i = 0; i < selectedHandles.Length; i++)
            {
                var rowObject = ToadGridControl.GetFastRow((GridView)gridObjects.GridView, selectedHandles[i]);                
                this.AddSynonymRow(rowObject);
            }            
            _synonymsList.AcceptChanges();
            gridSynonyms.GridView.EndUpdate();
                     
            gridObjects.GridView.BeginUpdate();
            gridObjects.GridView.DeleteSelectedRows();
            _objectsList.AcceptChanges();
            gridObjects.GridView.EndUpdate();

            var handler1 = (SynonymsQuauntityChangedEventDelegate)Events[synonymsQuantityChangedEvent];
            if (handler1 != null) { handler1(this, null); }
            var handler2 = (EventHandler)Events[objectQuantityChangedEvent];
            if (handler2 != null) { handler2(this, null); }           
        }

        /// <summary>
        /// Each new synonym defaults to the object's own name and to public.
        /// </summary>
        private void AddSynonymRow(FastRow objectRow)
        {
            var syn = _synonymsList.AddRowEmpty();
            syn["SynonymName"] = objectRow["Object"];
            syn["Object"] = objectRow["Object"];
            syn["MakePublic"] = true;
            syn["ObjectType"] = objectRow["ObjectType"];
            syn["Owner"] = objectRow["Owner"];            
        }

        /// <summary>
        /// Copies the identifying fields back from a synonym so the object can be picked again.
        /// </summary>
        private void AddObjectRow(FastRow synonymRow)
        {
            var row = _objectsList.AddRowEmpty();
            row["Object"] = synonymRow["Object"];
            row["ObjectType"] = synonymRow["ObjectType"];
            row["Owner"] = synonymRow["Owner"];
        }

        private void btnRemoveSyn_Click(object sender, EventArgs e)
        {
            this.RemoveSynonym();
        }

        /// <summary>
        /// Acts only on the first selected row. A placeholder row is cleared first so a returned
        /// object does not sit beside the "no objects" message. The object goes back to the list
        /// only when its owner equals `_objectsSchema` and no row with the same Object and
        /// ObjectType is already there. Otherwise the synonym is simply dropped.
        /// </summary>
        private void RemoveSynonym()
        {
            if (gridSynonyms.GridView.SelectedRowsCount == 0)
                return;

            if (_objectsList.Rows.Count == 1 && string.IsNullOrEmpty(_objectsList.Rows[0][0].ToString()))
            {
                _objectsList.Clear();
            }
                       
            var selectedHandles = gridSynonyms.GridView.GetSelectedRows();
            var synRow = ToadGridControl.GetFastRow((GridView)gridSynonyms.GridView, selectedHandles[0]);

            // For example, with HR loaded, removing a synonym owned by SCOTT drops the synonym but
            // adds no object row.
            var curSchema = (string) synRow["Owner"];
            var addToGrid = false;
            if (_objectsSchema == curSchema)
            {
                var expression = string.Format("Object = '{0}' AND ObjectType = '{1}'", synRow["Object"], synRow["ObjectType"]);
                var itemsInCurList = new FastView(this._objectsList, new FastViewExpression(expression));

                addToGrid = (itemsInCurList.Rows.Count == 0);
            }
            
            if (addToGrid)
            {                                
                this.AddObjectRow(synRow);
                var handler = (EventHandler) Events[objectQuantityChangedEvent];
                if (handler != null)
                { handler(this, null);}                                            
            }

            gridSynonyms.GridView.BeginUpdate();
            _synonymsList.Rows.Remove(synRow);
            gridSynonyms.GridView.EndUpdate();

            // Both events fire at the end even when no object was added, so both buttons are
            // re-evaluated.
            var handler1 = (SynonymsQuauntityChangedEventDelegate)Events[synonymsQuantityChangedEvent];
            if (handler1 != null) { handler1(this, null); }
            var handler2 = (EventHandler)Events[objectQuantityChangedEvent];
            if (handler2 != null) { handler2(this, null); }                                    
        }

        /// <summary>
        /// Add is disabled when the list is empty or holds only the placeholder row, which is one
        /// row with an empty first column.
        /// </summary>
        private void ObjectQuantityChangedEventHandler(object sender, EventArgs e)
        {
            var cnt = _objectsList.Rows.Count;
            var hasObjects = true;
            if (cnt > 0)
            {
                if (cnt == 1 && string.IsNullOrEmpty(_objectsList.Rows[0][0].ToString()))
                    hasObjects = false;
            }
            else
                hasObjects = false;

            btnAddSyn.Enabled = hasObjects;
        }

        /// <summary>
        /// Remove is enabled whenever at least one synonym row exists.
        /// </summary>
        private void SynonymsQuantityChangedEventHandler(SynonymAddEditControl sender, EventArgs e)
        {
            btnRemoveSyn.Enabled = this.SunonymsQuantity > 0;
        }

        #endregion

        #region Wrapper Methodes

        public Color SplitterBackColor
        {
            get { return collapsibleSplitter1.BackColor; }
            set { collapsibleSplitter1.BackColor = value; }
        }

        /// <summary>
        /// Sets the flag on every synonym row inside one update batch of the view. Neither this
        /// method nor `MakeAllPrivate` raises a quantity event, because the row count does not
        /// change.
        /// </summary>
        public void MakeAllPublic()
        {
            gridSynonyms.GridControl.MainView.BeginUpdate();
            foreach (FastRow row in _synonymsList.Rows)
            {
                row["MakePublic"] = true;
            }
            gridSynonyms.GridControl.MainView.EndUpdate();
        }
        public void MakeAllPrivate()
        {
            gridSynonyms.GridControl.MainView.BeginUpdate();
            foreach (FastRow row in _synonymsList.Rows)
            {
                row["MakePublic"] = false;
            }
            gridSynonyms.GridControl.MainView.EndUpdate();
        }
        /// <summary>
        /// Counts every row in `_synonymsList`, including rows whose name or flag was edited.
        /// </summary>
        public int SunonymsQuantity
        {
            get { return _synonymsList.Rows.Count; }
        }

        /// <summary>
        /// Each read commits pending changes on the live table and then returns the result of
        /// `Copy`.
        /// </summary>
        public FastTable SynonymsList
        {
            get
            {
                _synonymsList.AcceptChanges();
                return _synonymsList.Copy();
            }
        }


        #endregion        
    }
}
