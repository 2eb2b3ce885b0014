/*
 * Holds fixed error text for user creation, updates, deletion, enabling, password changes and role
 * setting, plus request body checks. Templates are filled with string.Format; a call missing an
 * argument for a slot throws FormatException. As public const fields, edits reach other assemblies
 * only after they are rebuilt.
 */
namespace RALLEREXService.Common.Messages
{
    public static class UserMessages
    {
        public const string USER_NOT_FOUND = "User '{0}' does not exist.";

        public const string USER_INVALID_OPERATION_ON_ADMIN = "Invalid operation on the Administrator.";

        public const string DOMAIN_NOT_SPECIFIED = "You must specify an Active Directory domain name in the request body.";

        public const string USER_CONVERT_NO_RIGHTS = "You do not have the rights to convert the user '{0}' to an Active Directory user.";

        public const string USER_ALREADY_WINUSER = "The user '{0}' is already an Active Directory user.";

        public const string REQUEST_BODY_INVALID = "Request body is invalid or empty";

        public const string REQUEST_PARAMETER_MISSING = "Request parameter '{0}' must be specified";

        /// <summary>
        /// Label in {0}, limit in {1}: ("user_name", Constants.USER_NAME_MAX_LENGTH) gives
        /// "user_name cannot be longer than 16 characters."
        /// </summary>
        public const string NO_LONGER_THAN = "{0} cannot be longer than {1} characters.";

        /// <summary>
        /// {0} is the field label; the rule is stated in text only and checks nothing itself.
        /// </summary>
        public const string BAD_IDENTIFIER_NAME = "{0} can only contain alpha-numeric characters and underscore(_).";

        /// <summary>
        /// {0} is the rejected user name; the text asks for a different user_name field value.
        /// </summary>
        public const string RESERVED_USER_NAME = "Username '{0}' is reserved. Please change a different user_name.";

        public const string INVALID_FORMAT = "The format of '{0}' is invalid.";

        public const string USER_AD_REGISTRATION_ONLY = "This server does not allow new users to register with Intelligence Central credentials, so register with Active Directory (Windows) credentials.";

        public const string USER_NAME_ALREADY_EXISTS = "User with the same name already exists.";

        /// <summary>
        /// Three slots: the two field names in {0} and {1}, and the object kind in {2}, e.g. ("a",
        /// "b", "user") gives "Either field 'a' or 'b' is required for user object."
        /// </summary>
        public const string EITHER_FIELD_MISSING = "Either field '{0}' or '{1}' is required for {2} object.";

        public const string LOCAL_USER_PARAMETER_MISSING = "Request parameter '{0}' must be specified for local user.";

        public const string USER_UPDATE_DISABLED_USER = "Cannot update a disabled user '{0}'. Please enable the user first.";

        public const string USER_UPDATE_NO_RIGHTS = "You do not have the rights to update the user '{0}'";

        public const string USER_DELETE_ADMIN_CANNOT = "The Administrator cannot be removed.";

        public const string USER_DELETE_NO_RIGHTS = "You do not have the rights to delete the user '{0}'.";

        public const string USER_DISABLE_ALREADY = "The user '{0}' is already in the status of 'disabled'.";

        public const string USER_DISABLE_NO_RIGHTS = "You do not have the rights to disable the user '{0}'.";

        public const string USER_ENABLE_ALREADY = "The user '{0}' is already in the status of 'enabled'.";

        public const string USER_RESET_ON_DISABLED_USER = "Cannot reset the password for a disabled user '{0}'. Please enable the user first.";

        public const string USER_RESET_ON_WINAUTH = "Cannot reset the password because the user '{0}' uses Windows credentials to connect to Toad Intelligence Central.";

        public const string USER_CHANGEPWD_ON_WINAUTH = "You cannot change your password because you use your Windows credentials to connect to Toad Intelligence Central.";

        public const string USER_CHANGEPWD_ONLY_YOURSELF = "You cannot change the password of any user other than yourself.";

        /// <summary>
        /// {0} names the field missing from the new password object; USER_CHANGEPWD_OBJECT_MISSING
        /// covers the case where the whole object is absent.
        /// </summary>
        public const string USER_CHANGEPWD_FIELD_MISSING = "Required field '{0}' is missing from new password object";

        public const string USER_CHANGEPWD_OBJECT_MISSING = "Required new_password JSON object is missing";

        public const string USER_SETROLE_ON_DISABLED_USER = "Cannot set role for a disabled user '{0}'. Please enable the user first.";

        /// <summary>
        /// Generic form of USER_CHANGEPWD_FIELD_MISSING without the new password context.
        /// </summary>
        public const string REQUIRE_FIELD_MISSING = "Required field '{0}' is missing";
    }
}
