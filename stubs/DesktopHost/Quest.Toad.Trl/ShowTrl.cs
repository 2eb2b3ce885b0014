// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using System.Windows.Forms;

namespace Quest.Toad.Trl
{
    /// <summary>A node shown as a tab of the object details (its control comes from ShowCallback).</summary>
    public partial class ShowTrl : SqlTrl
    {
        public ShowTrl(string location, IConnection conn) : base(location, conn) { }

        public ShowTrl(string location, IConnection conn, ShowTrlCallback showCallback) : base(location, conn)
        {
            ShowCallback = showCallback;
        }

        public ShowTrlCallback ShowCallback { get; set; }
        public string HelpFile { get; set; }
        public string HelpTopic { get; set; }

        public virtual Control Show(Control previous)
        {
            return ShowCallback == null ? null : ShowCallback(this, previous);
        }

        public virtual Control Show() { return Show(null); }
    }
}
