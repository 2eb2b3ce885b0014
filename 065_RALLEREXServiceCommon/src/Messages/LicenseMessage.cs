/*
 * Holds fixed error text for license lookups and admin-only license changes; LICENSE_NOT_FOUND
 * takes the key in {0} and the message in {1}.
 */
namespace RALLEREXService.Common.Messages
{
    public static class LicenseMessage
    {
        public const string INVALID_LICENSE_IDENTIFIER = "Please provide valid values for parameters 'license_key' and 'license_message'.";

        public const string LICENSE_NOT_FOUND = "License with key '{0}' and message '{1}' was not found.";

        public const string NO_ACTIVE_LICENSE = "License for '{0}' was not found or expired.";

        public const string ADMIN_ALLOW_ONLY = "Only user with Administrator role is allowed to add/delete license.";
    }
}
