/*
 * Produces random test values as strings, numbers, dates and byte arrays, plus arrays of distinct
 * values, all drawing from one shared Random. Decimals are handled as digit strings:
 * GenerateDecimal builds an integer part and then a fraction, retrying each until the LessThan and
 * GreaterThan string comparisons place it within min and max. The unique-array methods either
 * permute indices with GenerateIntMasUnique and then encode or offset them, or draw repeatedly and
 * drop duplicates until count values exist. TableOptions holds a row count that defaults to 10.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Quest.Toad.SAP.DataGenerator
{
    public static class RandomGenerate
    {
        #region Declaration

        /// <summary>
        /// Returns true with odds set by a percentage: at or below 0 it is never true, and at or
        /// above 100 it is always true. In between, it compares a draw of 0..99 with the
        /// percentage, so 30 passes for draws 0 through 30.
        /// </summary>
        internal static bool ThrowDie(int nChancePercent)
        {
            if (nChancePercent <= 0)
            { return false; }
            if (nChancePercent >= 100)
            { return true; }
            return Rand.Next(100) <= nChancePercent;
        }

        /// <summary>
        /// A new NumberFormatInfo is culture-independent, so decimals format with '.', which is the
        /// separator LessThan and GreaterThan split on.
        /// </summary>
        private static readonly NumberFormatInfo NumFormat = new NumberFormatInfo();
        /// <summary>
        /// One generator is shared by every method here, so each result depends on how many draws
        /// came before it.
        /// </summary>
        private static readonly Random Rand = new Random();

        public static DataGeneratorOptions Options { get; set; }
        #endregion

        #region generate
        #region just value between. including min and max
        /// <summary>
        /// Length is drawn from minLenght through maxLenght inclusive, because Next excludes its
        /// upper bound and maxLenght + 1 is passed; for example, 3 and 5 give a length of 3, 4 or
        /// 5.
        /// </summary>
        public static string GenerateString(int minLenght, int maxLenght)
        {
            return GenerateString(Rand.Next(minLenght, maxLenght + 1));
        }

        private static string GenerateString(int l)
        {
            var str = new char[l];
            var endValue = new byte[l];
            Rand.NextBytes(endValue);

            for (int i = 0; i < l; i++)
            {
                // Each random byte maps to an uppercase letter 'A'..'Z' by taking it modulo 26 and
                // adding the code of 'A'.
                str[i] = (char)((endValue[i]) % 26 + 65);
            }
            return new string(str);
        }

        /// <summary>
        /// min and max are decimal strings with an optional leading '-' and a '.' separator. The
        /// integer part is drawn first against integer-only bounds, then scale fraction digits are
        /// drawn until the whole value lies within min..max, and each stage throws
        /// ArithmeticException after a million tries. Example: precision 5, scale 2, min "-10", max
        /// "50": an integer such as "-7" passes, then a fraction such as "35" gives "-7.35".
        /// </summary>
        public static string GenerateDecimal(int precision, int scale, string min, string max)
        {
            #region 1. int part
            string resInt;
            int i = 0;
            do
            {
                if (++i > 1000000)
                { throw new ArithmeticException("Unable to generate correct DECIMAL value."); }
                // && binds tighter than ||. When both bounds lie strictly between -1 and 1, or
                // there are no integer digits, the integer part is just a sign and 0, and break
                // skips the range check.
                if (min.GreaterThan("-1", true) && min.LessThan("1", true) && max.GreaterThan("-1", true) && max.LessThan("1", true) || precision == scale)
                {
                    resInt = GetSign(min, max) + "0";
                    break;
                }
                else
                {
                    // The integer part has 1 to precision - scale digits.
                    int len = Rand.Next(1, precision - scale + 1);
                    // The first digit is 0..9; TrimStart drops leading zeros and an empty result
                    // becomes 0.
                    var sb = new StringBuilder(Rand.Next(10).ToString());
                    for (int j = 1; j < len; j++)
                    {
                        sb.Append(Rand.Next(10));
                    }
                    var digits = sb.ToString(0, len).TrimStart('0');
                    resInt = GetSign(min, max) + (digits.Length == 0 ? "0" : digits);
                }
            }
            while (resInt.LessThan(min, true) || resInt.GreaterThan(max, true));


            #endregion

            #region 2. scale

            string resScale = string.Empty;
            // With scale 0 no fraction is drawn and the result carries no separator.
            if (scale != 0)
            {
                i = 0;
                do
                {
                    if (++i > 1000000)
                    { throw new ArithmeticException("Unable to generate correct DECIMAL value."); }
                    var sb = new StringBuilder();
                    for (int j = 0; j < scale; j++)
                    {
                        sb.Append(Rand.Next(10));
                    }
                    resScale = sb.ToString();
                }
                while (LessThan(resInt + "." + resScale, min, false) || GreaterThan(resInt + "." + resScale, max, false));
            }
            #endregion

            // The separator comes from NumFormat, '.' by default, matching what the comparisons
            // parse.
            return resInt + (scale != 0 ? NumFormat.NumberDecimalSeparator + resScale : string.Empty);
        }

        /// <summary>
        /// A bound counts as negative only if '-' is its first character. Both negative forces '-',
        /// both non-negative gives no sign, and a range spanning zero picks either at even odds.
        /// </summary>
        private static string GetSign(string min, string max)
        {
            bool zmin = (min.IndexOf('-') == 0 ? true : false);
            bool zmax = (max.IndexOf('-') == 0 ? true : false);

            string result;
            if (zmin && zmax)
            { result = "-"; }
            else if (!zmin && !zmax)
            { result = string.Empty; }
            else
            { result = Rand.Next(2) == 1 ? "-" : string.Empty; }

            return result;
        }
        /// <summary>
        /// Compares two decimal strings without parsing them, and strictly, so equal values give
        /// false. Sign decides first, then the integer digit count assuming no leading zeros (fewer
        /// digits means smaller for positives and larger for negatives), then integer digits left
        /// to right. compareOnlyInt stops there; otherwise the shorter fraction is padded with
        /// zeros and compared digit by digit. Example: "-3" vs "-12" are both negative with 1 vs 2
        /// integer digits, so it returns false.
        /// </summary>
        public static bool LessThan(this string leftDecimal, string rightDecimal, bool compareOnlyInt)
        {
            bool zleft = (leftDecimal.IndexOf('-') == 0 ? true : false);
            bool zright = (rightDecimal.IndexOf('-') == 0 ? true : false);
            leftDecimal = leftDecimal.TrimStart('-');
            rightDecimal = rightDecimal.TrimStart('-');
            int leftDot = (leftDecimal.IndexOf('.') != -1 ? leftDecimal.IndexOf('.') : leftDecimal.Length);
            int rightDot = (rightDecimal.IndexOf('.') != -1 ? rightDecimal.IndexOf('.') : rightDecimal.Length);

            if (zleft && !zright)
            { return true; }
            if (zright && !zleft)
            { return false; }

            if (leftDot < rightDot)
            {
                if (!zleft)
                { return true; }
                return false;
            }
            if (rightDot < leftDot)
            {
                if (!zleft)
                { return false; }
                return true;
            }

            for (int i = 0; i < leftDot; i++)
            {
                if (leftDecimal[i] < rightDecimal[i])
                {
                    if (!zleft)
                    { return true; }
                    return false;
                }
                if (rightDecimal[i] < leftDecimal[i])
                {
                    if (!zright)
                    { return false; }
                    return true;
                }
            }
            if (compareOnlyInt)
            { return false; }
            
            // Takes the fraction digits after '.', or an empty string when there is none; the zero
            // padding makes "12.5" and "12.50" compare equal and return false.
            string leftLastPart = (leftDecimal.IndexOf('.') != -1 ? leftDecimal.Substring(leftDot + 1) : string.Empty);
            string rightLastPart = (rightDecimal.IndexOf('.') != -1 ? rightDecimal.Substring(rightDot + 1) : string.Empty);
            if (leftLastPart.Length > rightLastPart.Length)
            { rightLastPart += new string('0', leftLastPart.Length - rightLastPart.Length); }
            if (rightDecimal.Length > leftDecimal.Length)
            { leftLastPart += new string('0', rightLastPart.Length - leftLastPart.Length); }

            for (int i = 0; i < leftLastPart.Length; i++)
            {
                if (leftLastPart[i] < rightLastPart[i])
                {
                    if (!zleft)
                    { return true; }
                    return false;
                }
                if (rightLastPart[i] < leftLastPart[i])
                {
                    if (!zright)
                    { return false; }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirror of LessThan with the order reversed, and also strict, so equal values give false.
        /// Example: "9.9" vs "10" is positive with fewer integer digits, so it returns false before
        /// the fractions are looked at.
        /// </summary>
        public static bool GreaterThan(this string leftDecimal, string rightDecimal, bool compareOnlyInt)
        {
            bool zleft = (leftDecimal.IndexOf('-') == 0 ? true : false);
            bool zright = (rightDecimal.IndexOf('-') == 0 ? true : false);
            leftDecimal = leftDecimal.TrimStart('-');
            rightDecimal = rightDecimal.TrimStart('-');
            int leftDot = (leftDecimal.IndexOf('.') != -1 ? leftDecimal.IndexOf('.') : leftDecimal.Length);
            int rightDot = (rightDecimal.IndexOf('.') != -1 ? rightDecimal.IndexOf('.') : rightDecimal.Length);

            if (zleft && !zright)
            { return false; }
            if (zright && !zleft)
            { return true; }

            if (leftDot > rightDot)
            {
                if (!zleft)
                { return true; }
                return false;
            }
            if (rightDot > leftDot)
            {
                if (!zleft)
                { return false; }
                return true;
            }

            for (int i = 0; i < leftDot; i++)
            {
                if (leftDecimal[i] > rightDecimal[i])
                {
                    if (!zleft)
                    { return true; }
                    return false;
                }
                if (rightDecimal[i] > leftDecimal[i])
                {
                    if (!zright)
                    { return false; }
                    return true;
                }
            }
            if (compareOnlyInt)
            { return false; }

            string leftLastPart = (leftDecimal.IndexOf('.') != -1 ? leftDecimal.Substring(leftDot + 1) : string.Empty);
            string rightLastPart = (rightDecimal.IndexOf('.') != -1 ? rightDecimal.Substring(rightDot + 1) : string.Empty);
            if (leftLastPart.Length > rightLastPart.Length)
            { rightLastPart += new string('0', leftLastPart.Length - rightLastPart.Length); }
            if (rightDecimal.Length > leftDecimal.Length)
            { leftLastPart += new string('0', rightLastPart.Length - leftLastPart.Length); }

            for (int i = 0; i < leftLastPart.Length; i++)
            {
                if (leftLastPart[i] > rightLastPart[i])
                {
                    if (!zleft)
                    { return true; }
                    return false;
                }
                if (rightLastPart[i] > leftLastPart[i])
                {
                    if (!zright)
                    { return false; }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns 0..max inclusive. For int.MaxValue the bound is left as is so that max + 1
        /// cannot overflow, which leaves out int.MaxValue itself.
        /// </summary>
        private static int GenerateInt(int max)
        {
            if (max == int.MaxValue)
            { return Rand.Next(max); }
            return Rand.Next(max + 1);
        }
        /// <summary>
        /// Random.Next excludes its upper bound, so the result is min..max - 1, and equal bounds
        /// return min. The unique-array and blob methods get this range.
        /// </summary>
        public static int GenerateInt(int min, int max)
        {
            if (max < min)
            { throw new ArgumentException("max must be more or equal min"); }
            return Rand.Next(min, max);
        }
        /// <summary>
        /// The range may exceed int, so the tick difference is split into count whole blocks of
        /// int.MaxValue plus a remainder l. A block c in 0..count is drawn, and the last block only
        /// takes offsets up to l, so the result stays within min..max. Example: a
        /// 5,000,000,000-tick range gives count 2 and l 705,032,706.
        /// </summary>
        public static DateTime GenerateDate(DateTime min, DateTime max)
        {
            long max32 = int.MaxValue; //2147483647
            long timeDiff = (max - min).Ticks;
            long count = timeDiff / max32;
            long l = timeDiff % max32;
            long c = Rand.Next((int)count + 1);
            l = c == count ? Rand.Next((int)l + 1) : Rand.Next((int)max32);
            return new DateTime(max32 * c + l + min.Ticks);
        }
        private static bool GenerateBool(int falseFactor, int trueFactor)
        {
            if (trueFactor <= 0)
            { throw new ArgumentException("trueFactor must be more 0", "trueFactor"); }
            if (falseFactor <= 0)
            { throw new ArgumentException("falseFactor must be more 0", "falseFactor"); }
            // Draws from -falseFactor + 1 through trueFactor. There are falseFactor values at or
            // below 0 and trueFactor values above 0, so the odds are falseFactor to trueFactor;
            // for example, 1 and 3 draw 0..3 and return true three times in four.
            return Rand.Next(-falseFactor + 1, (trueFactor == int.MaxValue ? trueFactor : trueFactor + 1)) > 0;
        }
        /// <summary>
        /// Builds a value in 0..maxValue from two 16-bit halves. The high half is 0..maxHigh, and
        /// the low half is capped at maxLow only when the high half equals maxHigh. Example:
        /// 0x12345 has maxHigh 1 and maxLow 0x2345, so a high half of 1 allows low halves up to
        /// 0x2345.
        /// </summary>
        private static uint GenerateUint(uint maxValue)
        {
            var maxHigh = (int)(maxValue >> 16);
            var maxLow = (int)maxValue & 0xFFFF;
            var high = maxHigh > 0 ? GenerateInt(maxHigh) : 0;
            var low = GenerateInt((high == maxHigh) ? maxLow : 0xFFFF);
            return (uint)((high << 16) | low);
        }
        #endregion
        #region uniqueMas
        /// <summary>
        /// Makes count distinct strings. Each starts with a shuffled index 0..count-1 written in
        /// base 32, five bits per char with the lowest bits first, so all prefixes differ. Random
        /// letters then extend it to a length between lenMax and the larger of lenMin and the
        /// prefix length. The 32^lenMax check ensures every index fits in the prefix.
        /// </summary>
        private static string[] GenerateStringMasUnique(int count, int lenMin, int lenMax)
        {
            if (lenMax < lenMin)
            { throw new ArgumentException("lenMax can not be less then lenMin", "lenMax"); }
            if (Math.Pow(32, 6) < count)
            { throw new ArgumentException("count is overbig", "count"); }

            // Prefix length is the number of base-32 digits needed for count, e.g. 1000 gives 2,
            // capped at lenMax.
            var incrLenght = (int)(Math.Log10(count) / Math.Log10(32)) + 1;
            incrLenght = lenMax < incrLenght ? lenMax : incrLenght;

            if (Math.Pow(32, lenMax) < count)
            { throw new ArithmeticException(string.Format("Imposible to create {0} unique strings from {1} chars", count, lenMax)); }

            var uniqRange = GenerateIntMasUnique(count);
            var res = new string[count];

            for (var s = 0; s < count; s++)
            {
                var str = new char[incrLenght];
                for (var q = 0; q < incrLenght; q++)
                {
                    // Each char is the low five bits added to 'A', so chars run over the 32 codes
                    // from 'A' upward.
                    str[q] = (char)((uniqRange[s] & 31) + 65);
                    uniqRange[s] >>= 5;
                }

                res[s] = new string(str);

                if (lenMax > incrLenght)
                {
                    res[s] += GenerateString(Math.Max(0, lenMin - incrLenght), lenMax - incrLenght);
                }
            }
            return res;
        }

        /// <summary>
        /// Sparse shuffle: the dictionary holds only touched positions, and an absent key stands
        /// for itself. Each position from min to min + count - 1 swaps with a random position in
        /// min..max - 1, then the first count positions are read back; since swaps only permute
        /// values, all results are distinct. Example: count 2, min 0, max 10, with draws 7 then 0,
        /// gives {0:1, 1:7, 7:0} and returns 1, 7.
        /// </summary>
        private static int[] GenerateIntMasUnique(int count, int min, int max)
        {
            var res = new Dictionary<int, int>();
            for (var s = min; s < min + count; s++)
            {
                var i = GenerateInt(min, max);
                if (!res.ContainsKey(s))
                {
                    res.Add(s, s);
                }
                if (!res.ContainsKey(i))
                {
                    res.Add(i, i);
                }

                var tmp = res[s];
                res[s] = res[i];
                res[i] = tmp;
            }
            var ret = new int[count];
            for (var i = 0; i < count; i++)
            {
                ret[i] = res[i + min];
            }

            return ret;
        }
        /// <summary>
        /// Fills 0..count-1 and swaps each position with a random one, so the result is a
        /// permutation of those indices.
        /// </summary>
        private static int[] GenerateIntMasUnique(int count)
        {
            var res = new int[count];
            for (var i = 0; i < count; i++)
            {
                res[i] = i;
            }
            for (var s = 0; s < count; s++)
            {
                var i = Rand.Next(count);
                var tmp = res[s];
                res[s] = res[i];
                res[i] = tmp;
            }

            return res;
        }

        /// <summary>
        /// Draws until the set holds count distinct strings. This loop has no try limit of its own,
        /// so it ends only once the range has yielded count different values.
        /// </summary>
        private static string[] GenerateDecimalMasUnique(int count, decimal min, decimal max, int precision, int scale)
        {
            var result = new HashSet<string>();
            do
            {
                result.Add(GenerateDecimal(precision, scale,
                    min.ToString(NumFormat),
                    max.ToString(NumFormat)));
            } while (result.Count != count);
            var retArray = new string[count];
            result.CopyTo(retArray);
            return retArray;
        }
        /// <summary>
        /// Same loop with precision 34 and a scale drawn from 0..15 for each value.
        /// </summary>
        private static string[] GenerateDecfloatMasUnique(int count, decimal min, decimal max)
        {
            var result = new HashSet<string>();
            do
            {
                result.Add(GenerateDecimal(34, Rand.Next(16),
                    min.ToString(NumFormat),
                    max.ToString(NumFormat)));
            } while (result.Count != count);
            var retArray = new string[count];
            result.CopyTo(retArray);
            return retArray;
        }

        /// <summary>
        /// Duplicates by exact equality are redrawn. Contains scans the whole list, so cost grows
        /// with the square of count.
        /// </summary>
        private static double[] GenerateDoubleMasUnique(int count, double min, double max)
        {
            var mas = new List<double>();
            for (var i = 0; i < count;)
            {
                var db = GenerateDouble(min, max);
                if (mas.Contains(db))
                {
                    continue;
                }
                else
                {
                    mas.Add(db);
                    i++;
                }
            }
            return mas.ToArray();
        }
        /// <summary>
        /// Float version of the same redraw loop.
        /// </summary>
        private static float[] GenerateDoubleMasUnique(int count, float min, float max)
        {
            var mas = new List<float>();
            for (var i = 0; i < count;)
            {
                var db = GenerateFloat(min, max);
                if (mas.Contains(db))
                {
                    continue;
                }
                else
                {
                    mas.Add(db);
                    i++;
                }
            }
            return mas.ToArray();
        }

        /// <summary>
        /// When the years differ by more than 10, dates are drawn at tick precision and repeats are
        /// skipped. Shorter ranges use distinct whole-second offsets from min, each below the
        /// truncated total seconds.
        /// </summary>
        private static DateTime[] GenerateTimeStampMasUnique(int count, DateTime min, DateTime max)
        {
            var res = new List<DateTime>();
            if (max.Year - min.Year > 10)
            {
                while (res.Count < count)
                {
                    var d = GenerateDate(min, max);
                    if (!res.Contains(d))
                    { res.Add(d); }
                }
            }
            else
            {
                var b = (int)((max - min).TotalSeconds);
                foreach (var i in GenerateIntMasUnique(count, 0, b))
                {
                    res.Add(min.AddSeconds(i));
                }
            }
            return res.ToArray();
        }
        /// <summary>
        /// Uses distinct whole-day offsets from min, each below the truncated day count of the
        /// range.
        /// </summary>
        private static DateTime[] GenerateDateMasUnique(int count, DateTime min, DateTime max)
        {
            var res = new List<DateTime>();
            var b = (int)((max - min).TotalDays);
            foreach (var i in GenerateIntMasUnique(count, 0, b))
            {
                res.Add(min.AddDays(i));
            }
            return res.ToArray();
        }
        /// <summary>
        /// Offsets come only from the difference between the two times of day and are added to min,
        /// so every result keeps min's date.
        /// </summary>
        private static DateTime[] GenerateTimeMasUnique(int count, DateTime min, DateTime max)
        {
            var res = new List<DateTime>();
            var b = (int)((max.TimeOfDay - min.TimeOfDay).TotalSeconds);
            foreach (var i in GenerateIntMasUnique(count, 0, b))
            {
                res.Add(min.AddSeconds(i));
            }
            return res.ToArray();
        }
        #endregion

        #endregion

        /// <summary>
        /// Scales the range by a double in [0, 1) and rounds, so the result runs from min to max
        /// inclusive. Because the math goes through double, not every long is reachable when the
        /// range is wider than 2^53.
        /// </summary>
        private static long GenerateLong(long min, long max)
        {
            double diff = (double)max - (double)min; 
            double x = diff * Rand.NextDouble();
            return (long)(Math.Round(x) + min);
        }
        /// <summary>
        /// Length is min..max - 1 through GenerateInt, and the bytes are filled randomly.
        /// </summary>
        private static byte[] GenerateBlob(int min, int max)
        {
            var result = new byte[GenerateInt(min, max)];
            Rand.NextBytes(result);
            return result;
        }
        /// <summary>
        /// NextDouble is in [0, 1), so apart from floating-point rounding the result lies in [min,
        /// max).
        /// </summary>
        private static double GenerateDouble(double min, double max)
        {
            var diff = Rand.NextDouble();
            return diff * (max - min) + min;
        }
        private static float GenerateFloat(float min, float max)
        {
            return (float)GenerateDouble(min, max);
        }
    }
    /// <summary>
    /// Holds per-table settings; RowCount is 10 until set.
    /// </summary>
    public sealed class TableOptions
    {
        public TableOptions()
        {
            RowCount = 10;
        }
        public int RowCount { get; set; }
    }
}
