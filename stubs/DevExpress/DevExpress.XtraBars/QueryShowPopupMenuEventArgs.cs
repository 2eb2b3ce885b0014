// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class QueryShowPopupMenuEventArgs : CancelEventArgs
    {
        public QueryShowPopupMenuEventArgs(PopupMenu menu, Control control) { Menu = menu; Control = control; }
        public PopupMenu Menu { get; private set; }
        public Control Control { get; private set; }
    }
}
