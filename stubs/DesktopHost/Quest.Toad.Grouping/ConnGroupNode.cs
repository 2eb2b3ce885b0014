// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grouping
{
    public partial class ConnGroupNode : Node
    {
        public ConnGroupNode(string path) { Path = path; }
        public string Path { get; private set; }
        public override string Text { get { return Path; } }
        public void Add(Node node)
        {
            var host = node as ConnHostNode;
            if (host != null && Hierarchy != null) Hierarchy.Add(host.Mediator);
        }
    }
}
