/*
 * Unpacks six bytes into a Version: the first three bytes give major, minor and build, and the
 * last three are weighted 100, 10 and 1, so bytes 10,5,0,0,1,2 give 10.5.0.12.
 */
using System;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public static class CodeLevelsVersionExtensions
    {
        public static Version ParseVersionLevel(this byte[] packed)
        {
            // Fewer than six bytes throws IndexOutOfRangeException.
            byte first = packed[0];
            byte second = packed[1];
            byte third = packed[2];
            byte fourthHigh = packed[3];
            byte fourthMiddle = packed[4];
            byte fourthLow = packed[5];
            return new Version(first, second, third, fourthHigh * 100 + fourthMiddle * 10 + fourthLow);
        }
    }
}
