// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    public partial class EditorButtonImageOptions
    {
        public Image Image { get; set; }
        public bool EnableTransparency { get; set; }
    }
}
