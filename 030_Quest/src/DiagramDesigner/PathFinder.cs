/*
 * Builds the corner points of a line made of horizontal and vertical segments between two
 * connectors. Both overloads pass a start point and direction, and an end point and direction, to
 * Route. Route steps Margin pixels out of each end and joins the two stepped points with a dogleg
 * through their midpoint, which always gives six points.
 */
using System.Collections.Generic;
using System.Drawing;
using Quest.Toad.ETL.CommonSteps;

namespace DiagramDesigner
{
    /// <summary>
    /// Routes a connection line between two connectors with horizontal and vertical segments: it
    /// leaves each connector in the connector's direction, then meets in the middle.
    /// </summary>
    internal static class PathFinder
    {
        /// <summary>
        /// Length in pixels of the straight stub drawn out of each end before the line turns.
        /// </summary>
        private const int Margin = 12;

        /// <summary>
        /// The line leaves the output's connector point and arrives at the input's, each in that
        /// control's own Direction.
        /// </summary>
        internal static List<Point> GetConnectionLine(ETLOutputControl source, ETLInputControl sink, bool showLastLine)
        {
            return Route(source.ConnectorPoint, source.Direction, sink.ConnectorPoint, sink.Direction);
        }

        /// <summary>
        /// The sink is a bare point, so preferredOrientation supplies the direction of its end
        /// stub.
        /// </summary>
        internal static List<Point> GetConnectionLine(ETLTargetControl source, Point sinkPoint, ETLTargetControl.DirectionEnum preferredOrientation)
        {
            return Route(source.ConnectorPoint, source.Direction, sinkPoint, preferredOrientation);
        }

        /// <summary>
        /// None, or any other value, returns p unchanged, so that stub has zero length and the
        /// point repeats in the list.
        /// </summary>
        private static Point Step(Point p, ETLTargetControl.DirectionEnum direction)
        {
            switch (direction)
            {
                case ETLTargetControl.DirectionEnum.Up: return new Point(p.X, p.Y - Margin);
                case ETLTargetControl.DirectionEnum.Down: return new Point(p.X, p.Y + Margin);
                case ETLTargetControl.DirectionEnum.Left: return new Point(p.X - Margin, p.Y);
                case ETLTargetControl.DirectionEnum.Right: return new Point(p.X + Margin, p.Y);
                default: return p;
            }
        }

        private static List<Point> Route(Point start, ETLTargetControl.DirectionEnum startDirection, Point end, ETLTargetControl.DirectionEnum endDirection)
        {
            List<Point> points = new List<Point>();
            points.Add(start);
            Point a = Step(start, startDirection);
            Point b = Step(end, endDirection);
            points.Add(a);
            // None counts as vertical, so a start with no direction bends through a horizontal
            // middle segment.
            bool vertical = startDirection == ETLTargetControl.DirectionEnum.Up || startDirection == ETLTargetControl.DirectionEnum.Down
                || startDirection == ETLTargetControl.DirectionEnum.None;
            if (vertical)
            {
                // Example: stepping Down from (10,10) gives a=(10,22), and stepping Up from
                // (50,100) gives b=(50,88). Then midY=55, which adds (10,55) and (50,55). Integer
                // division drops any fraction.
                int midY = (a.Y + b.Y) / 2;
                points.Add(new Point(a.X, midY));
                points.Add(new Point(b.X, midY));
            }
            else
            {
                // The start leaves sideways, so midX splits the x gap and the middle segment is
                // vertical.
                int midX = (a.X + b.X) / 2;
                points.Add(new Point(midX, a.Y));
                points.Add(new Point(midX, b.Y));
            }
            // The order is start, start stub, two bend points, end stub, end, and it stays the
            // same even when some of the points coincide.
            points.Add(b);
            points.Add(end);
            return points;
        }
    }
}
