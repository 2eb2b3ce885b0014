/*
 * Holds message texts for SMTP configuration, test emails and unsubscribe requests; the templates
 * with numbered placeholders are filled by string formatting.
 */
namespace RALLEREXService.Common.Messages
{
    public class EmailMessage
    {
        public const string CONFIGURE_SMTP_NOT_ADMIN = "Only a RALLEREX administrator can configure SMTP.";
        /// <summary>
        /// The bounds 1 and 65535 are the full range of TCP port numbers.
        /// </summary>
        public const string CONFIGURE_SMTP_INVALID_PORT = "Port must be a valid port number between 1 and 65535.";
        /// <summary>
        /// {0} takes the host name that could not be resolved.
        /// </summary>
        public const string CONFIGURE_SMTP_HOST_NOT_FOUND = "Could not resolve host '{0}'";
        public const string GET_SMTP_CONFIG_NOT_FOUND = "There is no SMTP server configuration saved on the RALLEREX server.";
        public const string TEST_EMAIL_SUBJECT = @"Test email from Toad Intelligence Central";
        /// <summary>
        /// Takes two arguments, {0} first and then {1} as the SMTP server name; the two line breaks
        /// put a blank line between the paragraphs.
        /// </summary>
        public const string TEST_EMAIL_BODY = "This is a test email from Toad Intelligence Central at {0}.\n\nThis test email confirms that this Intelligence Central can send emails successfully through the SMTP mail server '{1}'.";
        public const string SMTP_HOST_NOT_SUPPORT_SSL_ERR_MSG_FROM_HOST = "The handshake failed due to an unexpected packet format.";
        public const string SMTP_HOST_AUTH_FAILED_NOT_SUPPORT_SSL = "Server does not support secure connections.";
        public const string SMTP_HOST_NOT_AVAIABLE = "The SMTP server is not responding.";
        public const string SMTP_HOST_AUTH_FAILED = "Cannot connect to SMTP server with the credentials.";
        public const string PRIVATE_KEY_NOT_MATCH = "The given token does not match up with the private key.";
        public const string NAME_OR_KEY_NOT_FOUND = "The given userName or token is not found.";
        /// <summary>
        /// {0} takes the name of the missing parameter.
        /// </summary>
        public const string REQUEST_PARAMETER_MISSING = "Request parameter '{0}' must be specified";
        /// <summary>
        /// {0} takes the user name.
        /// </summary>
        public const string USER_UNSUBSCRIBE_DISABLED_USER = "Cannot change subscription for a disabled user '{0}'. Please enable the user first.";
        public const string USER_DOES_NOT_EXISTS = "The user does not exist.";
        /// <summary>
        /// The {0} value sits between two ### markers that delimit it in the formatted text.
        /// </summary>
        public const string RALLEREX_EMAIL_UNSUBCRIBE_HEADER = "RALLEREX_EMAIL_UNSUBCRIBE_HEADER###{0}###";
        public const string REQUEST_IS_NOT_VALID = "The request is not valid.";
    }
}
