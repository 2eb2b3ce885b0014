/*
 * Holds user-facing error texts for artifact requests as public string constants, grouped by the
 * operation named in each comment. Texts with {0} or {1} are composite format strings, and a
 * caller fills them through a format call such as string.Format, passing arguments in placeholder
 * order. Texts without placeholders are used as written. The class has no state and no methods.
 */
namespace RALLEREXService.Common.Messages
{
    /// <summary>
    /// These are const fields, so an assembly compiled against a value keeps the old text until it
    /// is rebuilt.
    /// </summary>
    public class ArtifactMessage
    {
        //ArtifactRequestValidation message
        public const string REQUEST_BODY_INVALID = "Request body is invalid or empty";
        /// <summary>
        /// {0} is the missing parameter's name; formatting with "limit" gives "Request parameter
        /// 'limit' must be specified".
        /// </summary>
        public const string REQUEST_PARAMETER_MISSING = "Request parameter '{0}' must be specified";
        /// <summary>
        /// {0} is the name of a parameter that is present but empty.
        /// </summary>
        public const string REQUEST_PARAMETER_CANNOT_EMPTY = "Request parameter '{0}' can not be empty";
        /// <summary>
        /// {0} is the parameter name; the text allows letters, digits and underscores, with no
        /// leading underscore.
        /// </summary>
        public const string REQUEST_PARAMETER_INVALID_CHARS = "The '{0}' parameter contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character";
        /// <summary>
        /// Needs two arguments, {0} the parameter name and {1} the maximum length: "name" and 128
        /// give "The length of 'name' parameter exceeds 128".
        /// </summary>
        public const string REQUEST_PARAMETER_TOO_LONG = "The length of '{0}' parameter exceeds {1}";
        

        //Existence Validation
        public const string ARTIFACT_NOT_FOUND = "This artifact does not exist or is not shared with you.";
        /// <summary>
        /// Fixed text with no placeholder.
        /// </summary>
        public const string ARTIFACT_NO_MANAGE_RIGHTS = "You do not have the manage rights to update the artifact.";
        /// <summary>
        /// {0} is the artifact type that this service rejects.
        /// </summary>
        public const string ARTIFACT_TYPE_NOT_SUPPORT = "Artifact type '{0}' is not support for this service.";
        /// <summary>
        /// {0} is the user holding the lock; the wording matches
        /// CREATE_ARTIFACT_LOCKED_BY_OTHER_USER.
        /// </summary>
        public const string ARTIFACT_LOCKED_BY_OTHER_USER = "This artifact is currently locked by user '{0}'. You cannot manage it until this lock is released.";
        /// <summary>
        /// {0} is the rejected key; the text advises backtick quoting for a key with more than one
        /// dot.
        /// </summary>
        public const string ARTIFACT_INVALID_KEY_MORE_DOT = "Artifact key '{0}' contains more than one dot(.) characters.Please quote it using backticks (`) like: `database_name`.`table_name`.";
        /// <summary>
        /// {0} is the rejected key, with the same backtick advice as the dot message above.
        /// </summary>
        public const string ARTIFACT_INVALID_KEY_SPECIAL_CHAR = "Artifact key '{0}' contains special characters. Please quote it using backticks (`) like: `database_name`.`table_name`.";
        /// <summary>
        /// Fixed text requiring the database part of artifact_key.
        /// </summary>
        public const string ARTIFACT_KEY_MISS_DATABASE = "The artifact_key must contain database_name.";

