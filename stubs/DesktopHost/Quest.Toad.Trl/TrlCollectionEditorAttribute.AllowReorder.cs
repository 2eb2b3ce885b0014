// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Trl
{
    public partial class TrlCollectionEditorAttribute
    {
        /// <summary>A collection editor over a sibling list, saying whether the chosen items may be reordered.</summary>
        public TrlCollectionEditorAttribute(bool allowOrder, string sourceProperty, TrlDisplayType displayType, bool allowReorder)
            : this(allowOrder, sourceProperty, displayType)
        {
            AllowReorder = allowReorder;
        }

        public bool AllowReorder { get; private set; }
    }
}
