/*
 * Draws a grip image from the class's resources in the middle of the splitter bar and sizes the
 * bar's thickness to fit that image. The image is loaded when the control is built and again on
 * each dock change, turned a quarter turn for left or right docking. Resize and dock changes set a
 * flag, so the next paint works out the thickness and draw position again before drawing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Resources;

namespace DorleRia.General.UI
{
	/// <summary>
	/// Summary description for AdvancedSplitter.
	/// </summary>
	public class AdvancedSplitter : System.Windows.Forms.Splitter
	{
		private System.ComponentModel.Container components=null;
		private Image splitImage = null;
		private int wi;
		private int he;
		private ResourceManager resources = new ResourceManager(typeof(AdvancedSplitter));
		/// <summary>
		/// Set by the resize and dock handlers and cleared by OnPaint, so the layout maths runs
		/// once per change rather than on every paint.
		/// </summary>
		private bool resized=true;

		public AdvancedSplitter()
		{
			InitializeComponent();

			if (this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
			{
				splitImage=(Image)(resources.GetObject("SplitImage"));
			}
			if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
			{
				splitImage=(Image)(resources.GetObject("SplitImage"));
				// Turning the resource image 90 degrees lines it up with a vertical bar when
				// docked left or right.
				splitImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
			}

			this.Resize += new EventHandler(AdvancedSplitter_Resize);
			this.DockChanged += new EventHandler(AdvancedSplitter_DockChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			if(resized)
			{
				resized=false;

				if (this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
				{
					// Changing Height here can raise Resize, which flags one more layout pass on
					// the next paint; once the size matches, no further Resize follows.
					this.Height=splitImage.Height+2;
					he=1;
					// Centres the image along the bar: width 300 and image width 40 give x = 150 -
					// 20 = 130. The 2 extra pixels of thickness leave a 1-pixel margin at offset
					// 1.
					wi=this.Width/2-splitImage.Width/2;
				}
				if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
				{
					this.Width=splitImage.Width+2;
					wi=1;
					he=this.Height/2-splitImage.Height/2;
				}
			}
			e.Graphics.DrawImage(splitImage, wi, he);

			base.OnPaint(e);
		}

		private void AdvancedSplitter_Resize(object sender, System.EventArgs e)
		{
			resized=true;
			// Invalidate forces the repaint that applies the new layout.
			this.Invalidate();
		}

		private void AdvancedSplitter_DockChanged(object sender, System.EventArgs e)
		{
			if (this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
			{
				splitImage=(Image)(resources.GetObject("SplitImage"));
			}
			if (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right)
			{
				splitImage=(Image)(resources.GetObject("SplitImage"));
				splitImage.RotateFlip(RotateFlipType.Rotate90FlipNone);
			}
			resized=true;
			this.Invalidate();
		}

	}
}
