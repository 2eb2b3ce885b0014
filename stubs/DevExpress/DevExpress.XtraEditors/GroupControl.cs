// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    /// <summary>A captioned group (a WinForms GroupBox).</summary>
    public partial class GroupControl : GroupBox
    {
        public GroupControl() { AppearanceCaption = new AppearanceObject(); }
        public AppearanceObject AppearanceCaption { get; private set; }
        public bool ShowCaption { get; set; } = true;
    }
}
