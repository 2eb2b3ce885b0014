// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraGrid.Views.Card
{
    public partial class CardOptionsView
    {
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowLines { get; set; } = true;
        public bool ShowEmptyFields { get; set; } = true;
    }
}
