/*
 * Holds the fixed error text for folder creation, moving, renaming, deletion and permission
 * checks. Slot-bearing templates are filled with string.Format, and a call that supplies fewer
 * arguments than the highest slot needs throws FormatException. As public const fields the strings
 * are compiled into each caller, so an edit needs those callers rebuilt before it shows.
 */
namespace RALLEREXService.Common.Messages
{
    public static class FolderMessage
    {
        public const string CREATE_FOLDER_INVALID_PATH_EMPTY = "The folder_path parameter can not be empty";

        /// <summary>
        /// States in words the rule that FOLDER_RESTRICTION_PATTERN in Constants enforces per path
        /// segment: letters, digits and underscore, with no leading underscore; a change to one
        /// leaves the other describing a different rule unless both are edited.
        /// </summary>
        public const string CREATE_FOLDER_INVALID_CHARS = "The folder_path parameter contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character";

        /// <summary>
        /// The limit of 128 is written into the text rather than taken from a constant, so it does
        /// not follow any change to a length check.
        /// </summary>
        public const string CREATE_FOLDER_PATH_TOO_LONG = "Folder name cannot be longer than 128 characters.";

        public const string FOLDER_NOT_FOUND = "Folder '{0}' does not exist or is not shared with you.";

        public const string LIST_SUB_FOLDER_INVALID_PATH = "The parent parameter is invalid";

        public const string FOLDER_INVALID_PATH = "The {0} parameter is invalid";

        public const string MOVE_FOLDER_FOLDER_NOT_FOUND = "The specified folder path does not exist";

        /// <summary>
        /// {0} names the parameter being checked, e.g. string.Format(MOVE_FOLDER_INVALID_CHARS,
        /// "target_path") puts target_path into the message.
        /// </summary>
        public const string MOVE_FOLDER_INVALID_CHARS = "The {0} parameter contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character";

        public const string MOVE_FOLDER_PATH_TOO_LONG = "The {0} parameter contains a path whose length exceeds 128";

        /// <summary>
        /// {0} is an action verb and {1} the folder, so the arguments ("delete", "a/b") give "You
        /// do not have manage rights to delete the folder 'a/b'".
        /// </summary>
        public const string FOLDER_NO_MANAGE_RIGHTS = "You do not have manage rights to {0} the folder '{1}'";

        public const string NotAllowModifySecuredFolderPermission = "RALLEREX-12690 Not allow modifying secured folder permission at publishing flow.";

        public const string FOLDER_CONTAIN_RUNNING_SNAPSHOTS = "The folder contains refreshing snapshots: {0}";

        public const string FOLDER_CONTAIN_OBJECTS_NOT_SHARED = "The folder contains objects that are not shared with you.";

        public const string FOLDER_CONTAIN_OBJECTS_LOCKED_BY_OTHER = "The folder contains objects that are locked by others: {0}";

        public const string FOLDER_CONTAIN_OBJECTS_NO_MANAGE_RIGHT = "You do not have the manage rights on these objects: {0}";

        public const string FOLDER_PATH_ALREADY_EXISTS = "Folder path already exists";

        public const string SECURED_FOLDER_PATH_ALREADY_EXISTS = "A folder with name '{0}' already exists, please choose another name.";

        public const string CREATE_FOLDER_FAILED = "Failed to create folder";

        public const string FOLDER_TARGET_PATH_ALREADY_EXISTS = "Target path already exists, merge not supported by now.";

        public const string FOLDER_ID_INVALID = "The specified folder ID '{0}' does not exist";

        public const string FOLDER_NAME_PARAMETER_IS_EMPTY = "The foldername parameter is empty.";

        public const string FOLDER_NAMING_RULES = "Only letters, numbers, and underscores are allowed in the folder name.Underscores are not allowed as the first character."; 

        public const string RENAME_FOLDER_FOLDER_NOT_FOUND = "The specified folder ID '{0}' does not exist";

        public const string DELETE_FOLDER_CONTAINS_UNDELETABLE_OBJECTS = "Unable to delete folder. The folder contains objects that you do not have rights to delete.";

        public const string REQUEST_BODY_INVALID = "Request body is invalid or empty";

        public const string FOLDER_INVALID_FIELD_VISIBILITY = "The value of 'visibility' field of the folder is invalid";

        public const string FOLDER_INVALID_FIELD_MODIFIEDBY = "The value of 'modified_by' field can not be empty";

        public const string FOLDER_INVALID_FIELD_CAN_MANAGE = "The value of 'can_manage' field can only be 'true' or 'false'";

        public const string FOLDER_CAN_NOT_CHANGE_PERMISSION = "Can not change non-secured folder '{0}' permission";

        public const string FOLDER_CHANGE_OBJECT_RIGHTS = "Failed to change artifact '{0}' permission. Error message: {1}";

        /// <summary>
        /// Same slot order as FOLDER_NO_MANAGE_RIGHTS: the action verb in {0}, the folder in {1}.
        /// </summary>
        public const string FOLDER_NO_PUBLISH_RIGHTS = "You do not have publish rights to {0} the folder '{1}'";

        public const string WRONG_FOLDER_PATH = "Can't split the folder path of '{0}' into folders.";

        /// <summary>
        /// Takes the action in {0} and the folder in {1}, like the other rights messages in this
        /// class.
        /// </summary>
        public const string FOLDER_IS_READONLY_NO_RIGHTS = "You do not have manage rights to {0} the readonly folder '{1}'";
    }
}
