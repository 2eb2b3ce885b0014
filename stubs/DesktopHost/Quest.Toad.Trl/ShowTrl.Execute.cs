// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ShowTrl
    {
        /// <summary>Runs the node's query; a node that must prepare the session first overrides Execute.</summary>
        protected override void ExecuteQuery() { Execute(); }

        protected virtual void Execute() { base.ExecuteQuery(); }
    }
}
