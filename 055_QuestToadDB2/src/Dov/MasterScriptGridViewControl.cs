using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// A list of a node's rows with the focused row's script below it: the script and the row's
    /// own node come from the functions the node gives.
    /// </summary>
    public class MasterScriptGridViewControl : BaseUserControl
    {
        private readonly DataGridView grid;
        private readonly TextBox script;
        private FastTable dataSource;

        public MasterScriptGridViewControl()
        {
            grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            script = new TextBox { Dock = DockStyle.Bottom, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Height = 150, WordWrap = false };
            Controls.Add(grid);
            Controls.Add(script);
            grid.SelectionChanged += (s, e) => ShowScript();
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && GridRowDoubleClick != null) GridRowDoubleClick(this, EventArgs.Empty); };
        }

        /// <summary>Raised (with this control as sender) when a row of the grid is double-clicked.</summary>
        public event EventHandler GridRowDoubleClick;

        /// <summary>The name the actions for this grid are registered under (its menu and toolbar).</summary>
        public string InvocationPoint { get; set; }

        /// <summary>The nodes of the selected rows (the focused row when none is selected); null without rows.</summary>
        public ITrl[] GetDataTrls()
        {
            if (dataSource == null || GetTrlForRowObject == null)
                return null;
            var trls = new System.Collections.Generic.List<ITrl>();
            foreach (DataGridViewRow selected in grid.SelectedRows)
            {
                if (selected.Index >= 0 && selected.Index < dataSource.Rows.Count)
                {
                    ITrl trl = GetTrlForRowObject(dataSource.Rows[selected.Index]);
                    if (trl != null)
                        trls.Add(trl);
                }
            }
            if (trls.Count == 0 && FocusedRow != null)
            {
                ITrl trl = GetTrlForRowObject(FocusedRow);
                if (trl != null)
                    trls.Add(trl);
            }
            return trls.ToArray();
        }

        /// <summary>Gives the script of a row (a FastRow).</summary>
        public Func<object, string> GetScriptForFocusedRowObject { get; set; }

        /// <summary>Gives the node of a row (a FastRow).</summary>
        public Func<object, ITrl> GetTrlForRowObject { get; set; }

        public ITrl Trl { get; set; }

        public IConnection Connection
        {
            get { return Trl == null ? null : Trl.Connection; }
        }

        public FastTable DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                grid.DataSource = value == null ? null : value.ToDataTable();
                ShowScript();
            }
        }

        /// <summary>The row focused in the grid.</summary>
        public FastRow FocusedRow
        {
            get
            {
                if (dataSource == null || grid.CurrentRow == null || grid.CurrentRow.Index < 0 || grid.CurrentRow.Index >= dataSource.Rows.Count)
                    return null;
                return dataSource.Rows[grid.CurrentRow.Index];
            }
        }

        private void ShowScript()
        {
            FastRow row = FocusedRow;
            script.Text = row == null || GetScriptForFocusedRowObject == null ? string.Empty : GetScriptForFocusedRowObject(row);
        }
    }
}
