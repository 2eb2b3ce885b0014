// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class TrlEditorAttribute
    {
        /// <summary>A list editor that may allow no value and several values, leaving out the values a sibling property names.</summary>
        public TrlEditorAttribute(string listName, TrlDisplayType displayType, bool allowNull, bool allowMultiple, string excludeProperty) : this(listName, displayType)
        {
            AllowNull = allowNull; AllowMultiple = allowMultiple; ExcludeProperty = excludeProperty;
        }

        public bool AllowMultiple { get; private set; }
        public string ExcludeProperty { get; private set; }
    }
}
