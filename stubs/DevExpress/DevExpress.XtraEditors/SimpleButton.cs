// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A push button (a WinForms Button).</summary>
    public partial class SimpleButton : Button
    {
        public SimpleButton() { Appearance = new AppearanceObject(); }
        public AppearanceObject Appearance { get; private set; }
        public DevExpress.XtraEditors.ImageLocation ImageLocation { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
    }
}
