// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastData;

namespace Quest.Toad.Trl
{
    public abstract partial class TrlExtraColumn
    {
        protected TrlExtraColumn() { }

        /// <summary>A column named name, shown by default when visible is true.</summary>
        protected TrlExtraColumn(string name, bool visible)
        {
            Name = name;
            Visible = visible;
        }

        public string Name { get; private set; }

        public bool Visible { get; private set; }

        /// <summary>The column's value for a node of the list (by default none).</summary>
        public virtual object GetColumnValue(ITrl trl, FastRow row, int currentExtraColumnIndex) { return null; }
    }
}
