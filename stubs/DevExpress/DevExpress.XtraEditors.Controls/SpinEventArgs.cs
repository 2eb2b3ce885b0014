// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A spin button press: up or down; Handled stops the editor's own step.</summary>
    public class SpinEventArgs : EventArgs
    {
        public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }

        public bool IsSpinUp { get; private set; }
        public bool Handled { get; set; }
    }
}
