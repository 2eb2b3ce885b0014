// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.Dov
{
    /// <summary>Base of the object detail tabs (viewers): a control showing one node.</summary>
    public partial class DovUserControl : UserControl
    {
        private ITrl _trl;
        public virtual ITrl Trl { get { return _trl; } set { _trl = value; OnTrlChanged(); } }
        protected virtual void OnTrlChanged() { }
    }
}
