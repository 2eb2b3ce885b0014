// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraGrid.Views.Card
{
    public partial class CardOptionsBehavior
    {
        public bool AutoHorzWidth { get; set; }
        public bool Editable { get; set; } = true;
        public bool FieldAutoHeight { get; set; }
    }
}
