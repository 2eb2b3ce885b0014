// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class TrlParser
    {
        /// <summary>The node of the location on the current connection.</summary>
        public ITrl CreateTrl() { return CreateTrl(Quest.Toad.Util.Global.CurrentConnection); }
    }
}
