using System.Globalization;

namespace Quest.Reactive.Extensions
{
    public static class NumberFixedFormatExtensions
    {
        //it is different between windows and linux when format a double value, see discussion https://github.com/dotnet/runtime/issues/33738
        //Different platform shows different results, on Windows 1.5+2.0= 3.50000000000000000E+000; but on Linux it is 3.5
        //format with fixed culture
        private const string C_FixedCulture = "en-US";
        private const string C_FixedPointFormatSpecifier = "F";

        /// <summary>
        /// Always two decimals with en-US separators, e.g. 3.5 gives "3.50" on every platform and
        /// for every user culture.
        /// </summary>
        public static string ToStringWithStandardFormat(this double aValue)
        {

            return aValue.ToString(C_FixedPointFormatSpecifier, CultureInfo.CreateSpecificCulture(C_FixedCulture));
        }
    }
}
