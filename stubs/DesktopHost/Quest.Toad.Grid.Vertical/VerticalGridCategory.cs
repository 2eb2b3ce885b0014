// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Dov;

namespace Quest.Toad.Grid.Vertical
{
    /// <summary>A category row of the vertical property grid: the property view's heading under another name.</summary>
    public class VerticalGridCategory
    {
        public VerticalGridCategory(PropertyCategory category) { Category = category; }
        public PropertyCategory Category { get; private set; }
        public string Caption { get { return Category.Caption; } }
        public static implicit operator VerticalGridCategory(PropertyCategory category) { return category == null ? null : new VerticalGridCategory(category); }
        public static implicit operator PropertyCategory(VerticalGridCategory category) { return category == null ? null : category.Category; }
    }
}
