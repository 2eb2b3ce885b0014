// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Grid
{
    /// <summary>Rows of a grid are being dragged out as text: which rows and columns, and how they are joined.</summary>
    public partial class GridDragStartEventArgs : EventArgs
    {
        /// <summary>The row objects dragged.</summary>
        public System.Collections.Generic.List<object> Rows { get; } = new System.Collections.Generic.List<object>();

        public void AddRow(object row) => Rows.Add(row);

        /// <summary>The single column dragged when EntireRow is false.</summary>
        public int Column { get; set; }

        public bool EntireRow { get; set; } = true;

        public string RowSeparator { get; set; } = Environment.NewLine;

        public string ColumnSeparator { get; set; } = "\t";
    }
}
