using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    /// <summary>
    /// Picks columns of one table: the table's columns on the left, the chosen ones (in key order)
    /// on the right. RightLimitNum caps how many can be chosen (-1 for no cap). For a catalog-store
    /// table each chosen column also takes its order (ASC or DESC), given with its name.
    /// </summary>
    public class TableColumnTreeListPickerControl : BaseUserControl
    {
        private readonly ListBox listBox_columns;
        private readonly ListBox listBox_selected;
        private readonly CheckEdit checkEdit_descending;
        private ITrl _tableTrl;

        public TableColumnTreeListPickerControl()
        {
            this.listBox_columns = new ListBox { Dock = DockStyle.Left, Width = 180 };
            this.listBox_selected = new ListBox { Dock = DockStyle.Fill };
            this.checkEdit_descending = new CheckEdit { Dock = DockStyle.Bottom, Text = Global.GetString("Descending"), Visible = false };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 44, FlowDirection = FlowDirection.TopDown };
            var simpleButton_add = new SimpleButton { Text = ">", Width = 36 };
            var simpleButton_remove = new SimpleButton { Text = "<", Width = 36 };
            simpleButton_add.Click += (s, e) => this.AddColumn(this.listBox_columns.SelectedItem as string);
            simpleButton_remove.Click += (s, e) => this.RemoveColumn(this.listBox_selected.SelectedIndex);
            this.listBox_columns.DoubleClick += (s, e) => this.AddColumn(this.listBox_columns.SelectedItem as string);
            this.listBox_selected.DoubleClick += (s, e) => this.RemoveColumn(this.listBox_selected.SelectedIndex);
            buttons.Controls.Add(simpleButton_add);
            buttons.Controls.Add(simpleButton_remove);
            this.Controls.Add(this.listBox_selected);
            this.Controls.Add(this.checkEdit_descending);
            this.Controls.Add(buttons);
            this.Controls.Add(this.listBox_columns);
        }

        /// <summary>The most columns that can be chosen; -1 for no limit.</summary>
        public int RightLimitNum { get; set; } = -1;

        public bool SpecialForCatalogStoreTable
        {
            get { return this.checkEdit_descending.Visible; }
            set { this.checkEdit_descending.Visible = value; }
        }

        /// <summary>The table whose columns are offered; setting it clears the columns chosen.</summary>
        public ITrl TableTrl
        {
            get { return this._tableTrl; }
            set
            {
                this._tableTrl = value;
                this.listBox_columns.Items.Clear();
                this.listBox_selected.Items.Clear();
                var columnList = value as ITrlColumnList;
                if (columnList == null) return;
                foreach (ITrl column in columnList.GetColumnTrls()) this.listBox_columns.Items.Add(column.Name);
            }
        }

        /// <summary>The name of the table shown, or empty.</summary>
        public string TableName
        {
            get { return this._tableTrl == null ? string.Empty : this._tableTrl.Name; }
        }

        /// <summary>The chosen columns in key order (with ASC or DESC for a catalog-store table).</summary>
        public string[] SelectedColumnNames
        {
            get
            {
                var names = new List<string>();
                foreach (object item in this.listBox_selected.Items) names.Add(item.ToString());
                return names.ToArray();
            }
        }

        private void AddColumn(string column)
        {
            if (string.IsNullOrEmpty(column)) return;
            if (this.RightLimitNum >= 0 && this.listBox_selected.Items.Count >= this.RightLimitNum) return;
            this.listBox_columns.Items.Remove(column);
            this.listBox_selected.Items.Add(this.SpecialForCatalogStoreTable ? column + (this.checkEdit_descending.Checked ? " DESC" : " ASC") : column);
        }

        private void RemoveColumn(int index)
        {
            if (index < 0) return;
            string item = this.listBox_selected.Items[index].ToString();
            this.listBox_selected.Items.RemoveAt(index);
            if (this.SpecialForCatalogStoreTable)
            {
                int space = item.LastIndexOf(' ');
                if (space > 0) item = item.Substring(0, space);
            }
            this.listBox_columns.Items.Add(item);
        }
    }
}
