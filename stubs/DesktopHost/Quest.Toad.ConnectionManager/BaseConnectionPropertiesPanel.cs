// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>Base of a provider's connection panel: shows a ConnectMediator and writes the user's changes back.</summary>
    public partial class BaseConnectionPropertiesPanel : UserControl
    {
        protected ConnectionFormStyle _displayStyle;

        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
    protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
    protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();

    public event EventHandler ConnectionChanged;

    /// <summary>Raised when the user changes the connection options in the panel.</summary>
    public event EventHandler<ConnectionPanelEventArgs> Change;

    protected virtual void OnChange(ConnectionPanelEventArgs e)
    {
        Change?.Invoke(this, e);
        ConnectionChanged?.Invoke(this, e);
    }

        public virtual void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            _displayStyle = displayStyle;
            RefreshUI(connectOptions);
        }

        public virtual void RefreshUI(ConnectMediator connectOptions) { }
        public virtual void SaveChanges(ConnectMediator connectOptions) { }

        protected virtual void OnConnectionChanged()
        {
            ConnectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
