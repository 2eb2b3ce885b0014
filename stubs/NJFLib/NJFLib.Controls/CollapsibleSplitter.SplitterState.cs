// Stand-in for NJFLib (not served): only the members the parts call, over the WinForms control that does the job.
using System;

namespace NJFLib.Controls
{
    public partial class CollapsibleSplitter
    {
        /// <summary>Whether the user may drag the splitter.</summary>
        public bool SplitterResizeable { get; set; } = true;

        /// <summary>Raised when the hidden control was shown or hidden.</summary>
        public event EventHandler SplitterStateToggled;

        protected void OnSplitterStateToggled() { SplitterStateToggled?.Invoke(this, EventArgs.Empty); }
    }
}
