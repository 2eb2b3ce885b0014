// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumnCollection : Collection<GridColumn>
    {
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        /// <summary>
        /// The new column is made visible at the end here, while DevExpress AddField leaves it
        /// hidden (AddVisible shows it).
        /// </summary>
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName, Caption = fieldName, VisibleIndex = Count }; Add(c); return c; }
        public GridColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase)); }
        public GridColumn ColumnByName(string name) { return this.FirstOrDefault(c => c.Name == name); }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        protected override void InsertItem(int index, GridColumn item) { item.AbsoluteIndex = index; if (OwnerView != null) item.View = OwnerView; base.InsertItem(index, item); }
    }
}
