// Stand-in for DevExpress (not served): only the members the parts call.
using System;

namespace DevExpress.XtraEditors
{
    /// <summary>A click on a data navigator button; Handled stops the button's own action.</summary>
    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button)
        {
            Button = button;
        }

        public NavigatorButton Button { get; private set; }
        public bool Handled { get; set; }
    }
}
