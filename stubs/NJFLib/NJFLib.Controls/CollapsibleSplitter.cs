// Stand-in for NJFLib controls (not served): only the members the parts call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace NJFLib.Controls
{
    /// <summary>A splitter that can collapse its control (a WinForms Splitter).</summary>
    public partial class CollapsibleSplitter : Splitter
    {
        public Control ControlToHide { get; set; }
        public bool IsCollapsed { get { return ControlToHide != null && !ControlToHide.Visible; } }
        public VisualStyles VisualStyle { get; set; }
        public bool UseAnimations { get; set; }
        public void ToggleState() { if (ControlToHide != null) ControlToHide.Visible = !ControlToHide.Visible; }
        public void Collapse() { if (ControlToHide != null) ControlToHide.Visible = false; }
        public void Expand() { if (ControlToHide != null) ControlToHide.Visible = true; }
        public int AnimationDelay { get; set; }
        public int AnimationStep { get; set; }
        public System.Windows.Forms.Border3DStyle BorderStyle3D { get; set; }
        public bool ExpandParentForm { get; set; }
        public System.Drawing.Color HotColor { get; set; }
    }
}
