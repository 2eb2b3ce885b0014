// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>The server the connection goes to (the same value as Host).</summary>
        public string HostName { get { return Host; } set { Host = value; } }

        /// <summary>The server shown when none is set; providers with a default server override it.</summary>
        public virtual string HostNameDefault { get { return string.Empty; } }
    }
}
