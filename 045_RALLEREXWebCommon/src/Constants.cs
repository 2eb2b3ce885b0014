/*
 * Holds the fixed strings the web layer shares: cookie, session and claim names, REST service base
 * paths, path segments, query-string prefixes, registry names and notification event names. Base
 * paths end in "/" and segments carry no slash, so they join by plain concatenation:
 * RALLEREX_SERVICE_URI + ARTIFACTS gives "rallerex/v1/artifacts". Entries ending in "=" are the
 * left half of a query pair and take their value appended. Every member is a const or a property
 * computed on each read, so nothing here holds state.
 */
using System;

namespace RALLEREX.Web.Common
{
    /// <summary>
    /// These are const fields, so their values are compiled into every assembly that reads them;
    /// after changing one, callers in other assemblies must be rebuilt to see the new value.
    /// </summary>
    public class Constants
    {
        public const string LATESTUSER_COOKIE_NAME = "userCookie";
        public const string USERNAME = "userName";
        public const string PASSWORD = "password";
        public const string RALLEREX_PROXY_PORT = "RALLEREXServerProxyPort";
        public const string RALLEREX_SERVICE_VERSION = "version";
        public const string USER_SESSION = "USER_SESSION";

        /// <summary>
        /// Each base path ends in a slash and carries its own version, so the ad service has both a
        /// v1 and a v2 path (RALLEREX_AD_1_SERVICE_URI and RALLEREX_AD_SERVICE_URI); which one a
        /// call reaches depends only on which constant it picks.
        /// </summary>
        public const string RALLEREX_SERVICE_URI = "rallerex/v1/";
        public const string RALLEREX_AD_1_SERVICE_URI = "rallerex-ad/v1/";
        public const string RALLEREX_UTIL_SERVICE_URI = "rallerex-util/v1/";
        public const string RALLEREX_AD_SERVICE_URI = "rallerex-ad/v2/";
        public const string TO_CODE_ANALYSIS_SERVICE_URI = "CodeAnalysis/";
        public const string RALLEREX_AUTOMATION_URI = "rallerex-automation/v1/";

        /// <summary>
        /// The doubled backslashes are C# escapes, so at run time the path has single separators
        /// between its three key names; INSTALL_PATH is a value name read under that key.
        /// </summary>
        public const string REGISTRY_KEY = "SOFTWARE\\Example Vendor\\Toad Intelligence Central";
        public const string INSTALL_PATH = "InstallPath";
        public const string KEY_CONTAINER = "RALLEREXWebKeyContainer";

        public const string GROUPS = "groups";
        public const string MEMBERS = "members";
        public const string LICENSES = "licenses";
        public const string MODULES = "modules";
        public const string IMAGE_PATH = "/Content/Images/";

        /// <summary>
        /// Users that can be imported via LDAP
        /// </summary>
        public const string USERS = "users";

        public const string START_INDEX = "start_index";

        /// <summary>
        /// Users that have RALLEREX user accounts.
        /// </summary>
        public const string INTERNAL_USERS = "inter-users";

        /// <summary>
        /// Each event constant's value is identical to its own name, so the string sent or compared
        /// matches the identifier exactly.
        /// </summary>
        public class NotificationEvent
        {
            public const String ADD_AD_USERS = "ADD_AD_USERS";
            public const String ADD_AD_GROUPS = "ADD_AD_GROUPS";
            public const String REMOVE_GROUP = "REMOVE_GROUP";
            public const String SYNC_AD_DOMAIN = "SYNC_AD_DOMAIN";
            public const String DOWNLOAD_DATA_OBJECTS = "DOWNLOAD_DATA_OBJECTS";
            public const String EXECUTION_MANUALLY = "EXECUTION_MANUALLY";
            public const String REFRESH_MANUALLY = "REFRESH_MANUALLY";
            public const String ADD_LICENSES = "ADD_LICENSES";
            public const String TO_ARTIFACT_EXECUTION_MANUALLY = "TO_ARTIFACT_EXECUTION_MANUALLY";
        }

        public const string SERVER = "server";
        public const string AUTHTICKET = "authticket";
        public const string ARTIFACTS = "artifacts";
        public const string ARTIFACT = "artifact";
        public const string TRANSFER = "transfer";
        public const string SCRIPTS = "scripts";

        /// <summary>
        /// These are composite format strings whose {0} takes an artifact identifier through
        /// string.Format, e.g. string.Format(ARTIFACT_CONTENT, "42") gives "artifacts/42/content".
        /// </summary>
        public const string ARTIFACT_PROPERTIES = "artifacts/{0}/properties";
        public const string ARTIFACT_CONTENT = "artifacts/{0}/content";
        public const string VIEW_PARAMETERS = "artifacts/{0}/params";
        public const string VisibleToGroup = "visible_to_group=";
        public const string VisibleToUser = "visible_to_user=";
        public const string Concise = "concise=true";

