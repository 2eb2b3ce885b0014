using Quest.Toad.Controls;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// Base of the DB2 object detail tabs that build their own layout (grids, editors, toolbars)
    /// for the node they are given.
    /// </summary>
    public class BaseObjectViewControl : BaseUserControl
    {
    }
}
