// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Doe
{
    public partial class DropEditForm
    {
        private DevExpress.XtraEditors.PanelControl _pageLabelPanel;

        /// <summary>The panel above the object list holding the page label (made on first use).</summary>
        protected DevExpress.XtraEditors.PanelControl pageLabelPanel
        {
            get
            {
                if (_pageLabelPanel == null)
                {
                    _pageLabelPanel = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Top, Height = 40 };
                    _pageLabelPanel.Controls.Add(pageLabel);
                    doePageControl.Controls.Add(_pageLabelPanel);
                }
                return _pageLabelPanel;
            }
        }
    }
}
