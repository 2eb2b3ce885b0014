// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Grouping
{
    public partial class ConnHostNode : Node
    {
        public ConnHostNode(ConnectMediator mediator) { Mediator = mediator; }
        public ConnectMediator Mediator { get; private set; }
        public override string Text { get { return Mediator.Name; } }
    }
}
