// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.Diagramming
{
    /// <summary>The relations of a table drawn as a diagram (listed here).</summary>
    public partial class ErDiagramDovControl : DovUserControl
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill };
        public ErDiagramDovControl() { Controls.Add(_list); }
        protected override void OnTrlChanged()
        {
            _list.Items.Clear();
            var rel = Trl as ITrlRelation;
            if (Trl != null) _list.Items.Add(Trl.Name);
        }
    }
}
