// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A panel (a WinForms Panel).</summary>
    public partial class PanelControl : Panel
    {
        public PanelControl() { Appearance = new AppearanceObject(); }
        public AppearanceObject Appearance { get; private set; }
        public new BorderStyles BorderStyle { get; set; }
    }
}
