/*
 * Draws a step's round connector and gives the points where a connection line attaches. Subclasses
 * choose the facing direction and build a new connection; this base class keeps the current
 * connection and repaints when it changes. It raises AttachmentPointChanged whenever its location
 * changes. A left press on a connector whose parent is the designer captures the mouse on the
 * designer and hands it a connection to drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.ETL.CommonSteps
{
    /// <summary>
    /// A connector of a step on the designer surface. It sits on the surface itself, next to its
    /// step, and a connection line is drawn to its ConnectorPoint. Pressing it starts dragging a new
    /// connection from it.
    /// </summary>
    public abstract class ETLTargetControl : Control
    {
        public enum DirectionEnum
        {
            None,
            Up,
            Down,
            Left,
            Right
        }

        /// <summary>
        /// Width and height of every connector in pixels; ConnectorRect widens this by half on each
        /// side.
        /// </summary>
        internal const int ConnectorSize = 10;

        private ETLConnection connection;

        protected ETLTargetControl(DirectionEnum direction)
        {
            Direction = direction;
            Size = new Size(ConnectorSize, ConnectorSize);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            // Only a move raises AttachmentPointChanged; a resize does not.
            LocationChanged += (s, e) => OnAttachmentPointChanged();
        }

        public DirectionEnum Direction { get; protected set; }

        public ETLConnection Connection
        {
            get { return connection; }
            set
            {
                // Assigning the same connection again skips the repaint.
                if (connection != value)
                {
                    connection = value;
                    Invalidate();
                }
            }
        }

        /// <summary>The point on the surface where a connection line attaches: the middle of the side facing Direction.</summary>
        public Point ConnectorPoint
        {
            get
            {
                switch (Direction)
                {
                    case DirectionEnum.Up: return new Point(Left + Width / 2, Top);
                    case DirectionEnum.Down: return new Point(Left + Width / 2, Bottom);
                    case DirectionEnum.Left: return new Point(Left, Top + Height / 2);
                    case DirectionEnum.Right: return new Point(Right, Top + Height / 2);
                    // None, or any value not listed, attaches at the center.
                    default: return new Point(Left + Width / 2, Top + Height / 2);
                }
            }
        }

        /// <summary>The area on the surface that accepts a dragged connection.</summary>
        public Rectangle ConnectorRect
        {
            get
            {
                Rectangle r = Bounds;
                // With ConnectorSize 10, a connector at (100,50) sized 10x10 accepts drops in the
                // 20x20 rectangle starting at (95,45).
                r.Inflate(ConnectorSize / 2, ConnectorSize / 2);
                return r;
            }
        }

        public event EventHandler AttachmentPointChanged;

        protected virtual void OnAttachmentPointChanged()
        {
            EventHandler handler = AttachmentPointChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected abstract ETLConnection CreateDraggedConnection(ETLDesignerControl designer);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            ETLDesignerControl designer = Parent as ETLDesignerControl;
            if (designer != null && e.Button == MouseButtons.Left)
            {
                // An existing connection is picked up and dragged again; a new one is made only
                // when the connector is free.
                ETLConnection dragged = Connection ?? CreateDraggedConnection(designer);
                // Capture goes to the designer rather than this control, so the designer receives
                // the later mouse moves and the release.
                designer.Capture = true;
                designer.DragConnection(dragged);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = ClientRectangle;
            // Shrinking by one pixel keeps the outline's right and bottom edges inside the client
            // area.
            r.Width -= 1;
            r.Height -= 1;
            // SteelBlue marks a connected connector, white a free one.
            using (Brush b = new SolidBrush(Connection != null ? Color.SteelBlue : Color.White))
                e.Graphics.FillEllipse(b, r);
            e.Graphics.DrawEllipse(Pens.DimGray, r);
            base.OnPaint(e);
        }
    }
}
