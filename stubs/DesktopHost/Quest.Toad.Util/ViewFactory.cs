// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Util
{
    /// <summary>Makes the host's view of a node: a node that shows itself keeps its own view, any other is shown as a grid of its rows.</summary>
    public static partial class ViewFactory
    {
        public static object CreateView(ViewTypes type, ITrl trl, object context)
        {
            if (trl == null) return null;
            return trl as ITrlShow ?? new GridShow(trl);
        }

        private sealed class GridShow : ITrlShow, ITrlShowExtended
        {
            private readonly ITrl trl;
            public GridShow(ITrl trl) { this.trl = trl; }
            public Control Show() { return Show(null); }
            public Control Show(Control previous) { return Quest.Toad.Dov.BaseGridViewControl.CheckControl(trl, previous); }
        }
    }
}
