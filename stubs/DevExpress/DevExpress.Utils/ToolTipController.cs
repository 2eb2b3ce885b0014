// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace DevExpress.Utils
{
    public partial class ToolTipController : Component
    {
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container.Add(this); }
        private readonly System.Collections.Generic.Dictionary<System.Windows.Forms.Control, SuperToolTip> _tips = new System.Collections.Generic.Dictionary<System.Windows.Forms.Control, SuperToolTip>();
        public void SetSuperTip(System.Windows.Forms.Control control, SuperToolTip tip) { if (control != null) _tips[control] = tip; }
        public SuperToolTip GetSuperTip(System.Windows.Forms.Control control) { SuperToolTip t; return control != null && _tips.TryGetValue(control, out t) ? t : null; }
        public void SetToolTip(System.Windows.Forms.Control control, string text) { }
    }
}
