// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A label (a WinForms Label).</summary>
    public partial class LabelControl : Label
    {
        public LabelControl() { Appearance = new AppearanceObject(); AutoSize = true; }
        public AppearanceObject Appearance { get; private set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }
}
