// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.DatabaseBrowser
{
    public partial class ObjectPaletteControl
    {
        /// <summary>
        /// Shows the object's details in the container, replacing the control shown before; returns the new control.
        /// The host's detail views are not here, so the object's name is shown.
        /// </summary>
        public static Control DisplayDov(Control container, ITrl trl, Control current)
        {
            if (current != null)
            {
                current.Parent = null;
                current.Dispose();
            }
            Label label = new Label();
            label.Text = trl != null ? trl.Name : string.Empty;
            label.Dock = DockStyle.Fill;
            label.Parent = container;
            container.Text = label.Text;
            return label;
        }
    }
}
