// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlCollectionEditorAttribute
    {
        /// <summary>A collection editor choosing from the list a sibling property holds, with a reload button if asked.</summary>
        public TrlCollectionEditorAttribute(bool showReloadButton, string selectColumnList)
        {
            ShowReloadButton = showReloadButton; SelectColumnList = selectColumnList;
        }

        public bool ShowReloadButton { get; private set; }
        public string SelectColumnList { get; private set; }
    }
}
