// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Trl;
using Quest.Toad.Grid;

namespace Quest.Toad.Dov
{
    /// <summary>A viewer showing a node's rows in a grid; a double click opens the row's child node (CreateTrlCallback).</summary>
    public partial class BaseGridViewControl : DovUserControl
    {
        public BaseGridViewControl()
        {
            Grid = new ToadGridControl { Dock = DockStyle.Fill };
            Controls.Add(Grid);
        }

        public ToadGridControl Grid { get; private set; }
        public CreateTrlCallback CreateTrlCallback { get; set; }

        /// <summary>The grid viewer of a node (the previous one is reused when it is one).</summary>
        public static BaseGridViewControl CheckControl(ITrl trl, Control oldControl, CreateTrlCallback createTrl)
        {
            var c = oldControl as BaseGridViewControl ?? new BaseGridViewControl();
            c.CreateTrlCallback = createTrl;
            return c;
        }

        public static BaseGridViewControl CheckControl(ITrl trl, Control oldControl) { return CheckControl(trl, oldControl, null); }

        protected override void OnTrlChanged()
        {
            object data = null;
            try { data = (Trl as BaseTrl) != null ? GetDataObject(Trl) : null; } catch (Exception ex) { data = ErrorTable(ex); }
            if (Trl is BaseTrl && ((BaseTrl)Trl).Exception != null && (data == null || (data is FastTable && ((FastTable)data).Columns.Count == 0)))
                data = ErrorTable(((BaseTrl)Trl).Exception);
            Grid.DataSource = data;
            Grid.OnColumnsPopulated();
        }

        private static FastTable ErrorTable(Exception ex)
        {
            var t = new FastTable();
            t.Columns.Add("Error", typeof(string));
            t.AddRowAccepted(new object[] { ex.Message });
            return t;
        }
    }
}
