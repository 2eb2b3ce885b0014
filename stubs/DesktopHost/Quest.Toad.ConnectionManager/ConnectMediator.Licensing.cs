// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public abstract partial class ConnectMediator
    {
        /// <summary>Whether the edition's licence covers this kind of connection (a provider whose licence is checked overrides it).</summary>
        public virtual bool IsLicensed { get { return true; } }
    }
}
