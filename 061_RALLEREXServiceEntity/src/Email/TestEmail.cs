/*
 * Combines a full SimpleEmail message with its own SMTP settings, so a test send carries every
 * value it needs. These SMTP members use the same contract names as SmtpConfiguration.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class TestEmail : SimpleEmail
    {
        [DataMember(Name = "smtp_host")]
        public string SmtpHost { get; set; }

        [DataMember(Name = "smtp_port")]
        public int SmtpPort { get; set; }

        [DataMember(Name = "smtp_enable_ssl")]
        public bool SmtpEnableSsl { get; set; }

        [DataMember(Name = "smtp_auth_required")]
        public bool SmtpAuthRequired { get; set; }

        [DataMember(Name = "smtp_username")]
        public string SmtpUsername { get; set; }

        /// <summary>
        /// A plain auto-property: unlike SmtpConfiguration.SmtpUserKey, it makes no SimpleAES call
        /// and stores the value exactly as given.
        /// </summary>
        [DataMember(Name = "smtp_password")]
        public string SmtpPassword { get; set; }

        [DataMember(Name = "email_from")]
        public string EmailFrom { get; set; }

        [DataMember(Name = "email_subject_prefix")]
        public string EmailSubjectPrefix { get; set; }
    }
}
