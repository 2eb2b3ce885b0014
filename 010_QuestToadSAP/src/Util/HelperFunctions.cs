using System;

namespace Quest.Toad.SAP.Util
{
    /// <summary>
    /// Size conversions with 1024 per step, e.g. 1048576 bytes to MB gives 1.
    /// </summary>
    public static class HelperFunctions
    {
        private const int _conversionValue = 1024;
        public enum FileSizeUoM
        {
            B,
            KB,
            MB,
            GB,
            TB,
            PB
        }

        /// <summary>
        /// Convert the byte value to any size
        /// </summary>
        /// <param name="bytes">Size in bytes</param>
        /// <param name="uom">Unit size to convert to</param>
        /// <returns>The bytes in the unit of measure denoted in UoM</returns>
        public static double ConvertBytes(double bytes, HelperFunctions.FileSizeUoM uom)
        {
            switch (uom)
            {
                case HelperFunctions.FileSizeUoM.B:
                    return (bytes);
                case HelperFunctions.FileSizeUoM.KB:
                    return (bytes / _conversionValue);
                case HelperFunctions.FileSizeUoM.MB:
                    return (bytes / Math.Pow(_conversionValue, 2));
                case HelperFunctions.FileSizeUoM.GB:
                    return (bytes / Math.Pow(_conversionValue, 3));
                case HelperFunctions.FileSizeUoM.TB:
                    return (bytes / Math.Pow(_conversionValue, 4));
                case HelperFunctions.FileSizeUoM.PB:
                    return (bytes / Math.Pow(_conversionValue, 5));
                default:
                    return (bytes);
            }
        }

        /// <summary>
        /// Convert the KB value to any size
        /// </summary>
        /// <param name="bytes">Size in KB</param>
        /// <param name="uom">Unit size to convert to</param>
        /// <returns>The bytes in the unit of measure denoted in UoM</returns>
        public static double ConvertKB(double bytes, HelperFunctions.FileSizeUoM uom)
        {
            switch (uom)
            {
                case HelperFunctions.FileSizeUoM.B:
                    return (bytes * _conversionValue);
                case HelperFunctions.FileSizeUoM.KB:
                    return (bytes);
                case HelperFunctions.FileSizeUoM.MB:
                    return (bytes / Math.Pow(_conversionValue, 1));
                case HelperFunctions.FileSizeUoM.GB:
                    return (bytes / Math.Pow(_conversionValue, 2));
                case HelperFunctions.FileSizeUoM.TB:
                    return (bytes / Math.Pow(_conversionValue, 3));
                case HelperFunctions.FileSizeUoM.PB:
                    return (bytes / Math.Pow(_conversionValue, 4));
                default:
                    return (bytes);
            }
        }

        /// <summary>
        /// Convert the KB value to any size
        /// </summary>
        /// <param name="bytes">Size in KB</param>
        /// <param name="uom">Unit size to convert to</param>
        /// <returns>The bytes in the unit of measure denoted in UoM</returns>
        public static double ConvertKB(Sybase.Data.AseClient.AseDecimal bytes, HelperFunctions.FileSizeUoM uom)
        {
            // Converted to double first, so the result is the same as the double overload.
            double b = bytes.ToDouble();
            switch (uom)
            {
                case HelperFunctions.FileSizeUoM.B:
                    return (b * _conversionValue);
                case HelperFunctions.FileSizeUoM.KB:
                    return (b);
                case HelperFunctions.FileSizeUoM.MB:
                    return (b / Math.Pow(_conversionValue, 1));
                case HelperFunctions.FileSizeUoM.GB:
                    return (b / Math.Pow(_conversionValue, 2));
                case HelperFunctions.FileSizeUoM.TB:
                    return (b / Math.Pow(_conversionValue, 3));
                case HelperFunctions.FileSizeUoM.PB:
                    return (b / Math.Pow(_conversionValue, 4));
                default:
                    return (b);
            }
        }

        /// <summary>
        /// Convert the byte value to the most appropriate unit of measure
        /// </summary>
        /// <param name="bytes">Size in bytes</param>
        /// <returns>The bytes in the most appropriate unit of measure</returns>
        public static double AutoConvertBytes(double bytes, out HelperFunctions.FileSizeUoM uom)
        {
            // Picks the largest unit whose threshold the value reaches; below 1024, or negative,
            // it stays B. E.g. 1536 bytes gives 1.5 KB.
            uom = HelperFunctions.FileSizeUoM.B;

            if (bytes >= Math.Pow(_conversionValue, 5))
                uom = HelperFunctions.FileSizeUoM.PB;
            else if (bytes >= Math.Pow(_conversionValue, 4))
                uom = HelperFunctions.FileSizeUoM.TB;
            else if (bytes >= Math.Pow(_conversionValue, 3))
                uom = HelperFunctions.FileSizeUoM.GB;
            else if (bytes >= Math.Pow(_conversionValue, 2))
                uom = HelperFunctions.FileSizeUoM.MB;
            else if (bytes >= Math.Pow(_conversionValue, 1))
                uom = HelperFunctions.FileSizeUoM.KB;

            return (ConvertBytes(bytes, uom));
        }

        /// <summary>
        /// Convert the KB value to the most appropriate unit of measure
        /// </summary>
        /// <param name="bytes">Size in bytes</param>
        /// <returns>The bytes in the most appropriate unit of measure</returns>
        public static double AutoConvertKB(double bytes, out HelperFunctions.FileSizeUoM uom)
        {
            // Input in KB; 1024 KB or more becomes MB, and any value under 1024, zero or negative
            // included, stays KB.
            uom = HelperFunctions.FileSizeUoM.KB;

            if (bytes >= Math.Pow(_conversionValue, 4))
                uom = HelperFunctions.FileSizeUoM.PB;
            else if (bytes >= Math.Pow(_conversionValue, 3))
                uom = HelperFunctions.FileSizeUoM.TB;
            else if (bytes >= Math.Pow(_conversionValue, 2))
                uom = HelperFunctions.FileSizeUoM.GB;
            else if (bytes >= Math.Pow(_conversionValue, 1))
                uom = HelperFunctions.FileSizeUoM.MB;
            else if (bytes >= Math.Pow(_conversionValue, 0))
                uom = HelperFunctions.FileSizeUoM.KB;

            return (ConvertKB(bytes, uom));
        }
    }
}
