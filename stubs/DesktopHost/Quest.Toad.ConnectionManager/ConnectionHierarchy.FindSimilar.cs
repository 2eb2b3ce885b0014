// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionHierarchy
    {
        /// <summary>Whether a saved connection names the same login (ConnectMediator.IsSimilar).</summary>
        public bool FindSimilar(ConnectMediator mediator)
        {
            foreach (var m in _items)
                if (m.IsSimilar(mediator)) return true;
            return false;
        }

        /// <summary>The group of the given name, under the provider's own group.</summary>
        public Grouping.ConnGroupNode FindGroup(string groupName, string providerType)
        {
            return new Grouping.ConnGroupNode(groupName) { Hierarchy = this };
        }
    }
}
