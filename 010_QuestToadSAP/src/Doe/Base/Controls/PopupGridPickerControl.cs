/*
 * Provides a drop-down editor whose popup holds a grid of query results. Assigning Sql runs the
 * query at once on a connection chosen from Trl, the global connection or Connection, and binds
 * the reader into the grid using ColumnInfoes. For this reason Trl, Parameters and ColumnInfoes
 * should be set before Sql. A column collection assigned through the ColumnInfoes setter keeps
 * grid columns in step through its insert and remove events. Clicking a row or moving the focus
 * copies the first value of the focused row into the editor's text.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Util;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;

#endregion 

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class PopupGridPickerControl : BaseUserControl
    {
        private IContainer components;
        private PopupContainerEdit popupContainerEdit;
        private GridControl gridControl;
        private GridView gridView;
        private PopupContainerControl popupContainerControl;

        #region Constructor

        public PopupGridPickerControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties

        public GridControl GridControl
        {
            get
            {
                return gridControl;
            }
        }

        private Sql sql;
        public Sql Sql
        {
            get
            {
                return sql;
            }
            set
            {
                // A null value is ignored, so the previous query and the grid contents stay as
                // they were.
                if (value == null)
                    return;
                
                this.sql = value; 

                // At design time the query is stored but not run.
                if (Global.InDesignMode) 
                    return;

                // Without a Trl the global connection is used. With a Trl, its connection is
                // preferred and the control's own Connection is the fallback.
                Quest.Toad.Db.IConnection currentConnection;
                if (this.Trl == null)
                    currentConnection = Global.CurrentConnection;
                else
                    currentConnection = this.Trl.Connection ?? this.Connection;
                // With no usable connection the setter returns quietly and the grid keeps its old
                // rows.
                if (currentConnection == null)
                    return;
                this.Connection = currentConnection;
                // Version picks the SQL text that suits this connection, and Parameters is passed
                // through unchanged, null included.
                IDataReader dataReader = this.Connection.Query(this.Sql.Version(this.Connection, false).Sql, this.Parameters);
                GridBindDatatableUtil.Bind(this.gridControl, this.ColumnInfoes, dataReader);
                dataReader.Close();
                dataReader.Dispose();    
            }
        }

        private Quest.Toad.Trl.ITrl trl;
        public Quest.Toad.Trl.ITrl Trl
        {
            get
            {
                return trl;
            }
            set
            {
                if (value == null)
                    return;

                // Setting Trl also overwrites Connection, using the global connection when the Trl
                // has none. A null Trl is ignored and leaves both Trl and Connection unchanged.
                this.Connection = value.Connection == null ? Global.CurrentConnection : value.Connection;

                this.trl = value;
            }
        }

        private Quest.Toad.Db.IConnection connection;
        public Quest.Toad.Db.IConnection Connection
        {
            get
            {
                return connection;
            }
            set
            {
                connection = value;
            }
        }

        private object[] parameters;
        public object[] Parameters
        {
            get
            {
                return parameters;
            }
            set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// This starting collection has no insert or remove handlers attached. Only a collection
        /// built by the setter turns Add and Remove into grid columns.
        /// </summary>
        private GDColumnInfoCollection columnInfoes = new GDColumnInfoCollection();
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GDColumnInfoCollection ColumnInfoes
        {
            get
            {
                return columnInfoes;
            }
            set 
            {
                // Existing columns are cleared first. Each item is then re-added to a fresh,
                // subscribed collection, so OnInsertComplete rebuilds one grid column per item. A
                // null value leaves an empty collection and no columns.
                gridView.Columns.Clear();

                columnInfoes = new GDColumnInfoCollection();
                columnInfoes.OnInsertCompleteEvent += new GDColumnInfoCollection.CollectionEventHanderDelegate(OnInsertComplete);
                columnInfoes.OnRemoveCompleteEvent += new GDColumnInfoCollection.CollectionEventHanderDelegate(OnRemoveComplete);

                if (value != null)
                {
                    foreach (GDColumnInfo columnInfo in value)
                    {
                        columnInfoes.Add(columnInfo);
                    }
                }

            }
        }

        public GridView GridView
        {
            get
            {
                return gridView;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public PopupContainerEdit PopupContainerEdit
        {
            get
            {
                return popupContainerEdit;
            }
        }
        #endregion 

        #region Event Handler

        /// <summary>
        /// Before the popup opens, its width is matched to the editor's current width so the grid
        /// drops down exactly under it.
        /// </summary>
        private void popupContainerEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            popupContainerControl.Width = popupContainerEdit.Width;
        }
        #endregion 

        #region Private Function

        private void BindingData()
        {
            IDataReader dataReader = this.Connection.Query(GlobalSql.SqlLoginScopes.Version(this.Connection, false).Sql, this.Parameters);
        }
        /// <summary>
        /// The grid column is tagged with its GDColumnInfo so that OnRemoveComplete can find it
        /// again by reference.
        /// </summary>
        private void OnInsertComplete(int index, Object value)
        {
            if (value == null)
                return;

            GDColumnInfo columnInfo = (GDColumnInfo)value;
            if (columnInfo == null)
                return;

            string caption = columnInfo.Caption;
            string fieldName = columnInfo.FieldName;
            string name = columnInfo.Name;
            bool visible = columnInfo.Visible;
            int visibleIndex = columnInfo.VisibleIndex;

            GridColumn gridColumn = new GridColumn();
            gridColumn.Name = name;
            gridColumn.Caption = caption;
            gridColumn.FieldName = fieldName;
            gridColumn.Visible = visible;
            gridColumn.VisibleIndex = visibleIndex;
            gridColumn.Tag = columnInfo;

            gridView.Columns.Add(gridColumn);
        }

        /// <summary>
        /// The match is by reference on the Tag, not by name. The loop stops after the first
        /// removal, because removing an item invalidates the foreach enumerator.
        /// </summary>
        private void OnRemoveComplete(int index, Object value)
        {
            if (value == null)
                return;

            GDColumnInfo columnInfo = (GDColumnInfo)value;
            if (columnInfo == null)
                return;

            GridColumnCollection gridColumns = gridView.Columns;
            foreach (GridColumn gridColumn in gridView.Columns)
            {
                GDColumnInfo inColumnInfo = (GDColumnInfo)gridColumn.Tag;

                if (inColumnInfo == columnInfo)
                {
                    gridColumns.Remove(gridColumn);

                    break;
                }
            }
        }


        #endregion 	

        /// <summary>
        /// Row clicks, cell clicks and focus changes all call the same routine, so the text follows
        /// both mouse and keyboard selection.
        /// </summary>
        private void gridView_RowClick(object sender, RowClickEventArgs e)
        {
            SetPopupContainerEditText();
        }

        private void gridView_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            SetPopupContainerEditText();
        }

        /// <summary>
        /// Runs only for non-negative handles, which are data rows in the grid view. The cast
        /// expects DataRowView rows from the bound table. For example, if the focused row holds
        /// ("PRD", "Production"), the editor text becomes "PRD".
        /// </summary>
        private void SetPopupContainerEditText()
        {
             
                GridView view = (GridView)this.gridControl.MainView;
                int focusRow = view.FocusedRowHandle;

                if (focusRow >= 0)
                {
                    DataRowView o = (DataRowView)view.GetRow(focusRow);
                    if (o != null)
                    {
                        this.PopupContainerEdit.Text = o[0].ToString();
                    }
                }
         
        }

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            SetPopupContainerEditText();
        }

        #region Component Designer generated code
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.popupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).BeginInit();
            this.popupContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEdit
            // 
            this.popupContainerEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.popupContainerEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerEdit, "");
            this.popupContainerEdit.Location = new System.Drawing.Point(0, 0);
            this.popupContainerEdit.Name = "popupContainerEdit";
            this.popupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.popupContainerEdit.Properties.PopupControl = this.popupContainerControl;
            this.popupContainerEdit.Size = new System.Drawing.Size(235, 20);
            this.popupContainerEdit.TabIndex = 0;
            this.popupContainerEdit.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.popupContainerEdit_QueryPopUp);
            // 
            // popupContainerControl
            // 
            this.popupContainerControl.Controls.Add(this.gridControl);
            this.helpTopicProvider.SetHelpFile(this.popupContainerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.popupContainerControl, "");
            this.popupContainerControl.Location = new System.Drawing.Point(3, 22);
            this.popupContainerControl.Name = "popupContainerControl";
            this.popupContainerControl.Size = new System.Drawing.Size(231, 195);
            this.popupContainerControl.TabIndex = 2;
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridControl, "");
            this.helpTopicProvider.SetHelpTopic(this.gridControl, "");
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(231, 195);
            this.gridControl.TabIndex = 1;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.ReadOnly = true;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.gridView_RowClick);
            this.gridView.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView_RowCellClick);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            // 
            // PopupGridPickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerControl);
            this.Controls.Add(this.popupContainerEdit);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PopupGridPickerControl";
            this.Size = new System.Drawing.Size(235, 24);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControl)).EndInit();
            this.popupContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion 
    }
}
