using System.Xml.Serialization;
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// holds the SMTP server informations
    /// </summary>
    public class SMTPServer
    {
        /// <summary>
        /// name of the SMTP host
        /// </summary>
        [XmlElement("smtp_host")]
        [JsonProperty("smtp_host")]
        public string SmtpHost { get; set; }

        /// <summary>
        /// port of the SMTP host
        /// </summary>
        [XmlElement("smtp_port")]
        [JsonProperty("smtp_port")]
        public int SmtpPort { get; set; }

        /// <summary>
        /// Enabled SSL 
        /// </summary>
        [XmlElement("smtp_enable_ssl")]
        [JsonProperty("smtp_enable_ssl")]
        public bool SmtpEnableSsl { get; set; }

        /// <summary>
        /// need authentication
        /// </summary>
        [XmlElement("smtp_auth_required")]
        [JsonProperty("smtp_auth_required")]
        public bool SmtpAuthRequired { get; set; }

        /// <summary>
        /// username of the SMTP host
        /// </summary>
        [XmlElement("smtp_username")]
        [JsonProperty("smtp_username")]
        public string SmtpUsername { get; set; }

        /// <summary>
        /// password of the SMTP host
        /// </summary>
        [XmlElement("smtp_password")]
        [JsonProperty("smtp_password")]
        public string SmtpPassword { get; set; }

        /// <summary>
        /// server email
        /// </summary>
        [XmlElement("email_from")]
        [JsonProperty("email_from")]
        public string EmailFrom { get; set; }

        /// <summary>
        /// prefix of the email subject
        /// </summary>
        [XmlElement("email_subject_prefix")]
        [JsonProperty("email_subject_prefix")]
        public string EmailSubjectPrefix { get; set; }
    }
}
