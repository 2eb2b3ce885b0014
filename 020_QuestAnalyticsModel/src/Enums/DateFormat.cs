/*
 * Named date format choices, valued 0 to 4.
 */
namespace Quest.Analytics.Model.Enums
{
    public enum DateFormat
    {
        IMDDBDateFormat,   //YYYY-MM-DD
        SyncfusionDateFormat, //MM/dd/yyyy
        SmartKeyDateFormat, // YYYYMMDD

        DisplayDateFormatNoTime,
        ApplicationDateFormat
    }
}
