// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public abstract partial class Provider
    {
        /// <summary>Adds the mediator's connection to the connection manager's list (not opened).</summary>
        public virtual void CreateConnection(Quest.Toad.ConnectionManager.ConnectMediator mediator)
        {
            if (mediator.Provider == null) mediator.Provider = this;
            Quest.Toad.ConnectionManager.ConnectionHierarchy.Instance.Add(mediator);
        }

        /// <summary>Whether a resource locator names the node whose locator is nodeTrl.</summary>
        public virtual bool IsTrlEqual(string trl, string nodeTrl)
        {
            return string.Equals(trl, nodeTrl, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
