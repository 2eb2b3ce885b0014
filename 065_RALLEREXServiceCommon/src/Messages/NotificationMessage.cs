/*
 * Holds fixed error text for notification requests: content type, body, parameter and recipient
 * checks, and unknown IDs or users.
 */
namespace RALLEREXService.Common.Messages
{
    /// <summary>
    /// Stores all messages related to Notification Management.
    /// </summary>
    public static class NotificationMessage
    {
        /// <summary>
        /// The request content type is invalid.
        /// </summary>
        public const string REQUEST_CONTENT_TYPE_INVALID
            = "Request ContentType must be 'application/json'";

        public const string REQUEST_BODY_INVALID
            = "Request body is invalid or empty";

        public const string CREATE_NOTIFICATION_PARAMETER_MISSING
            = "Please provide a value for '{0}' parameter.";

        /// <summary>
        /// The three role names live only in this text, so they must be edited here whenever the
        /// accepted recipient values change.
        /// </summary>
        public const string CREATE_NOTIFICATION_RECIPIENT_ILLEGAL
            = "The valid values for recipient are: 'ADMIN','STANDARD','POWER'.";

        public const string CREATE_NOTIFICATION_RECIPIENTS_MISSING
            = "Please provide a value for either 'recipient' or 'recipients' parameter.";

        public const string CREATE_NOTIFICATION_RECIPIENTS_CONFLICT
            = "Request body contains values for both 'recipient' and 'recipients' parameters. Please provide only one.";

        /// <summary>
        /// {0} is placed bare with no quotes, e.g. string.Format(NOTIFICATION_ID_INVALID, 42) gives
        /// "The notification id 42 is invalid".
        /// </summary>
        public const string NOTIFICATION_ID_INVALID
            = "The notification id {0} is invalid";

        public const string USER_NOT_FOUND = "User '{0}' does not exist.";
    }
}
