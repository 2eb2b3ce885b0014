/*
 * A panel that paints itself as a rounded rectangle with an optional drop shadow, border and
 * image, and clips its window region to that shape. Painting happens in OnPaintBackground, which
 * clamps the shadow offset and corner radius to the current size, builds outlines through
 * GetRoundPath, fills the shadow with a gradient, then calls FillBackGround for the body and
 * border. Every appearance property setter calls Invalidate, so the next paint picks up the
 * change. Several members override ResizePanel members for colour and size.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
namespace Quest.Toad.DimensionalBrowser
{
    public class QuestPanel : ResizePanel
    {

        private bool _RoundTopRCorner;
        private bool _RoundTopLCorner;
        private bool _RoundBottomRCorner;
        private bool _RoundBottomLCorner;
        private int _shadowOffSet;
        private int _roundCornerRadius;
        private Image _image;
        /// <summary>
        /// The border defaults to one pixel; a width of 0 or less suppresses it in FillBackGround.
        /// </summary>
        private int _borderWidth = 1;
        private Color _borderColor = Color.Gray;
        private Point _imageLocation = new Point(4, 4);
        public QuestPanel()
            : base()
        {

            // UserPaint together with AllPaintingInWmPaint routes all drawing through the paint
            // handlers here, and ResizeRedraw repaints on every resize so the shape follows the
            // new size.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // All four corners start rounded, but while the radius is 0 GetRoundPath still
            // produces a plain rectangle.
            this._RoundTopRCorner = true;
            this._RoundTopLCorner = true;
            this._RoundBottomRCorner = true;
            this._RoundBottomLCorner = true;

            // Copies the default colour into the fill colour before InitializeComponent runs.
            BackGroundColor = BackGroundColorDefault;

            InitializeComponent();
        }


        public bool RoundTopRCorner
        {
            get { return _RoundTopRCorner; }
            set
            {
                _RoundTopRCorner = value;
                Invalidate();
            }
        }

        public bool RoundTopLCorner
        {
            get { return _RoundTopLCorner; }
            set
            {
                _RoundTopLCorner = value;
                Invalidate();
            }
        }

        public bool RoundBottomRCorner
        {
            get { return _RoundBottomRCorner; }
            set
            {
                _RoundBottomRCorner = value;
                Invalidate();
            }
        }

        public bool RoundBottomLCorner
        {
            get { return _RoundBottomLCorner; }
            set
            {
                _RoundBottomLCorner = value;
                Invalidate();
            }
        }

        public int BorderWidth
        {
            get { return _borderWidth; }
            set
            {
                _borderWidth = value;
                Invalidate();
            }
        }

        public int ShadowOffSet
        {
            get { return _shadowOffSet; }
            set
            {
                // Negative input is stored as its magnitude, so -5 becomes 5; int.MinValue makes
                // Math.Abs throw OverflowException.
                _shadowOffSet = Math.Abs(value);
                Invalidate();
            }
        }

        public int RoundCornerRadius
        {
            get { return _roundCornerRadius; }
            set
            {
                _roundCornerRadius = Math.Abs(value);
                Invalidate();
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        public Point ImageLocation
        {
            get { return _imageLocation; }
            set
            {
                _imageLocation = value;
                Invalidate();
            }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        protected virtual void FillBackGround(System.Windows.Forms.PaintEventArgs e, System.Drawing.Drawing2D.GraphicsPath graphPath)
        {
            this.SuspendLayout();

            using (Brush br = new SolidBrush(this.ControlBackColor))
            {
                // The body is filled with ControlBackColor, then stroked with the border colour at
                // alpha 180 using a pen BorderWidth wide.
                e.Graphics.FillPath(br, graphPath);
                if (_borderWidth > 0)
                    e.Graphics.DrawPath(new Pen(Color.FromArgb(180, this._borderColor), _borderWidth), graphPath);
            }
            this.ResumeLayout();
        }

        protected Color BackGroundColor { get; set; }

        protected override Color ControlBackColor
        {
            get { return BackGroundColor; }
            set { BackGroundColor = value; }
        }

        public override Color BackGroundColorDefault
        {
            get
            {
                // An empty stored default falls back to the current fill colour; setting a default
                // also makes it the fill colour and repaints.
                if (this.mBackGroundColorDefault == Color.Empty)
                    return this.ControlBackColor;
                else
                    return this.mBackGroundColorDefault;
            }
            set
            {
                this.mBackGroundColorDefault = value;
                this.ControlBackColor = value;
                this.Invalidate();
            }
        }



        protected override Rectangle GetControlRectangle
        {
            get
            {
                // Leaves room for the shadow on the right and bottom: a 100x50 client area with
                // offset 5 gives 95x45.
                Rectangle r = this.ClientRectangle;
                r.Width = r.Width - ShadowOffSet;
                r.Height = r.Height - ShadowOffSet;
                return r;
            }
        }

        protected override Size MininumDisplaySize
        {
            get
            {
                // Keeps each side at least as large as the corner radius: MinimumSize 0x0 with
                // radius 10 yields 10x10, while 30x5 yields 30x10.
                Size sz = new Size(this.MinimumSize.Width, this.MinimumSize.Height);
                if (sz.Width < RoundCornerRadius)
                    sz.Width = RoundCornerRadius;
                if (sz.Height < RoundCornerRadius)
                    sz.Height = RoundCornerRadius;
                return sz;
            }
        }

        public GraphicsPath GetRoundPath(Rectangle r, int radius)
        {
            GraphicsPath graphPath = new GraphicsPath();
            // Whether to draw a plain rectangle depends on the field, not on the radius argument.
            if (this._roundCornerRadius <= 0)
                graphPath.AddRectangle(r);
            else
            {

                // Each arc uses newRadius as the side of its bounding square. Corners are added
                // clockwise from the top left, and an unrounded corner adds a zero-length line at
                // the corner point so the path passes through it; the final left edge closes the
                // outline.
                int newRadius = radius;
                // For example, height 20 with radius 12 gives 24 >= 20, so newRadius becomes
                // round(13.0) = 13.
                if (r.Height <= (radius * 2))
                {
                    //Resize the radius if the given height is less than the radius
                    newRadius = Convert.ToInt32(Math.Round(r.Height * 0.65, 0));
                }

                //Top left corner
                if (this.RoundTopLCorner)
                    graphPath.AddArc(r.X, r.Y, newRadius, newRadius, 180, 90);
                else
                    graphPath.AddLine(new Point(r.Left, r.Top), new Point(r.Left, r.Top));

                //Top right corner
                if (RoundTopRCorner)
                    graphPath.AddArc(r.X + r.Width - newRadius, r.Y, newRadius, newRadius, 270, 90);
                else
                    graphPath.AddLine(new Point(r.Left + r.Width, r.Top), new Point(r.Left + r.Width, r.Top));

                //Bottom right corner
                if (RoundBottomRCorner)
                    graphPath.AddArc(r.X + r.Width - newRadius, r.Y + r.Height - newRadius, newRadius, newRadius, 0, 90);
                else
                    graphPath.AddLine(new Point(r.Left + r.Width, r.Top + r.Height), new Point(r.Left + r.Width, r.Top + r.Height));

                //Bottom left corner
                if (RoundBottomLCorner)
                    graphPath.AddArc(r.X, r.Y + r.Height - newRadius, newRadius, newRadius, 90, 90);
                else
                    graphPath.AddLine(new Point(r.Left, r.Top + r.Height), new Point(r.Left, r.Top + r.Height));


                //Left Line
                if (RoundTopLCorner)
                    graphPath.AddLine(r.X, r.Y + r.Height - newRadius, r.X, r.Y + (newRadius / 2));
                else
                    graphPath.AddLine(r.X, r.Y + r.Height - newRadius, r.X, r.Y);
            }
            return graphPath;
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            // Base background painting runs first, and the shape is then drawn over it.
            base.OnPaintBackground(e);

            //Restrict the shadow, round radius and selected margin to something sensible given the control size

            int sOffset = Math.Min(Math.Min(this._shadowOffSet, this.Width - 2 * 1), this.Height - 2 * 1);
            // Both values are capped at two pixels below each side, so offset 10 on a panel 8 wide
            // gives 6; the guard below skips drawing when either side is 1 or less.
            int rC = Math.Min(Math.Min(this._roundCornerRadius, this.Width - 2 * 1), this.Height - 2 * 1);

            if (this.Width > 1 && this.Height > 1)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // r1 is the body at the origin, and r4 is the same size shifted down and right by
                // the offset to form the shadow.
                Rectangle r1 = new Rectangle(0, 0, this.Width - sOffset - 1, this.Height - sOffset - 1);
                // r2 and r3 are the body and shadow outlines widened by one pixel. Their
                // union becomes the control Region.
                Rectangle r2 = new Rectangle(-1, -1, this.Width - sOffset + 1, this.Height - sOffset + 1);
                Rectangle r3 = new Rectangle(sOffset - 1, sOffset - 1, this.Width - sOffset - 1, this.Height - sOffset - 1);
                Rectangle r4 = new Rectangle(sOffset, sOffset, this.Width - sOffset - 1, this.Height - sOffset - 1);

                GraphicsPath graphPathShadow = GetRoundPath(r4, rC);
                GraphicsPath graphPath = GetRoundPath(r1, rC);
                GraphicsPath gPath1 = GetRoundPath(r2, rC);
                GraphicsPath gPath2 = GetRoundPath(r3, rC);
                Region newRegion;

                if (sOffset > 0)
                {
                    // In a path gradient, position 0 is the outline and 1 is the centre, so the
                    // shadow fades in from transparent at its edge and reaches DimGray at alpha
                    // 180 a tenth of the way inward; Clamp keeps the brush from tiling.
                    using (PathGradientBrush pgBrush = new PathGradientBrush(graphPathShadow))
                    {
                        pgBrush.WrapMode = WrapMode.Clamp;
                        ColorBlend cb = new ColorBlend(3);
                        cb.Colors = new Color[3] { Color.Transparent, Color.FromArgb(180, Color.DimGray), Color.FromArgb(180, Color.DimGray) };
                        cb.Positions = new float[3] { 0f, .1f, 1f };
                        pgBrush.InterpolationColors = cb;
                        e.Graphics.FillPath(pgBrush, graphPathShadow);

                    }


                }

                // The body is drawn after the shadow, so it covers the part of the shadow it
                // overlaps.
                this.FillBackGround(e, graphPath);
                newRegion = new Region(gPath1);
                // The region is replaced only when there is a shadow; with offset 0 the control
                // keeps whatever region it already had.
                if (sOffset > 0)
                {
                    newRegion.Union(new Region(gPath2));
                    this.Region = newRegion;
                }

                // The image is drawn at its own size at ImageLocation, which defaults to (4, 4).
                if (_image != null)
                    e.Graphics.DrawImageUnscaled(_image, _imageLocation);
            }
        }


    }


}
