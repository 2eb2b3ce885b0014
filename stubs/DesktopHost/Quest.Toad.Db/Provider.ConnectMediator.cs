// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.ConnectionManager;

namespace Quest.Toad.Db
{
    public abstract partial class Provider
    {
        /// <summary>The saved connection a connection TRL names (its mediator XML), or null.</summary>
        public static ConnectMediator GetConnectMediator(string connectionTrl)
        {
            if (string.IsNullOrEmpty(connectionTrl))
                return null;
            try
            {
                return ConnectMediator.CreateInstance(connectionTrl.TrimEnd('/'));
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
