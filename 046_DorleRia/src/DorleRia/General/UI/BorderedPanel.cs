using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for BorderedPanel.
	/// </summary>
	public class BorderedPanel : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private void PaintBorder(PaintEventArgs e) 
		{
			// The border starts one pixel in from the left and is three pixels narrower than the
			// control. Its height is one less so the bottom edge falls inside the control.
			Rectangle rect1 = new Rectangle(new Point(0,0), Size);
			rect1.X = 1; rect1.Width = Width - 3; rect1.Height = Height -1;
			Pen p1 = new Pen(Color.FromArgb(172, 168, 153));
			e.Graphics.DrawRectangle(p1, rect1);
		}	

		private void MyInitializeComponents() 
		{
			// Narrows the client area by four pixels at creation to leave room for the border.
			Size s1 = new Size(Width - 4, Height);
			ClientSize = s1;
		}

		public BorderedPanel()
		{
			InitializeComponent();
			MyInitializeComponents();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BorderedPanel
			// 
			this.Name = "BorderedPanel";
		}
		#endregion

		/// <summary>
		/// Paints the control and then draws its border
		/// </summary>
		/// <param name="e">PaintEventArgs</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// The base paints first so the border ends up drawn on top.
			base.OnPaint(e);
			PaintBorder(e);
		}
	}
} // namespace DorleRia.General.UI
