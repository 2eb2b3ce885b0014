// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Asks which object is under the pointer, to show its tooltip.</summary>
    public partial class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(System.Windows.Forms.Control control, Point point) { SelectedControl = control; ControlMousePosition = point; }
        public System.Windows.Forms.Control SelectedControl { get; private set; }
        public Point ControlMousePosition { get; private set; }
        public ToolTipControlInfo Info { get; set; }
    }
}
