/*
 * Carries one trend line's calculation settings, all set together by the constructor.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
    public class TrendLineDetails
    {
        public int Degree { get; set; }

        public int Window { get; set; }

        public FilterType MovingAvgType { get; set; }

        public TrendOption Option { get; set; }

        /// <summary>
        /// No MovingAvgType is derived from the option here; the caller passes both.
        /// </summary>
        public TrendLineDetails(TrendOption option, FilterType movingAvgType, int degree, int window)
        {
            Option = option;
            MovingAvgType = movingAvgType;
            Degree = degree;
            Window = window;
        }
    }

}
