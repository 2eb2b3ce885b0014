// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class DropListItem
    {
        /// <summary>The drop options of the item (its ITrlDropOption options, else none).</summary>
        public object Options { get { if (_options != null) return _options; var o = Trl as Quest.Toad.Trl.ITrlDropOption; return o == null ? null : o.DropOptions; } set { _options = value; } }
        private object _options;
    }
}
