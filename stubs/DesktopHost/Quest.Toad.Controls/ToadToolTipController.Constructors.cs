// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    public partial class ToadToolTipController
    {
        public ToadToolTipController() { }

        /// <summary>A controller owned by the container (disposed with it).</summary>
        public ToadToolTipController(System.ComponentModel.IContainer container) : base(container) { }
    }
}
