// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Exceptions
{
    /// <summary>Rewording of driver errors for the user.</summary>
    public static partial class ExceptionUtils
    {
        /// <summary>The exception to show instead: the innermost message, without the driver prefixes ("[unixODBC][Driver]...").</summary>
        public static Exception ChangeMessage(Exception e)
        {
            string msg = e.Message ?? string.Empty;
            int i;
            while (msg.StartsWith("[") && (i = msg.IndexOf(']')) > 0) msg = msg.Substring(i + 1);
            return msg == e.Message ? e : new DatabaseException(msg.Trim(), e);
        }
    }
}
