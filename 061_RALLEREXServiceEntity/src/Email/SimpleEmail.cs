using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class SimpleEmail
    {
        [DataMember(Name = "email_to")]
        public List<string> EmailTo { get; set; }

        [DataMember(Name = "email_cc")]
        public List<string> EmailCC { get; set; }

        [DataMember(Name = "email_bcc")]
        public List<string> EmailBCC { get; set; }

        [DataMember(Name =  "email_subject")]
        public string EmailSubject { get; set; }

        [DataMember(Name = "email_body")]
        public string EmailBody { get; set; }

        [DataMember(Name = "email_is_body_html")]
        public bool IsBodyHtml { get; set; }
        
        /// <summary>
        /// Stream values are not serializable data, so this member needs custom handling if it is
        /// ever serialized.
        /// </summary>
        [DataMember(Name = "email_icons")]
        // the key is the unique name of ICON: 
        public Dictionary<string, Stream> EmailIcons { get; set; }

        /// <summary>
        /// The value type is MemoryStream, unlike EmailIcons, which accepts any Stream.
        /// </summary>
        [DataMember(Name = "email_attach")]
        // the key is the unique name of Attachment: 
        public Dictionary<string, MemoryStream> EmailAttachs { get; set; }

        // detemine if need close email icons stream after sending email: true
        public bool CloseEmailIconsStream {get; set;}

        // detemine if need close email attachments stream after sending email: true
        public bool CloseEmailAttachsStream { get; set; }

        /// <summary>
        /// Every collection starts empty rather than null, so callers can add to them without null
        /// checks.
        /// </summary>
        public SimpleEmail()
        {
            EmailTo = new List<string>();
            EmailCC = new List<string>();
            EmailBCC = new List<string>();
            EmailIcons = new Dictionary<string, Stream>();
            EmailAttachs = new Dictionary<string, MemoryStream>();
            CloseEmailIconsStream = true;
            CloseEmailAttachsStream = true;
        }
    }
}
