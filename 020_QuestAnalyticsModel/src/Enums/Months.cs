/*
 * Calendar months numbered 1 to 12 as in dates, with NONE at 0 as the default value.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum Months
    {
        NONE = 0
        , JANUARY = 1
        , FEBRUARY = 2
        , MARCH = 3
        , APRIL = 4
        , MAY = 5
        , JUNE = 6
        , JULY = 7
        , AUGUST = 8
        , SEPTEMBER = 9
        , OCTOBER = 10
        , NOVEMBER = 11
        , DECEMBER = 12
    }
}
