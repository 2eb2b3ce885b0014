// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.ActionManagement
{
    public partial class SimpleExtensible
    {
        public SimpleExtensible() { }
        /// <summary>Lets the application extend a control's menu for a connection.</summary>
        public SimpleExtensible(Control control, IConnection connection) { Control = control; Connection = connection; }
        public Control Control { get; private set; }
        public IConnection Connection { get; private set; }
    }
}
