// Stand-in for the desktop host's WPF library: colours taken from the WinForms skin for the WPF views, and the expander arrows.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Media.Imaging;
using DevExpress.Skins;

namespace Quest.Toad.WPFCommon.ColorSetting
{
    public static class Colors
    {
        /// <summary>The colour of a selected (highlighted) item, as a WPF colour string.</summary>
        public const string HighlightedItem = "#FF3399FF";

        private static BitmapImage expandButton;
        private static BitmapImage collapseButton;

        public static BitmapImage ExpandButton
        {
            get { return expandButton ?? (expandButton = Arrow(true)); }
        }

        public static BitmapImage CollapseButton
        {
            get { return collapseButton ?? (collapseButton = Arrow(false)); }
        }

        /// <summary>The element's back colour (or its fore colour when back is false).</summary>
        public static Color GetColorFromSkinElement(SkinElement element, bool back)
        {
            if (element == null)
                return back ? SystemColors.Control : SystemColors.ControlText;
            return back ? element.Color.BackColor : element.Color.ForeColor;
        }

        /// <summary>
        /// A shade of the colour: a light colour is darkened and a dark one lightened by the given
        /// amount (0-255) on each channel.
        /// </summary>
        public static Color UpdateColor(Color color, int amount)
        {
            Color c = Color.FromArgb(color.ToArgb());
            int step = c.GetBrightness() > 0.5f ? -amount : amount;
            return Color.FromArgb(c.A, Clamp(c.R + step), Clamp(c.G + step), Clamp(c.B + step));
        }

        /// <summary>The colour as a WPF colour string, "#AARRGGBB".</summary>
        public static string ColorToString(Color color)
        {
            Color c = Color.FromArgb(color.ToArgb());
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.R, c.G, c.B);
        }

        private static int Clamp(int value)
        {
            return Math.Max(0, Math.Min(255, value));
        }

        /// <summary>A small grey arrow: pointing down (expand) or up (collapse).</summary>
        private static BitmapImage Arrow(bool down)
        {
            using (Bitmap bmp = new Bitmap(12, 12))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    PointF[] points = down
                        ? new[] { new PointF(2, 4), new PointF(10, 4), new PointF(6, 9) }
                        : new[] { new PointF(2, 8), new PointF(10, 8), new PointF(6, 3) };
                    g.FillPolygon(Brushes.DimGray, points);
                }
                MemoryStream stream = new MemoryStream();
                bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
