// Stand-in for the desktop host's Toad Views manager: the view an event is about.
using System;

namespace Quest.Toad.VirtualViews
{
    public class ToadViewEventArgs : EventArgs
    {
        public ToadViewEventArgs(VirtualViewItem item)
        {
            Item = item;
        }

        public VirtualViewItem Item { get; private set; }
    }
}
