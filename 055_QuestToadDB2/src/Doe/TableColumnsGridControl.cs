/*
 * Shows the columns of a table, a constraint or an index in a five-field grid (order, sort
 * direction, name, data type, nullability) bound to the "Columns" DataTable inside the control's
 * DataSet. Each Retrieve method builds a path from the connection's TypeTrl location plus the
 * encoded schema and object name, gets a FastTable of column rows, clears the DataTable and
 * refills it, numbering Order from 1 and setting every sort value to the text of OrderInd.Asc.
 * Callers then add, find or remove rows by column name, or remove the rows selected in the grid.
 * Mouse handlers keep a drag rectangle, and moving the pressed left button out of it raises
 * StartDragDrop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Trl;
using DorleRia.Schema.DB2.DBModel;
using OrderInd = DorleRia.Schema.DB2.DBModel.CNS2Index.OrderInd;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Data;

namespace Quest.Toad.DB2.Doe 
{

	public sealed partial class TableColumnsGridControl : Quest.Toad.Controls.BaseUserControl 
    {
        #region Private Members

        /// <summary>
        /// Set around the pointer on mouse down and reset to Empty on mouse up; while it is Empty,
        /// MouseMove raises nothing.
        /// </summary>
        private Rectangle dragRectangle = Rectangle.Empty;

        /// <summary>
        /// Static key for the StartDragDrop handler in each instance's Events list; one key serves
        /// every instance, but each instance keeps its own handlers.
        /// </summary>
        private static readonly object startDragDropEvent = new object();

		#endregion

		#region Constructor

		/// <summary> 
        /// Constructor
		/// </summary> 
        public TableColumnsGridControl() 
        {
            InitializeComponent();
		}

		#endregion

        #region Public Interface

        public GridColumn Column 
        {
            // The grid column bound to the "Column" field, which holds the column name.
            get { return colColumn; }
        }

        [Description("Grid Control")]
        public GridControl GridControl 
        {
            get { return gridControl; }
        }

        [Description("Data Table")]
        public DataTable DataTable 
        {
            // dtColumns is the only table added to dsColumns, so this is the same table the other
            // methods look up by the name "Columns".
            get { return dsColumns.Tables[0]; }
        }

        [Description("Grid View")]
        public GridView GridView 
        {
            // The cast uses as, so this is null if the main view is not a GridView;
            // ColumnAutoWidth reads through it without a null check.
            get { return gridControl.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView; }
        }

        [Description("ColumnAutoWidth")]
        public bool ColumnAutoWidth 
        {
            // False by default, so columns keep their own widths instead of being stretched to
            // fill the view.
            get { return GridView.OptionsView.ColumnAutoWidth; }
            set { GridView.OptionsView.ColumnAutoWidth = value; }
        }

        /// <summary>
        /// Retrieve Table columns for dropdown list box
        /// </summary> 
        /// <param name="conn">Database connection</param> 
        /// <param name="tableName">Table name</param> 
        /// <param name="tableSchema">Table owner</param> 
        public void RetrieveColumns(IConnection conn, string tableName, string tableSchema)
        {
            ITrl typeTrl = conn.TypeTrl;

            string trl = typeTrl.Location + "TABLE";
            // Path shape is Location + "TABLE/<schema>/<table>/COLUMNS", with trailing spaces
            // trimmed from both names before encoding.
            trl = trl + "/" + TrlParser.Encode(tableSchema.TrimEnd()) + "/" + TrlParser.Encode(tableName.TrimEnd()) + "/COLUMNS";

            var trlList = TableTrl.TableColumnsTrl(trl, conn, null) as BaseSqlTrl;
            DataTable dt = dsColumns.Tables["Columns"];
            // Clearing first means the grid shows only this table's columns, and the numbering
            // restarts because each Order value is the row count before the add, plus one.
            dt.Clear();

            var faTable = trlList.FastTable;
            // Each source row maps to Order (1, 2, 3 ...), "Asc", row[0] as the name, row[2] as
            // the type and row[3] as nullability; row[1] is not used.
            foreach (Quest.FastData.FastRow row in faTable.Rows)
                dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row[0], row[2], row[3] });
        }

        /// <summary>
        /// Retrieve Table columns for dropdown list box
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="tableName">Table name</param>
        /// <param name="tableSchema">Table schema</param>
        /// <param name="notNullColumn">Display NOT-NULL column only</param>
        public int RetrieveColumns(IConnection conn, string tableName, string tableSchema, bool notNullColumn)
        {
            ITrl typeTrl = conn.TypeTrl;

            string trl = typeTrl.Location + "TABLE";
            trl = trl + "/" + TrlParser.Encode(tableSchema.TrimEnd()) + "/" + TrlParser.Encode(tableName.TrimEnd()) + "/COLUMNS";

            var trlList = TableTrl.TableColumnsTrl(trl, conn, null) as BaseSqlTrl;
            DataTable dt = dsColumns.Tables["Columns"];
            dt.Clear();

            var faTable = trlList.FastTable;
            foreach (Quest.FastData.FastRow row in faTable.Rows)
            {
                if (notNullColumn)
                {
                    // Index 3 must hold a string; the uppercase compare lets "not null" pass and
                    // skips "NULL". Order stays gapless: if 3 of 5 columns pass, they get 1, 2 and
                    // 3.
                    if (((string)row[3]).ToUpperInvariant() == "NOT NULL")
                        dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row[0], row[2], row[3] });
                }
                else
                    dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row[0], row[2], row[3] });
            }
            // Count after filtering, so 0 when no column qualifies.
            return dt.Rows.Count;
        }

        /// <summary>
        /// Populates the DataGrid with a list of a constraint's columns.
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="tableName">Table name</param>
        /// <param name="tableSchema">Table owner</param>
        /// <param name="constraintName">Constraint Name</param>
        /// <param name="constraintType">Constraint type</param>
        public void RetrieveConstraintColumns(IConnection conn, string tableName, string tableSchema, string constraintName, string constraintType)
        {
            ITrl typeTrl = conn.TypeTrl;

            string trl = typeTrl.Location + "TABLE";
            // Constraint path: Location +
            // "TABLE/<schema>/<table>/CONSTRAINT/<constraint>/COLUMNS".
            trl = trl + "/" + TrlParser.Encode(tableSchema.TrimEnd()) + "/" + TrlParser.Encode(tableName.TrimEnd()) + 
                "/CONSTRAINT/" + TrlParser.Encode(constraintName.TrimEnd()) + "/COLUMNS";

            var parser = new TrlParser(trl);
            // The explicit cast on the next line requires this object to derive from CachedTrl;
            // the invalidation happens before FastTable is read below.
            var trlList = new Quest.Toad.DB2.Trl.Constraint.ConstraintColumnsTrl(trl, parser, conn, constraintName, constraintType);
            ((CachedTrl)trlList).InvalidateCache();
            
            DataTable dt = dsColumns.Tables["Columns"];
            dt.Clear();

            var faTable = trlList.FastTable;
            foreach (Quest.FastData.FastRow row in faTable.Rows)
            {
                dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row[0], row[2], row[3] });
            }
        }

        /// <summary>
        /// Populates the DataGrid with a list of an index columns.
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="indexName">Index name</param>
        /// <param name="indexSchema">Index owner</param>
        public void RetrieveIndexColumns(IConnection conn, string indexName, string indexSchema)
        {
            ITrl typeTrl = conn.TypeTrl;

            string trl = typeTrl.Location + "INDEX";
            // Index path has no table part: Location + "INDEX/<schema>/<index>/COLUMNS".
            trl = trl + "/" + TrlParser.Encode(indexSchema.TrimEnd()) + "/" + TrlParser.Encode(indexName.TrimEnd()) + "/COLUMNS";

            var parser = new TrlParser(trl);
            // The same object is cast to ShowListTrl, CachedTrl and BaseSqlTrl, so every one of
            // those casts must hold.
            var trlList = (ShowListTrl)(object)Quest.Toad.DB2.Trl.Index.IndexTrl.CreateIndexColumnsTrl(trl, conn, string.Empty);
            ((CachedTrl)trlList).InvalidateCache();

            DataTable dt = dsColumns.Tables["Columns"];
            dt.Clear();

            var faTable = ((BaseSqlTrl)trlList).FastTable;
            foreach (Quest.FastData.FastRow row in faTable.Rows)
            {
                // Fields are read by name here. A connection whose Type is exactly "DB2ZOS"
                // (case-sensitive) takes its type from COLTYPE; any other takes it from TYPENAME.
                if (conn.Type == "DB2ZOS")
                {
                    dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row["COLNAME"], row["COLTYPE"], row["NULLS"] });
                }
                else
                {
                    dt.Rows.Add(new object[] { dt.Rows.Count + 1, OrderInd.Asc.ToString(), row["COLNAME"], row["TYPENAME"], row["NULLS"] });
                }
            }
        }

        public DataRow GetTableColumnInfo(string columnName)
        {
            DataTable dt = dsColumns.Tables["Columns"];
            foreach (DataRow dr in dt.Rows)
            {
                // Trailing spaces are trimmed on both sides, so "ABC  " matches "ABC" but leading
                // spaces still count; the first match is returned, or null if none.
                if (dr["Column"].ToString().TrimEnd() == columnName.TrimEnd())
                    return dr;
            }
            return null;
        }

        public void AddColumn(string column, OrderInd sort, string dataType, string nulls)
        {
            DataTable dt = dsColumns.Tables["Columns"];

            // The sort direction is stored as the enum name text, the same form the Retrieve
            // methods write.
            dt.Rows.Add(new object[] { dt.Rows.Count + 1, sort.ToString(), column, dataType, nulls });
        }

        public void RemoveColumn(string columnName)
        {
            DataTable dt = dsColumns.Tables["Columns"];

            DataRow removeRow = null;
            foreach (DataRow dr in dt.Rows)
            {
                // Only the first match is removed; the row is taken out after the loop, and
                // nothing happens if none matched.
                if (dr["Column"].ToString().TrimEnd() == columnName.TrimEnd())
                {
                    removeRow = dr;
                    break;
                }
            }

            if (removeRow != null)
                dt.Rows.Remove(removeRow);    
        }

        public void RemoveSelectedColumns()
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = gridControl.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView != null)
            {
                // BeginUpdate and EndUpdate let the grid redraw once. DeleteSelectedRows leaves
                // the bound rows marked Deleted, and AcceptChanges then takes them out of the
                // table.
                gridView.BeginUpdate();

                gridView.DeleteSelectedRows();
                dtColumns.AcceptChanges();

                gridView.EndUpdate();
            }
        }

        public IList<DataRow> GetSelectedColumns()
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = GridControl.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;

            List<DataRow> selectedColumns = new List<DataRow>(1);

            if (view != null)
            {
                // GetSelectedRows returns view row handles, and GetDataRow maps each to its
                // DataRow. The list is empty if nothing is selected or the view is not a GridView.
                selectedColumns.AddRange(view.GetSelectedRows()
                                             .Select(rowIndex => view.GetDataRow(rowIndex)));
            }

            return selectedColumns;
        }

        [Browsable(true)]
        public event System.EventHandler GridDoubleClick 
        {
            // These events attach straight to the inner grid, so handlers receive gridControl, not
            // this control, as sender.
            add { this.gridControl.DoubleClick += value; }
            remove { this.gridControl.DoubleClick -= value; }
        }

        [Browsable(true)]
        public event DragEventHandler GridDragDrop 
        {
            add { this.gridControl.DragDrop += value; }
            remove { this.gridControl.DragDrop -= value; }
        }

        [Browsable(true)]
        public event DragEventHandler GridDragEnter 
        {
            add { this.gridControl.DragEnter += value; }
            remove { this.gridControl.DragEnter -= value; }
        }

        [Browsable(true)]
        public event System.EventHandler StartDragDrop
        {
            // Handlers are kept in the Events list and raised only from gridControl_MouseMove.
            add { this.Events.AddHandler(startDragDropEvent, value); }
            remove { this.Events.RemoveHandler(startDragDropEvent, value); }
        }
        #endregion

        #region Event Handlers

        private void gridControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Size dragSize = SystemInformation.DragSize;

            // Centers a DragSize box on the press point: with a 4x4 DragSize, a press at (100,50)
            // gives a box at (98,48) of size 4x4.
            this.dragRectangle = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
        }

        private void gridControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Needs the left button held, a press recorded and the pointer outside the box. The
            // box is not reset after raising, so every further move outside it raises the event
            // again until mouse up.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && this.dragRectangle != Rectangle.Empty && !this.dragRectangle.Contains(e.X, e.Y))
            {
                // Read from Events on each move; null when nobody has subscribed.
                System.EventHandler startDragDrop = (System.EventHandler)this.Events[startDragDropEvent];

                if (startDragDrop != null)
                    startDragDrop(this, EventArgs.Empty);
            }
        }

        private void gridControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Marks that no press is in progress, so later moves without a press raise nothing.
            this.dragRectangle = Rectangle.Empty;
        }

        #endregion

    }
} 
