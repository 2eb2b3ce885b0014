using System.Collections.Generic;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// Orders grid panels so that the one lower on screen, or further left on the same row, sorts
    /// after the other. It returns 1, 0 or -1.
    /// </summary>
    internal class ResizeableToadGridControlComparer : IComparer<ResizeableToadGridControl>
    {
        public int Compare(ResizeableToadGridControl x, ResizeableToadGridControl y)
        {
            if (x.Location.Y < y.Location.Y)
                return 1;
            if (x.Location.Y > y.Location.Y)
                return -1;
            if (x.Location.Y == y.Location.Y)
            {
                if (x.Location.X < y.Location.X)
                    return 1;
                if (x.Location.X > y.Location.X)
                    return -1;
            }
            return 0;
        }
    }
}
