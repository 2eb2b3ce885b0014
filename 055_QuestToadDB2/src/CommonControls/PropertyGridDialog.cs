using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.DB2.CommonControls
{
	/// <summary>
	/// Base of the dialogs that edit one object in a property grid, with an OK and a Cancel button
	/// at the bottom (their results OK and Cancel).
	/// </summary>
	public abstract class PropertyGridDialog : Form
	{
		/// <summary>The grid the edited object is shown in.</summary>
		protected readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };

		protected PropertyGridDialog(string caption, Size size, string okText, string cancelText)
		{
			Text = caption;
			StartPosition = FormStartPosition.CenterParent;
			Size = size;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
			Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = okText, DialogResult = DialogResult.OK };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.Add(grid);
			Controls.Add(buttons);
		}
	}
}
