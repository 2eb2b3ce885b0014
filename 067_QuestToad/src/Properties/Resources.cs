/*
 * Each image property draws a new 32×32 bitmap on every get: a filled circle in the property's
 * colour with a bold white letter centred on it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Quest.Toad.Properties
{
	/// <summary>
	/// The images of the automation activities on the design surface (drawn here: the part came
	/// without its resource file).
	/// </summary>
	internal static class Resources
	{
		internal static Image copy_file
		{
			get { return Draw(Color.SteelBlue, "C"); }
		}

		internal static Image data_visualization
		{
			get { return Draw(Color.SeaGreen, "V"); }
		}

		internal static Image schema_compare
		{
			get { return Draw(Color.DarkOrange, "S"); }
		}

		private static Image Draw(Color color, string letter)
		{
			Bitmap bitmap = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (Brush brush = new SolidBrush(color))
			using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				// The 1-pixel inset keeps the anti-aliased edge inside the 32-pixel bitmap.
				g.FillEllipse(brush, 1, 1, 30, 30);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(letter, font, Brushes.White, new RectangleF(0, 0, 32, 32), format);
			}
			// The graphics, brush and font are disposed here, but the bitmap is not; it passes to
			// the caller.
			return bitmap;
		}
	}
}
