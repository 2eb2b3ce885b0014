/*
 * Holds fixed message text for domain credential, sync, group lookup and account validation
 * results; nothing here runs or keeps state. Templates with {0} or {1} slots need string.Format
 * with that many arguments, since a missing argument throws FormatException, while slot-free
 * constants are used as they are. Because these are public const fields, their text is copied into
 * each calling assembly at compile time, so an edit shows up there only after that assembly is
 * rebuilt.
 */
namespace RALLEREXService.Common.Messages
{
    public static class ADMessage
    {
        public const string DOMAIN_MISS_SAVED_CREDENTIALS = "Domain '{0}' does not have saved credentials.";

        /// <summary>
        /// Two slots, group first and domain second: string.Format(DOMAIN_MISS_GROUP, "Sales",
        /// "corp") gives "Cannot find group 'Sales' in domain 'corp'."
        /// </summary>
        public const string DOMAIN_MISS_GROUP = "Cannot find group '{0}' in domain '{1}'.";

        public const string DOMAIN_DESERIALIZE_FAILED = "Could not deserialize json data";

        /// <summary>
        /// The DOMAIN_STATUS_MESSAGE_ constants carry no slots and read as progress text for the
        /// stages of a sync.
        /// </summary>
        public const string DOMAIN_STATUS_MESSAGE_SYNCHING = "Synching users and groups...";

        public const string DOMAIN_STATUS_MESSAGE_SAVED_CREDENTIALS = "Validating saved credentials...";

        public const string DOMAIN_STATUS_MESSAGE_LOADING_USER = "Loading users...";

        public const string DOMAIN_STATUS_MESSAGE_LOADING_GROUP = "Loading groups...";

        public const string DOMAIN_STATUS_MESSAGE_SYNCHING_RALLEREX = "Synching with RALLEREX users and groups...";

        public const string DOMAIN_STATUS_MESSAGE_SAVING_INFO = "Saving updated users and groups...";

        public const string DOMAIN_ERROR_CANNOT_CONNECT_MYSQL = "Unable to connect to any of the specified MySQL hosts";

        public const string DOMAIN_ERROR_CANNOT_CONNECT_MYSQL_MSG = "Check to make sure the Toad Database Services are running.";

        public const string DOMAIN_ERROR_CANCEL_NO_SYNCING = "No sync in progress for domain '{0}'.";

        public const string DOMAIN_ERROR_DONOT_SAVEED_CREDENTIALS = "Domain '{0}' does not have saved credentials.";

        public const string DOMAIN_ERROR_ALREADY_SAVEED_CREDENTIALS = "Domain '{0}' already has saved credentials.";

        public const string DOMAIN_ERROR_ALREADY_IN_PROGRESS = "Sync for domain '{0}' already in progress.";

        public const string DOMAIN_ERROR_PARAMETER_REQUIRED = "Parameter '{0}' is required.";

        public const string DOMAIN_ERROR_DONOT_CONTAIN_GROUP = "AD domain does not contain list of domain groups.";

        public const string DOMAIN_ERROR_DOMAIN_NOT_FOUND = "A connection to the target specified in context could not be made.";

        public const string DOMAIN_ERROR_DOMAIN_NOT_FOUND_NAME = "Could not find the Distinguished Name of Domain: {0}.";

        /// <summary>
        /// Same slot order as DOMAIN_MISS_GROUP: the group ID goes in {0} and the domain in {1}.
        /// </summary>
        public const string DOMAIN_ERROR_DONOT_FIND_GROUP_IN_DOMAIN = "Could not find group ID '{0}' in domain '{1}'";

        public const string DOMAIN_VALIDATE_USER_DISABLEED = "User account '{0}' is disabled.";

        public const string DOMAIN_VALIDATE_PASSWORD_EXPIRED = "Password for user account '{0}' has expired.";

        public const string DOMAIN_VALIDATE_USER_EXPIRED = "Password for user account '{0}' has expired.";

        public const string DOMAIN_VALIDATE_USER_LOCKED = "User account '{0}' is locked.";

        public const string DOMAIN_VALIDATE_USER_PWD_INCORRECT = "The user name or password is incorrect.";
    }
}
