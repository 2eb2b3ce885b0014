// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    public partial class BaseConnectionPropertiesPanel
    {
        /// <summary>Shows the options in the given dialog style.</summary>
        public virtual void RefreshUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            _displayStyle = displayStyle;
            RefreshUI(connectOptions);
        }
    }
}
