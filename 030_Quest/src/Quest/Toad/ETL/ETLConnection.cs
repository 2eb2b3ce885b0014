/*
 * Draws and tracks a single link between an output connector and an input connector on the ETL
 * designer surface. The Input and Output setters subscribe to a connector's AttachmentPointChanged
 * and Disposed events, mark the connector with this connection, copy its point and direction, and
 * write the data-flow pairing into output.Output.Input. While one end is loose, its position comes
 * from InputPoint or OutputPoint, which the designer sets during a drag. Painting and hit-testing
 * use a polyline that CalculateBounds rebuilds through PathFinder only when an endpoint or
 * direction has changed since the last build. Point, selection and attachment-point changes ask
 * the parent designer to redraw the affected area.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.ETL;
using Quest.Toad.ETL.CommonSteps;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using DiagramDesigner;
using Quest.FastETL;

namespace Quest.Toad.ETL
{
    public class ETLConnection : IDisposable
    {
        /// <summary>
        /// ArrowWidth and ArrowHeight size the arrow cap at the end of the line. LineWidth is both
        /// the pen width and the padding added around the bounds so the stroke is not clipped at
        /// the edges.
        /// </summary>
        private const int ArrowWidth = 3;
        private const int ArrowHeight = 4;
        private const int LineWidth = 2;

        private ETLInputControl input;
        private ETLOutputControl output;
        private Point inputPoint;
        private Point outputPoint;
        private ETLTargetControl.DirectionEnum inputDirection;
        private ETLTargetControl.DirectionEnum outputDirection;
        /// <summary>
        /// The last* fields hold the endpoints and directions used for the previous path build, so
        /// CalculateBounds can skip PathFinder when nothing has moved.
        /// </summary>
        private ETLTargetControl.DirectionEnum lastInputDirection;
        private ETLTargetControl.DirectionEnum lastOutputDirection;
        private Point lastInputPoint;
        private Point lastOutputPoint;
        /// <summary>
        /// Bounding box of the path plus the arrow area, padded by LineWidth. The designer uses it
        /// to invalidate regions and to test against the paint clip.
        /// </summary>
        private Rectangle paintRectangle;
        /// <summary>
        /// Polyline handed to DrawLines. Its last point receives the end cap and is the centre of
        /// GetArrowPoints.
        /// </summary>
        private Point[] points;
        private bool selected;
        /// <summary>
        /// Owning designer, which receives the redraw and removal requests.
        /// </summary>
        private ETLDesignerControl parent;

        public ETLConnection(ETLDesignerControl parent)
        {
            this.parent = parent;
        }

        public ETLInputControl Input
        {
            get { return input; }
            set
            {
                // The old connector is unhooked first so it can no longer move or remove this
                // connection. Clearing its Connection makes it a valid drop target again, because
                // the designer only snaps to connectors whose Connection is null or the dragged
                // connection.
                if (input != value)
                {
                    //If it was connected to something, stop listening to it.
                    if (input != null)
                    {
                        input.AttachmentPointChanged -= UpdateConnection;
                        input.Disposed -= RemoveConnection;
                        input.Connection = null;
                    }

                    input = value;
                    //Start listening when something is connected
                    if (input != null)
                    {
                        input.AttachmentPointChanged += UpdateConnection;
                        input.Disposed += RemoveConnection;
                        input.Connection = this;
                        // The point and direction are copied now so a path can be built before the
                        // connector raises AttachmentPointChanged.
                        inputPoint = input.ConnectorPoint;
                        inputDirection = input.Direction;
                    }
                    // This keeps the model in step with the drawing: the output's model object
                    // feeds the input's model object, or feeds nothing once the input end is
                    // detached.
                    if (output != null)
                    {
                        output.Output.Input = input != null ? input.Input : null;
                    }
                }
            }
        }

        public ETLOutputControl Output
        {
            get { return output; }
            set
            {
                if (output != value)
                {
                    if (output != null)
                    {
                        output.AttachmentPointChanged -= UpdateConnection;
                        output.Disposed -= RemoveConnection;
                        output.Connection = null;
                        // The previous output's model link is cleared so it no longer feeds the
                        // input.
                        output.Output.Input = null;
                    }

                    output = value;
                    if (output != null)
                    {
                        output.AttachmentPointChanged += UpdateConnection;
                        output.Disposed += RemoveConnection;
                        output.Connection = this;
                        outputPoint = output.ConnectorPoint;
                        outputDirection = output.Direction;
                        // The model link is wired by whichever setter runs second, so it works
                        // whether Input or Output is assigned first.
                        output.Output.Input = input != null ? input.Input : null;
                    }
                }
            }
        }

        /// <summary>
        /// Pixel slack used by PointOnConnection, both around each segment's box and for the
        /// distance from the line.
        /// </summary>
        private const int tolerance = 4;


        public Point InputPoint
        {
            get { return inputPoint; }
            set
            {
                // Assignments are ignored while an input connector is attached, because that end
                // then follows the connector through UpdateConnection.
                if (input == null)
                {
                    inputPoint = value;
                    parent.RedrawConnection(this);
                }
            }
        }


        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected != value)
                {
                    selected = value;
                    parent.RedrawConnection(this);
                }
            }
        }
        public Point OutputPoint
        {
            get { return outputPoint; }
            set
            {
                if (output == null)
                {
                    outputPoint = value;
                    parent.RedrawConnection(this);
                }
            }
        }

        public ETLTargetControl.DirectionEnum InputDirection
        {
            get { return inputDirection; }
            // This setter does not redraw. The designer sets the direction just before InputPoint,
            // and that setter triggers the redraw.
            set { inputDirection = value; }
        }

        public ETLTargetControl.DirectionEnum OutputDirection
        {
            get { return outputDirection; }
            set { outputDirection = value; }
        }


        private void CalculateBounds()
        {
            // The path is rebuilt only when one of the four tracked values differs from the last
            // build.
            if (!lastInputPoint.Equals(inputPoint) || !lastOutputPoint.Equals(outputPoint) || inputDirection != lastInputDirection || outputDirection != lastOutputDirection)
            {

                lastInputPoint = inputPoint;
                lastOutputPoint = outputPoint;
                lastInputDirection = inputDirection;
                lastOutputDirection = outputDirection;

                // Three cases: both ends attached, only the input attached with a loose output
                // point, or only the output attached with a loose input point.
                if (input != null && output != null)
                {
                    points = PathFinder.GetConnectionLine(output, input, false).ToArray();
                }
                else if (input != null)
                {
                    points = PathFinder.GetConnectionLine(input, outputPoint, outputDirection).ToArray();
                    // The reversal makes the path run from the output side to the input end, as in
                    // the other branches where the output side is passed first, so the arrow lands
                    // at the input.
                    Array.Reverse(points);
                }
                else
                {
                    points = PathFinder.GetConnectionLine(output, inputPoint, inputDirection).ToArray();
                }

                if (points.Length > 0)
                {
                    bool first = true;
                    // The first point seeds the minimum and maximum. Starting from Point.Empty
                    // would pull the box toward the origin whenever every coordinate is positive.
                    Point minPoint = Point.Empty;
                    Point maxPoint = Point.Empty;
                    foreach (Point p in points)
                    {
                        if (first)
                        {
                            first = false;
                            minPoint = maxPoint = p;
                        }
                        else
                            CalcBounds(p, ref minPoint, ref maxPoint);
                    }

                    // Example: points (10,20), (10,60), (50,60) give a box from (10,20) to
                    // (50,60). The arrow points around (50,60) extend the maximum to (58,68), and
                    // padding by 2 gives a rectangle at (8,18) of size 52x52.
                    foreach (Point p in GetArrowPoints())
                        CalcBounds(p, ref minPoint, ref maxPoint);

                    minPoint.X-=LineWidth;
                    minPoint.Y-=LineWidth;
                    maxPoint.X+=LineWidth;
                    maxPoint.Y+=LineWidth;

                    paintRectangle =
                        new Rectangle(minPoint, 
                            new Size(maxPoint.X - minPoint.X, maxPoint.Y - minPoint.Y));
                }
                else
                    paintRectangle = Rectangle.Empty;
                
            }
        }

        private static void CalcBounds(Point point, ref Point p1, ref Point p2)
        {
            p1.X = Math.Min(p1.X, point.X);
            p1.Y = Math.Min(p1.Y, point.Y);

            p2.X = Math.Max(p2.X, point.X);
            p2.Y = Math.Max(p2.Y, point.Y);
        }

         
        /// <summary>
        /// Returns the end point with corners 8 pixels away on each axis, so the bounds cover the
        /// arrow cap whichever way the last segment points.
        /// </summary>
        private Point[] GetArrowPoints()
        {
            Point p = points[points.Length - 1];

            Point minPoint = new Point(p.X - 8, p.Y - 8);
            Point maxPoint = new Point(p.X + 8, p.Y + 8);

            return new[] { minPoint, p, maxPoint };
        }

        public void Paint(Graphics graphics)
        {
            // The bounds are recalculated first so that points reflects the current endpoints
            // before drawing.
            CalculateBounds();

            // The line is black when selected and gray otherwise. The custom end cap draws the
            // arrowhead at the last point.
            Pen selectedPen = new Pen(selected ? Color.Black : Color.Gray, LineWidth);
            selectedPen.LineJoin = LineJoin.Round;
            selectedPen.EndCap = LineCap.Custom;
            selectedPen.CustomEndCap = new AdjustableArrowCap(ArrowWidth, ArrowHeight);

            graphics.DrawLines(selectedPen, points);

        }

        public Rectangle PaintRectangle
        {
            get
            {
                CalculateBounds();
                return paintRectangle;
            }
        }

        /// <summary>
        /// Accepts the bounds in either order. Example: x=5 with bounds 10 and 2 and tolerance 4
        /// fails the first test (5 &lt; 6) but passes the second (-2 &lt;= 5 &lt;= 14).
        /// </summary>
        private bool IsBetween(int x, int bound1, int bound2, int tolerance)
        {
            if (x >= bound1 - tolerance && x <= bound2 + tolerance)
                return true;
            return x >= bound2 - tolerance && x <= bound1 + tolerance;
        }

        /// <summary>
        /// Walks each segment and, for the first one whose tolerance-expanded box contains p,
        /// returns that segment's line test.
        /// </summary>
        public bool PointOnConnection(Point p)
        {
            for (int i = 0; i < points.Length - 1; i++)
            {
                int X1 = points[i].X;
                int Y1 = points[i].Y;
                int X2 = points[i + 1].X;
                int Y2 = points[i + 1].Y;

                if (IsBetween(p.X, X1, X2, tolerance))
                {
                    if (IsBetween(p.Y, Y1, Y2, tolerance))
                    {
                        // Near-vertical segments, with a horizontal span of at most the tolerance,
                        // count as hits once inside the box. This also avoids dividing by zero
                        // when the span is zero.
                        if(Math.Abs(X2 - X1) <= tolerance)
                            return true;

                        //Collinear equation;
                        double m = (double)(Y2 - Y1) / (X2 - X1);
                        double c = -(m * X1) + Y1;

                        // Measures the vertical distance to y = m*x + c. Example: segment
                        // (0,0)-(100,50) gives m=0.5 and c=0, so p=(40,23) is 3 pixels from 20 and
                        // counts as a hit.
                        return Math.Abs(p.Y - (m*p.X + c)) <= tolerance;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Only event subscriptions and connector back-references are released here. The designer's
        /// RemoveConnection clears the output's model link before calling this.
        /// </summary>
        public void Dispose()
        {
            if (input != null)
            {
                input.AttachmentPointChanged -= UpdateConnection;
                input.Disposed -= RemoveConnection;
                input.Connection = null;
            }
            if (output != null)
            {
                output.AttachmentPointChanged -= UpdateConnection;
                output.Disposed -= RemoveConnection;
                output.Connection = null;
            }
        }

        /// <summary>
        /// Raised when either connector control is disposed, so removing a step also removes its
        /// connections.
        /// </summary>
        private void RemoveConnection(object sender, EventArgs e)
        {
            parent.RemoveConnection(this);
        }

        /// <summary>
        /// Both ends are re-read because the event does not say which connector moved.
        /// </summary>
        private void UpdateConnection(object sender, EventArgs e)
        {
            if (input != null)
            {
                inputPoint = input.ConnectorPoint;
                inputDirection = input.Direction;
            }
            if (output != null)
            {
                outputPoint = output.ConnectorPoint;
                outputDirection = output.Direction;
            }
            parent.RedrawConnection(this);
        }


    }
}
