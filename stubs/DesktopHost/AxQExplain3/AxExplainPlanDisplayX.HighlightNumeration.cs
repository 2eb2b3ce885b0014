// Stand-in for the explain-plan display control of the desktop host (an ActiveX control, not in the repository): only the members the plug-ins call.
namespace AxQExplain3
{
    public partial class AxExplainPlanDisplayX
    {
        /// <summary>The saved state of the control (not used here).</summary>
        public System.Windows.Forms.AxHost.State OcxState { get; set; }
        /// <summary>Whether the plan's steps are numbered (1) or not (0).</summary>
        public void HighlightNumeration(int on) { HighlightNumber = on != 0; }
        public bool HighlightNumber { get; private set; }
    }
}
