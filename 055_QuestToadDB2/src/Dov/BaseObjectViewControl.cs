using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Base of the DB2 object detail tabs that build their own layout (grids, editors, toolbars)
    /// for the node they are given.
    /// </summary>
    public class BaseObjectViewControl : BaseUserControl
    {
        /// <summary>Opens the object the grid's focused row names (the browser of the host does it; nothing here).</summary>
        protected virtual void FollowObjectLink(Control grid, ITrl trl)
        {
        }

        /// <summary>Shows the link cursor over a row that names an object; the plain cursor otherwise.</summary>
        protected virtual void CheckObjectLink(Control grid, ITrl trl)
        {
            grid.Cursor = Cursors.Default;
        }
    }
}
