/*
 * Holds fixed error text for health check repair and owner transfer requests; the {0} and {1}
 * slots are filled with string.Format and need a matching number of arguments.
 */
namespace RALLEREXService.Common.Messages
{
    public static class HealthCheckMessages
    {
        public const string HEALTH_CHECK_REPAIR_IDLIST_NULL = "Reapir id list can't be null.";

        /// <summary>
        /// Two slots: {0} follows "Health check is" and {1} follows "until this", so callers pass
        /// the status first.
        /// </summary>
        public const string HEALTH_CHECK_CANNOT_MANAGE = "Health check is {0}. You cannot manage it until this {1} is completed.";

        public const string HEALTH_CHECK_ID_IDLIST_NULL = "ID list for transfer owner cannot be null or empty.";

        public const string HEALTH_CHECK_USERNAME_NULL = "User's name for transfer owner cannot be null or empty.";

        public const string HEALTH_CHECK_CANNOT_TRANSFER = "Cannot transfer object owner to a disabled user '{0}'. Please enable the user first.";

        public const string HEALTH_CHECK_TRANSFER_SUCCESSFULLY = "These objects were not successfully transferred: {0}. Please rerun Health Check or contact Technical Support for assistance.";
    }
}
