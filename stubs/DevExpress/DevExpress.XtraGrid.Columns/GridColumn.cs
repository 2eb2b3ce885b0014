// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column of a grid view: the property (FieldName) it shows and how.</summary>
    public partial class GridColumn : Component
    {
        private int _visibleIndex = -1;
        public GridColumn() { OptionsColumn = new OptionsColumn(); AppearanceCell = new AppearanceObject(); AppearanceHeader = new AppearanceObject(); Width = 75; }
        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public int VisibleIndex { get { return _visibleIndex; } set { _visibleIndex = value; } }
        public bool Visible { get { return _visibleIndex >= 0; } set { if (!value) _visibleIndex = -1; else if (_visibleIndex < 0) _visibleIndex = 0; } }
        public RepositoryItem ColumnEdit { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        public object Tag { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        /// <summary>The type of the column's values.</summary>
        public Type ColumnType { get; set; } = typeof(object);
        public int AbsoluteIndex { get; internal set; }
        public string GetTextCaption() { return Caption ?? FieldName; }
    }
}
