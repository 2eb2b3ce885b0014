// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class DropListItem
    {
        /// <summary>The text shown for the object in the list.</summary>
        public string Value { get; set; }
    }
}
