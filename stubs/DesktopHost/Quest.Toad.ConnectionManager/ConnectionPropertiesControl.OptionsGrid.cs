// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionPropertiesControl
    {
        private PropertyGrid optionsGrid;

        /// <summary>Shows a connection's options in the panel's style.</summary>
        public void AssignConnectOptions(ConnectMediator options, ConnectionFormStyle style)
        {
            if (optionsGrid == null)
            {
                optionsGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
                Controls.Add(optionsGrid);
            }
            if (options == null)
                optionsGrid.SelectedObject = null;
            else if (style == ConnectionFormStyle.ViewOnly)
                optionsGrid.SelectedObject = new ReadOnlyView(options);
            else
                optionsGrid.SelectedObject = options;
        }

        /// <summary>A connection's options as read-only properties.</summary>
        private sealed class ReadOnlyView : System.ComponentModel.CustomTypeDescriptor
        {
            private readonly object options;

            public ReadOnlyView(object options) : base(System.ComponentModel.TypeDescriptor.GetProvider(options).GetTypeDescriptor(options)) { this.options = options; }

            public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.Attribute[] attributes)
            {
                var result = new System.ComponentModel.PropertyDescriptorCollection(null);
                foreach (System.ComponentModel.PropertyDescriptor p in base.GetProperties(attributes))
                    result.Add(System.ComponentModel.TypeDescriptor.CreateProperty(p.ComponentType, p, System.ComponentModel.ReadOnlyAttribute.Yes));
                return result;
            }

            public override System.ComponentModel.PropertyDescriptorCollection GetProperties() { return GetProperties(null); }

            public override object GetPropertyOwner(System.ComponentModel.PropertyDescriptor pd) { return options; }
        }
    }
}