        //Create Artifact
        public const string CREATE_ARTIFACT_INVALID_FIELD_VISIBILITY = "The value of 'visibility' field of the artifact is invalid";
        /// <summary>
        /// Fixed text naming 'true' and 'false' as the only accepted values.
        /// </summary>
        public const string CREATE_ARTIFACT_INVALID_FIELD_CAN_MANAGE = "The value of 'can_manage' field can only be 'true' or 'false'";
        /// <summary>
        /// {0} is the name of the field missing from the artifact object.
        /// </summary>
        public const string CREATE_ARTIFACT_FIELD_MISSING = "Required field '{0}' is missing from the artifact object";
        /// <summary>
        /// Fixed text listing the allowed tag characters: lowercase letters, digits, space, dash,
        /// underscore and period.
        /// </summary>
        public const string CREATE_ARTIFACT_INVALID_TAG = "The tag contain invalid characters. Only lowercase letters, numbers, and the following special characters are allowed: space ( ), dash (-), underscore (_), period (.)";
        /// <summary>
        /// Fixed text stating a 128-character limit per tag.
        /// </summary>
        public const string CREATE_ARTIFACT_INVALID_TAG_LENGTH = "Tag(s) cannot be longer than128 characters.";
        public const string CREATE_ARTIFACT_DUPLICATE_TAGS = "The tags for the artifact contain duplicate entries";
        /// <summary>
        /// Needs two arguments: {0} the artifact type and {1} the contributor it does not match.
        /// </summary>
        public const string CREATE_ARTIFACT_ARTIFACTYPE_NOMATCH_CONTRIBUTOR = "Artifact type '{0}' does not match up with Contributor '{1}'";
        /// <summary>
        /// {0} is the user name that appears more than once in the SharedWith list.
        /// </summary>
        public const string CREATE_ARTIFACT_DUPLICATE_SHARED_USERS = "Duplicate user('{0}') in 'SharedWith' list";
        /// <summary>
        /// Same character rule as REQUEST_PARAMETER_INVALID_CHARS, but bound to the folder field,
        /// so it has no placeholder.
        /// </summary>
        public const string CREATE_ARTIFACT_INVALID_CHARS = "The folder field of the artifact contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character";
        public const string CREATE_ARTIFACT_INVALID_PATH = "The folder field of the artifact is invalid";
        /// <summary>
        /// Fixed text stating a 128-character folder path limit.
        /// </summary>
        public const string CREATE_ARTIFACT_PATH_TOO_LONG = "The folder field of the artifact contains a path whose length exceeds 128";
        public const string CREATE_ARTIFACT_NO_FOLDER_ASSIGNED = "No folder assigned";
        /// <summary>
        /// The text asks for a fully qualified folder path that starts with '/'.
        /// </summary>
        public const string CREATE_ARTIFACT_FOLDER_WRONG_FORMAT = "The folder name must be the fully qualified path of the artifact's folder beginning with a forward slash '/'";
        public const string CREATE_ARTIFACT_NAME_ALREADY_EXISTS = "Artifact with same name already exists";
        /// <summary>
        /// {0} is the lock holder; this has the same text as ARTIFACT_LOCKED_BY_OTHER_USER.
        /// </summary>
        public const string CREATE_ARTIFACT_LOCKED_BY_OTHER_USER = "This artifact is currently locked by user '{0}'. You cannot manage it until this lock is released.";

        //UpdateArtifact
        public const string CREATE_ARTIFACT_INVALID_FIELD_FORCE_UPDATE = "The value of 'force_update' field can only be 'true' or 'false'";
        /// <summary>
        /// Fixed text asking the user to refresh the Home page after an object moved into a secured
        /// folder.
        /// </summary>
        public const string REJECT_CHANGE_OBJECT_PERMISSION_IN_SECURED_FOLDER = "The object was moved into a secured folder. Please refresh Home page to reflect the change";
        /// <summary>
        /// Fixed text for a caller without the rights to set 'force_update'.
        /// </summary>
        public const string FORCE_UPDATE_NO_RIGHTS = "You do not have the rights to set value of field 'force_update'.";

        //SearchArtifacts
        public const string ARTIFACT_TOO_MANY_FOLDER_PARAMETERS = "Two parameters 'folder_id' and 'folder' exist at the same time, recommended to use one of them.";
        public const string ARTIFACT_CAN_NOT_PARSE_FOLDER = "Can not parse folder";
        /// <summary>
        /// Fixed text with no placeholder.
        /// </summary>
        public const string ARTIFACT_TYPES_OF_EXCEPTION_LIST_NULL = "Artifact types of exception list can't be null.";

        //GetQuery
        public const string NO_RIGHT_VIEW_QUERY = "Only the user who has manage right on the object is able to view the query.";
        /// <summary>
        /// Fixed text for a 'limit' value that cannot be parsed as an integer; the next constant
        /// covers a parsed value that is not above 0.
        /// </summary>
        public const string CAN_NOT_PARSE_PARAMETER_LIMIT = "Can't parse query parameter of 'limit' to integer.";
        public const string PARAMETER_LIMIT_MUST_GREATER_THAN_0 = "Query parameter of 'limit' must greater than 0.";

        //GetAutomationLog
        public const string NO_RIGHT_GET_AUTOMATION_LOG = "Only the user who has manage right on that Automation Script is able to retrieve the execution detail log.";

        //HTTP Post
        public const string NO_ACTIVE_LICENSE = "License for '{0}' was not found or expired.";
        /// <summary>
        /// {0} is the parameter whose value was rejected.
        /// </summary>
        public const string REQUEST_PARAMETER_INVALID = "The value of request parameter '{0}' is invalid.";

        //GetArtifactHistoryAuditTrail
        public const string LIMIT_OVER_RANGE = "The value of request parameter 'limit' must be a valid number between {0} and {1}.";

        //UpdateArtifactContent
        public const string UPDATE_ARTIFACT_CONTENT_UNRECOGNIZED_CONTENT_ENCODING = "Unrecognized Content-Encoding: '{0}'";

        //Automation
        public const string AUTOMATION_SERVICE_CEREATE_FAILED = "Toad automation service create failed.";
        /// <summary>
        /// {0} is the snapshot name.
        /// </summary>
        public const string SNAPSHOT_ALREADY_RUNNING = "Snapshot '{0}' is already running.";
        /// <summary>
        /// Uses {0} twice and {1} once, so two arguments are enough: "S1" and "u1" fill both
        /// snapshot names with S1 and the lock holder with u1.
        /// </summary>
        public const string FAILED_TO_REFRESH_SNAPSHOT = "Failed to refresh Snapshot '{0}'. Snapshot '{0}' is currently locked by user '{1}'. You cannot manage this snapshot until this lock is released.";
        /// <summary>
        /// {0} is the script name.
        /// </summary>
        public const string SCRIPT_IS_RUNNING = "Automation script '{0}' is already running.";
        public const string SCRIPT_NOT_FOUND = "This script does not exist.";

