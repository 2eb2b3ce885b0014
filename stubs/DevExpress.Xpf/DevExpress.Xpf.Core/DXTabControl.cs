// Stand-in for DevExpress WPF (not served): a tab control (the WPF TabControl).
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public partial class DXTabControl : TabControl
    {
        /// <summary>Whether tabs can be dragged to reorder them (kept; the WPF tab control does not drag tabs).</summary>
        public TabControlDragBehavior DragBehavior { get; set; }

        /// <summary>Whether tab headers can be edited in place.</summary>
        public bool EditMode { get; set; }
    }
}