        public const string CONTRIBUTORS = "contributors";
        public const string FOLDERS = "folders";
        public const string SECURED_FOLDERS = "securedfolders";
        public const string TYPES = "types";
        public const String ICON = "icon";
        public const string ROOT_FOLDER = "$root";
        public const string NO_FOLDER_ASSIGNED_FOLDER = "No folder assigned";
        /// <summary>
        /// Separator is the three-character marker "|=|", so splitting on it needs a string
        /// overload; no single char matches it.
        /// </summary>
        public const string Separator = "|=|";

        public const string DOMAINS = "domains";
        /// <summary>
        /// PAGENUMBER ("pagenumber=") and PAGENUM ("pagenum=") further down are different parameter
        /// names and are not interchangeable.
        /// </summary>
        public const string PAGENUMBER = "pagenumber=";
        public const string SUBGROUPS = "subgroups";
        public const string COUNT = "count";

        public const string SYNC = "sync";
        public const string STATUS = "status";
        public const string ROWCOUNT = "rowcount";
        public const string EXECUTION = "execution";
        public const string REFRESH = "refresh";
        public const string STATUSMESSAGE = "status_message";
        public const string LASTSYNCTIME = "last_sync_time";

        public const string GroupName = "groupname";
        public const string Owner = "owner=";
        public const string MEMBER = "member=";

        public const string ROOT_USER_NAME = "root";

        public const string VISIBILITY_PUBLIC = "PUBLIC";
        public const string MODULE_BASE = "Base";
        public const string MODULE_DATA_CONNECTIVITY = "Data Connectivity";

        public const string LOGGINGLEVEL = "LoggingLevel";

        public const string TABLES = "tables";
        public const string SOURCES = "sources";
        public const string SCHEDULE = "schedule";
        public const string COLUMNS_SOURCE = "columns-source";
        public const string COLUMNS = "columns";
        public const string SAMPLE = "sample";
        public const string LOCKEDBY = "lockedby";
        public const string CANMANAGE = "canmanage";
        public const string MODIFIED = "modified";
        public const string QUERYTEXT = "query";
        public const string EXISTS = "exists";
        public const string LOG = "log";
        public const string SUMMARY = "summary";
        public const string DETAILS = "details";
        public const string ARTIFACT_KEY = "artifact_key=";
        public const string EXECUTION_START = "execution_start=";

        /// <summary>
        /// Computed on every read from the machine-wide application data folder; the two properties
        /// below extend it by plain string concatenation.
        /// </summary>
        public static String OldCommonDataFolderPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Example Vendor\\Toad Intelligence Central Web Server\\"; }
        }

        public static String OldLogFilesFolder
        {
            get { return OldCommonDataFolderPath + "\\logs\\"; }
        }

        public static String OldLogFilePath
        {
            get { return OldLogFilesFolder + "RALLEREXWebServer.log"; }
        }

        /// <summary>
        /// U+001F is the ASCII unit separator, a non-printing control character.
        /// </summary>
        public const char UserNamePwdSeparator = '\u001F';
        public const string SERVICE_NAME = "ToadIntelligenceCentralWebServer";

        public const string AUDIT = "audit";
        public const string AFTER = "after=";
        public const string EMAIL = "email";
        public const string UNSUBSCRIBERS = "unsubscribers";

        /// <summary>
        /// These prefixes are completed by appending a value and joining pairs with "&amp;" after
        /// QUESTION_MARK, e.g. "?" + START + "10" + "&amp;" + END + "20" gives
        /// "?start=10&amp;end=20".
        /// </summary>
        public const string START = "start=";
        public const string END = "end=";
        public const string UNIT = "unit=";
        public const string TIMEZONE = "timezone=";
        public const string ORDERBY = "order_by=";
        public const string PAGENUM = "pagenum=";
        public const string PAGESIZE = "pagesize=";
        public const string USERNAME_LOWER = "username=";
        public const string REPORT = "report";
        public const string QUESTION_MARK = "?";

        public const string KEY_DATA = "data";
        public const string TOP = "top=";
        public const string SKIP = "skip=";
        public const string APPLICATIONS = "applications";
        public const string TASKS = "tasks";
        public const string RUN = "run";

        public const string AUTHENTICATION = "authentication";
        public const string RALLEREX_AUTH_COOKIE = "RALLEREX_AUTH_COOKIE";
        public const string SESSION_KEY_USER = "USER";
        public const String CLAIM_TYPE_PWD = "pwd";
    }
}
