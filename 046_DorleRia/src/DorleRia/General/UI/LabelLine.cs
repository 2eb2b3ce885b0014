/*
 * Draws a caption over a thin sunken horizontal line that stretches with the control's width, and
 * routes the control's Text to the caption label.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorleRia.General.UI
{
	public class LabelLine : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.Label TextLabel;
		/// <summary>
		/// Created hidden; the visible line is label1, drawn with a Fixed3D border at 2 pixels
		/// high.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Forwards to TextLabel, so setting Text from the designer or from code updates the
		/// visible caption instead of the control's own text.
		/// </summary>
		public override string Text
		{
			get   
			{
				return TextLabel.Text;
			}
			set   
			{
				TextLabel.Text = value;
			}
		}

		public LabelLine()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.TextLabel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 3);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
			this.groupBox1.Visible = false;
			// 
			// TextLabel
			// 
			this.TextLabel.AutoSize = true;
			this.TextLabel.Location = new System.Drawing.Point(8, 2);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.Size = new System.Drawing.Size(35, 16);
			this.TextLabel.TabIndex = 1;
			this.TextLabel.Text = "";
			// 
			// label1
			// 
			this.label1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(528, 2);
			this.label1.TabIndex = 2;
			// 
			// LabelLine
			// 
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.groupBox1);
			this.Name = "LabelLine";
			this.Size = new System.Drawing.Size(544, 16);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
