// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public delegate void ConnectionCreatedHandler(object sender, ConnectionCreatedArgs e);
}
