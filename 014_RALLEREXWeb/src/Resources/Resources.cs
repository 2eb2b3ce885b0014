/*
 * Holds the fixed texts the web app shows, as read-only static properties that each return a
 * constant string: the application name, sign-in and password messages, messages about the
 * application server's availability and version compatibility, display names for kinds of items,
 * and status words.
 */
namespace RALLEREX.Web.Resources {
    /// <summary>
    /// The text the web app shows.
    /// </summary>
    public static class Resources {
        /// <summary>
        /// ApplicationName and Hub return the same text, but as separate properties either can be
        /// changed without the other.
        /// </summary>
        public static string ApplicationName { get { return "Hub"; } }
        public static string Copyright { get { return "All rights reserved."; } }
        public static string SignInLabel { get { return "Sign in"; } }
        /// <summary>
        /// The 1 to 32 limit here is only message text; nothing in this class enforces it.
        /// </summary>
        public static string PasswordLength { get { return "The password must be 1 to 32 characters long."; } }
        public static string InvalidUsernamePassword { get { return "Invalid user name or password."; } }
        public static string OldPasswordInvalid { get { return "The old password is not correct."; } }
        public static string ToadUnavailable { get { return "The application server is not available."; } }
        /// <summary>
        /// This message gives no direction, while the two that follow it say which server is newer
        /// and which one to upgrade.
        /// </summary>
        public static string IncompatibleVersion { get { return "The application server's version is not compatible with this web server."; } }
        public static string CompatibilityRallerexNewer { get { return "The application server is newer than this web server. Please upgrade the web server."; } }
        public static string CompatibilityRallerexOlder { get { return "The application server is older than this web server. Please upgrade the application server."; } }
        /// <summary>
        /// From here through GenericFile each property returns a short name rather than a full
        /// sentence.
        /// </summary>
        public static string Snapshot { get { return "Snapshot"; } }
        public static string ContributorCode { get { return "Contributor"; } }
        public static string ArtifactType { get { return "Type"; } }
        public static string ArtifactKey { get { return "Key"; } }
        public static string Hub { get { return "Hub"; } }
        public static string DataModeler { get { return "Data Model"; } }
        public static string ReportHtml { get { return "Report"; } }
        public static string DataSet { get { return "Dataset"; } }
        public static string RallerexView { get { return "View"; } }
        public static string RallerexTable { get { return "Table"; } }
        public static string TDPAutomationScript { get { return "Automation Script"; } }
        public static string TDPWorkbook { get { return "Workbook"; } }
        public static string TOAutomationApp { get { return "Automation App"; } }
        public static string DataReport { get { return "Data Report"; } }
        public static string Visualize { get { return "Visualization"; } }
        public static string GenericFile { get { return "File"; } }
        /// <summary>
        /// Done and Error are single status words.
        /// </summary>
        public static string Done { get { return "Done"; } }
        public static string Error { get { return "Error"; } }
    }
}
