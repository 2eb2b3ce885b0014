namespace RALLEREXService.Common
{
#if SPECIALHUBUSER_COPY // built once, as RALLEREXService.Entity.User.SpecialHubUser
    /// <summary>
    /// Explicit values let the numbers be stored or compared directly.
    /// </summary>
    public enum SpecialHubUser
    {
        RallerexAppServerUser = 0,
        ToadAutomationUser = 1
    }
#endif

    /// <summary>
    /// Stores all Generic Constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Gets the user name max length.
        /// </summary>
        /// <value>
        /// The user name max length.
        /// </value>
        public const int USER_NAME_MAX_LENGTH = 16;

        /// <summary>
        /// Gets the user full name max length.
        /// </summary>
        /// <value>
        /// The user full name max length.
        /// </value>
        public const int USER_FULL_NAME_MAX_LENGTH = 128;

        /// <summary>
        /// 320 is the common upper bound for an email address length.
        /// </summary>
        public const int USER_EMAIL_MAX_LENGTH = 320;

        /// <summary>
        /// A folder id of -1 is used as the value meaning no folder is assigned.
        /// </summary>
        public const int NO_ASSIGNED_FOLDER_ID = -1;

        /// <summary>
        /// Gets the admin username.
        /// </summary>
        /// <value>
        /// The admin username.
        /// </value>
        public const string ADMIN_USERNAME = "root";

        /// <summary>
        /// Gets the REST API version.
        /// </summary>
        /// <value>
        /// The rest API version.
        /// </value>
        public const string API_VERSION = "1";

        /// <summary>
        /// Gets the json content type.
        /// </summary>
        /// <value>
        /// The content type json.
        /// </value>
        public const string CONTENT_TYPE_JSON = "application/json";

        /// <summary>
        /// Lowercase form, for comparing against request or flag text.
        /// </summary>
        public const string TRUE_STRING_VALUE = "true";

        /// <summary>
        /// Gets the "extra" query param for each object
        /// </summary>
        public const string ObjectExtraPropertyQueryParam = "extra_";
        /// <summary>
        /// param key of start
        /// </summary>    
        public const string PARAM_KEY_START = "start";
        /// <summary>
        /// Paramter key of end
        /// </summary>
        public const string PARAM_KEY_END = "end";

        /// <summary>
        /// Parameter key of visible_to_user
        /// </summary>
        public const string PARAM_KEY_VISIBLE_TO_USER = "visible_to_user";

        /// <summary>
        /// Parameter of view parameters
        /// </summary>
        public const string PARAM_VIEW_PARAMETERS = "view_parameters";

        /// <summary>
        /// Parameter of automation script parameters
        /// </summary>
        public const string PARAM_AUTOMATION_SCRIPT_PARAMETERS = "automation_script_parameters";

        public const string PARAM_KEY_ORDER_BY = "order_by";


        public const string PARAM_KEY_LIMIT = "limit";

        public const string PARAM_KEY_USERNAME = "username";

        /// <summary>
        /// Anchored only at the start, so "2020-01-01T00:00" also matches. The digits are not
        /// checked for a valid calendar date.
        /// </summary>
        public const string DATE_PATTERN = @"^\d{4}-\d{2}-\d{2}";
        /// <summary>
        /// Accepts a year, a year-month, or a full date, e.g. "2020", "2020-05" or "2020-05-01",
        /// and nothing after it.
        /// </summary>
        public const string DATE_PATTERN_YMD = @"^\d{4}$|^\d{4}-\d{2}$|^\d{4}-\d{2}-\d{2}$";
        public const string DATE_STRING_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// The colons are escaped so they stay literal instead of being taken as the culture's time
        /// separator. "zzz" adds an offset such as "+08:00".
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-ddTHH\\:mm\\:ss.fffffffzzz";
        /// <summary>
        /// 'Z' here is a literal character, so the value must already be in UTC before formatting.
        /// </summary>
        public const string DATETIME_FORMAT_UTC = "yyyy-MM-ddTHH\\:mm\\:ssZ";
        /// <summary>
        /// Uses a space instead of 'T' and has no offset or fraction.
        /// </summary>
        public const string DB_DATETIME_FORMAT = "yyyy-MM-dd HH\\:mm\\:ss";
        /// <summary>
        /// Available chars can be a, b, c, ..., z, A, B, C, ... , Z, 0, 1, 2, ..., 9, _
        /// Underscore(_) can not be first char
        /// </summary>
        public const string FOLDER_RESTRICTION_PATTERN = @"^((?!_)[A-Za-z0-9_]+){1}((?:/)((?!_)[A-Za-z0-9_]+))*$";
        /// <summary>
        /// Same rule as FOLDER_RESTRICTION_PATTERN, but the path must start with '/', e.g.
        /// "/a/b_c".
        /// </summary>
        public const string ARTIFACT_FOLDER_RESTRICTION_PATTERN = @"^/((?!_)[A-Za-z0-9_]+){1}((?:/)((?!_)[A-Za-z0-9_]+))*$";
        /// <summary>
        /// Accepts any characters except '/' in each segment. It rejects empty segments and leading
        /// or trailing slashes.
        /// </summary>
        public const string EXISTS_FOLDER_PATTERN = @"^([^/]+){1}((?:/)([^/]+))*$";
        public const string SNAPSHOT_IS_RUNNING = "running";
        public const string FOLDER_NO_FOLDER_ASSIGNED = "No folder assigned";
    }

    /// <summary>
    /// Key names used in event data.
    /// </summary>
    public static class EventDataProperties
    {
        public const string DATABASE_NAME = "database_name";
        public const string OBJECT_NAME = "object_name";
        public const string DISPLAY_NAME = "display_name";
        public const string OBJECT_TYPE = "object_type";
        public const string ERROR_MESSAGE = "error_message";
        public const string AUTOMATION_SCRIPT_NAME = "automation_script_name";
        public const string SNAPSHOT_NAME = "snapshot_name";
    }

    /// <summary>
    /// The values match their names, so they can be stored and compared as text.
    /// </summary>
    public static class EventType
    {
        public const string OBJECT_SHARED = "OBJECT_SHARED";
        public const string OBJECT_UNSHARED = "OBJECT_UNSHARED";
        public const string OBJECT_MOVED = "OBJECT_MOVED";
        public const string OBJECT_NAME_CHANGED = "OBJECT_NAME_CHANGED";
        public const string OBJECT_CONTENT_CHANGED = "OBJECT_CONTENT_CHANGED";
        public const string OBJECT_DROPPED = "OBJECT_DROPPED";
        public const string OBJECT_OWNER_TRANSFERRED = "OBJECT_OWNER_TRANSFERRED";
        public const string SNAPSHOT_ERROR = "SNAPSHOT_ERROR";
        public const string FOLDER_NAME_CHANGED = "FOLDER_NAME_CHANGED";
        public const string FOLDER_MOVED = "FOLDER_MOVED";
        public const string AUTOMATION_SCRIPT_ERROR = "AUTOMATION_SCRIPT_ERROR";
        public const string SNAPSHOT_REFRESHED = "SNAPSHOT_REFRESHED";
        public const string VIEW_ERROR = "VIEW_ERROR";
    }

    /// <summary>
    /// Object type names stored as uppercase text.
    /// </summary>
    public static class ObjectTypeConstant
    {
        public const string SNAPSHOT = "SNAPSHOT";
        public const string SCRIPT = "SCRIPT";
        public const string TOR_APP = "TOR_APP";
        public const string VIEW = "VIEW";
        public const string DATASET = "DATASET";
        public const string WORKBOOK = "WORKBOOK";
        public const string TABLE = "TABLE";
    }
}

namespace RALLEREXService.Common.Exception
{
    /// <summary>
    /// The values follow HTTP-like ranges: 100s for failures and 200 for success.
    /// </summary>
    public enum DBStatusCode
    {
        Failed = 100,
        QueryFailed = 101,
        ExecuteFailed = 102,
        FatalDatabaseOperation = 103,
        Success = 200
    }
}
