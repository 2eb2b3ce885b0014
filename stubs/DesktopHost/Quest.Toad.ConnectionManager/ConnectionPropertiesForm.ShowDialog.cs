// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionPropertiesForm
    {
        /// <summary>Shows the properties of an open connection.</summary>
        public static DialogResult ShowDialog(Connection connection) { return ShowDialog(connection.ConnectOptions); }

        /// <summary>Shows the settings of a connection (read only here).</summary>
        public static DialogResult ShowDialog(ConnectMediator mediator)
        {
            return MessageBox.Show(mediator == null ? string.Empty : mediator.DescriptionLong, "Connection properties", MessageBoxButtons.OK);
        }
    }
}
