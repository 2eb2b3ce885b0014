// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlCollection : ITrlList
    {
        /// <summary>A collection is a list node of its own items.</summary>
        public TrlCollection GetTrls() { return this; }
    }
}
