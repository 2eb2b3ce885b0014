/*
 * Holds fixed error text returned by group validation, membership and ownership checks. Templates
 * are filled with string.Format, and a call must pass an argument for each slot up to the highest
 * index or it throws FormatException. As public const fields, edits reach calling assemblies only
 * once those are rebuilt.
 */
namespace RALLEREXService.Common.Messages
{
    public static class GroupMessage
    {
        public const string REQUEST_BODY_INVALID = "Request body is invalid or empty";

        public const string REQUEST_PARAMETER_MISSING = "Request parameter '{0}' must be specified";

        /// <summary>
        /// The field label goes in {0} and the limit in {1}: string.Format(NO_LONGER_THAN, "Group
        /// name", 128) gives "Group name cannot be longer than 128 characters."
        /// </summary>
        public const string NO_LONGER_THAN = "{0} cannot be longer than {1} characters.";
        
        /// <summary>
        /// {0} is the field label; the allowed set named here is only text and enforces nothing
        /// itself.
        /// </summary>
        public const string BAD_OBJECT_NAME = "{0} can only contain alpha-numeric characters and the following special characters: space( ), dash(-), underscore(_), period(.).";

        public const string GROUP_FULLNAME_ALREADY_EXISTS = "A group with this name already exists.";

        public const string INVALID_FORMAT = "The format of '{0}' is invalid.";

        public const string MEMBER_NOT_FOUND = "Member '{0}' does not exist.";


        /// <summary>
        /// {0} takes the domain name of the group being added.
        /// </summary>
        public const string DOMAIN_SYNC_INPROGRESS_ADDGROUP = "Group domain '{0}' is in synchronization, please add the group later.";

        public const string CREATE_GROUP_NAME_ALREADY_EXISTS = "Group with the same name already exists";

        public const string UNEXPECTED_ATTRIBUTE_FOR_AD_GROUP = "Unexpected 'members' for Active Directory group";

        public const string GROUP_NOT_FOUND = "Group '{0}' does not exist.";

        public const string GROUP_DELETE_NO_RIGHTS = "You do not have the rights to delete the group '{0}'";

        public const string GROUP_UPDATE_NO_RIGHTS = "You do not have the rights to update the group '{0}'";

        public const string UNSUPPORTED_OPERATION_FOR_AD_GROUP = "Unsupported operation for Active Directory group";

        public const string GROUP_MEMBERS_TO_ADD_NOT_PROVIDED = "Request body must define 'members_to_add' array attribute";

        public const string GROUP_MEMBERS_TO_REMOVE_NOT_PROVIDED = "Request body must define 'members_to_remove' array attribute";

        public const string GROUP_CHANGE_OWNER_NO_RIGHTS = "You do not have the rights to change the group '{0}' owner";

        public const string GROUP_CANNOT_CHANGE_ADGROUP_OWNER = "Cannot change domain group owner";

        public const string CANNOT_GET_USER_ROLE = "Cannot get role of user '{0}'.";

        public const string ONLY_ADMIN_CAN_ADD_GROUPS = "Only the Administrator can add new groups.";

        public const string ONLY_ADMIN_AND_POWER_CAN_ADD_GROUPS = "Only the Administrator and Power users can add new groups.";
    }
}
