// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionForm
    {
        /// <summary>Shows the connect box; OK when a connection was made (it becomes the current connection).</summary>
        public static DialogResult ShowConnectionDialog(bool allowMultiple)
        {
            var connection = ShowConnectionDialog(null, allowMultiple, true) as Quest.Toad.Db.Connection;
            if (connection == null) return DialogResult.Cancel;
            Quest.Toad.Util.Global.CurrentConnection = connection;
            return DialogResult.OK;
        }
        public static DialogResult ShowConnectionDialog() { return ShowConnectionDialog(false); }
    }
}
