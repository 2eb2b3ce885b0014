// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>The name a connection's objects are published to the hub under (the connection's name).</summary>
        public virtual string RALLEREXPublishingName { get { return Name; } }

        /// <summary>Takes the settings of another mediator.</summary>
        public void Copy(ConnectMediator source) { CopyFrom(source); }
    }
}
