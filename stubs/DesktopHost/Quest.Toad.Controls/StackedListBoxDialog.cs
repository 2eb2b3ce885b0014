// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.ComponentModel;
using System.Drawing;

namespace Quest.Toad.Controls
{
    /// <summary>A drop-down of stacked list boxes a viewer opens over its grid: where its container shows and how large it is.</summary>
    public class StackedListBoxDialog : Component
    {
        public Point ContainerLocation { get; set; }
        public Size ContainerSize { get; set; }
    }
}