        //Create Schedule
        public const string SCHEDULE_PARAMETER_SEQUENCE_FAILED = "The value of request parameter 'sequence' must be positive integer.";
        public const string SCHEDULE_PARAMETER_SEQUENCE_REPEAT = "The value of request parameter 'sequence' cannot be repeated.";
        /// <summary>
        /// Fixed text for a recurrence whose end date is before its start date.
        /// </summary>
        public const string SCHEDULE_RECURRENCE_PATTERN_IS_NOT_VALID = "The recurrence pattern is not valid. The end date is smaller than the start date.";
        public const string SCHEDULE_PARAMETER_AT_LEASE_ONE = "The value of request schedules at least one record.";
        /// <summary>
        /// {0} is the name of the date-time parameter that failed.
        /// </summary>
        public const string SCHEDULE_PARAMETER_TIME_FAILED = "The value of request parameter '{0}' must be positive datetime.";
        public const string SCHEDULE_PARAMETER_TYPE_FAILED = "The value of request parameter 'repeat_time_unit'  must be positive repeat type.";

        //SearchAlert
        public const string AUDIT_INVALID_PARAM = "The 'after' parameter has an invalid format. Only ISO 8601 UTC timestamps are accepted: YYYY-MM-DDThh:mm:ssZ";

        //TransferOwner
        public const string CONTRIBUTOR_NOT_FOUND = "Contributor '{0}' has not been registered yet";
        /// <summary>
        /// {0} is the artifact type name, in the same form as CONTRIBUTOR_NOT_FOUND uses for
        /// contributors.
        /// </summary>
        public const string ARTIFACT_TYPE_NOT_FOUND = "Artifact type '{0}' has not been registered yet";
        /// <summary>
        /// {0} is the disabled target user.
        /// </summary>
        public const string TRANSFER_OWNER_ON_DISABLED_USER = "Cannot transfer owner to a disabled user '{0}'. Please enable the user first.";
        public const string TRANSFER_OWNER_NOT_ADMIN = "Only administrator can transfer artifact owner.";
        /// <summary>
        /// {0} appears twice, so both spots show the same value; {1} is the target user.
        /// </summary>
        public const string TRANSFER_OWNER_EXISTS_SCRIPT = "Can not transfer '{0}', User '{1}' already has a '{0}'.";

        //Update Script
        public const string NO_RIGHT_UPDATE_SCRIPT_CREDENTIAL = "Only administrator can upadte script run as credential.";
        public const string NO_RIGHT_UPDATE_SCRIPT = "Only administrator can upadte script.";
        /// <summary>
        /// {0} is the field name, which gives a general form of the true/false field texts above.
        /// </summary>
        public const string REQUEST_PARAMETER_BOOL_TYPE = "The value of '{0}' field can only be 'true' or 'false'";
        public const string SCRIPT_CONN_MEDITOR_NOT_FOUND = "Can not find out script connection meditor.";
        /// <summary>
        /// {0} is the database type.
        /// </summary>
        public const string SCRIPT_CONN_NOT_SUPPORT_DBTYPE = "Can not support this database type '{0}'.";

        /// <summary>
        /// Needs {0} the artifact kind and {1} its name: "workbook" and "Q1" give "A workbook named
        /// 'Q1' already exists in that folder."
        /// </summary>
        public const string ARTIFACT_NAME_ALREADY_EXISTS_INFOLDER = "A {0} named '{1}' already exists in that folder.";

        //Publish Workbook
        public const string PUBLISH_WB_NAME_ALREADY_EXISTS = "Workbook with same name already exists";
        /// <summary>
        /// {0} is the given owner name and {1} the logged-in user.
        /// </summary>
        public const string PUBLISH_WB_OWNER_SAME_WITH_LOGIN = "The owner name '{0}' should be as same as the login user '{1}'";

        //Publish Artifact
        public const string PUBLISH_ARTIFACT_FIELD_MISSING = "Required field '{0}' is missing from the {1}.";
        /// <summary>
        /// {0} is the artifact kind and {1} its name; the text points the user to the override
        /// attribute.
        /// </summary>
        public const string PUBLISH_ARTIFACT_ALREADY_EXISTS = "A {0} named '{1}' already exists. Please set the override attribute.";
        /// <summary>
        /// {0} is the name the user tried to overwrite.
        /// </summary>
        public const string PUBLISH_NO_MANAGE_RIGHTS_OVERWRITE = "You don't have manage rights to overwrite '{0}'. Please try another name.";
        /// <summary>
        /// {0} is the sharing parameter whose value differs from the existing one.
        /// </summary>
        public const string PUBLISH_WB_SHARING_NOT_SAME_PARAMS = "The value of the sharing parameter '{0}' is not the same with exists value.";
    }
}
