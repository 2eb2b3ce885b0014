/*
 * Names the date and time parts a function can extract, with Normal as the one member naming no
 * part.
 */
namespace Quest.Talsaro.IMDDB.OperationManager
{
    public enum DateFunctions
    {
        GetDate,
        GetYear,
        GetMonth,
        GetDayOfYear,
        GetDayOfWeek,
        GetDay,
        GetHour,
        GetMinute,
        GetSecond,
        Normal
    }
}
