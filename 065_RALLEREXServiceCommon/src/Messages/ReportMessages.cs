/*
 * Holds fixed error text for date range and request parameter checks on reports.
 */
namespace RALLEREXService.Common.Messages
{
    public static class ReportMessages
    {

        /// <summary>
        /// The YYYY-MM-DD form named here matches DATE_STRING_FORMAT in Constants.
        /// </summary>
        public const string INVALID_DATE_FORMAT = "The date parameter has an invalid format. Only ISO 8601 UTC date are accepted: YYYY-MM-DD.";

        public const string INVALID_DATE_PERIOD = "The start date must NOT later than end date.";

        public const string REQUEST_PARAMETER_INVALID = "The value of request parameter '{0}' is invalid.";

        public const string USERNAME_CANNOT_BE_NULL_OR_EMPTY_COMMON = "User's name cannot be null or empty.";
    }
}
