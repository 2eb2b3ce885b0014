// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionPropertiesControl
    {
        /// <summary>Commits the value being edited into the connection's options (they are edited in place).</summary>
        public void SaveChanges()
        {
            Validate();
        }
    }
}
