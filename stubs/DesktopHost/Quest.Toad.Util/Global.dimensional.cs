// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>
        /// Asks for the values of the statement's bind variables; the stand-in has no prompt and keeps the values the
        /// parameters already hold.
        /// </summary>
        public static IDataParameter[] CheckForBindVariables(Quest.Toad.Db.IConnection connection, IDataParameter[] parameters, string sql)
        {
            return parameters == null ? null : parameters.ToArray();
        }
        public static void DisplayMessage(string message, Exception exception)
        {
            MessageBox.Show(exception == null ? message : message + Environment.NewLine + exception.Message, "Toad");
        }

        public static void DisplayMessage(string title, string message)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
