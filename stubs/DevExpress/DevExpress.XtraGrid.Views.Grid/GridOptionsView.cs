// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsView
    {
        public DevExpress.Utils.DefaultBoolean ShowVerticalLines { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowHorizontalLines { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
    }
}
