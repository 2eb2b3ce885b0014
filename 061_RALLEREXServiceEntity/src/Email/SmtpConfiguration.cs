/*
 * Holds the SMTP server, security, login and sender settings as a data contract, keeping the
 * password only in encrypted form inside the object. It can be shallow-copied through both its
 * typed Clone method and ICloneable.
 */
using System;
using System.Runtime.Serialization;
using RALLEREXService.Common.Encryption;
using System.ComponentModel.DataAnnotations;
using System.Net.Mail;
namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class SmtpConfiguration : ICloneable
    {
        /// <summary>
        /// Stores only what SimpleAesEncrypt returns; SmtpUserKey decrypts it on every read.
        /// </summary>
        private string _userKey;

        [DataMember(Name = "smtp_host")]
        public string SmtpHost {get;set;}

        [DataMember(Name ="smtp_port")]
        public int SmtpPort { get; set; }

        [DataMember(Name ="smtp_enable_ssl")]
        public bool SmtpEnableSsl { get; set; }

        [DataMember(Name ="smtp_auth_required")]
        public bool SmtpAuthRequired { get; set; }

        [DataMember(Name ="smtp_username")]
        public string SmtpUsername{ get; set; }

        /// <summary>
        /// Serialization uses these accessors, so "smtp_password" carries the getter's decrypted
        /// result, and an assigned value is encrypted before it is stored.
        /// </summary>
        [DataMember(Name = "smtp_password")]
        public string SmtpUserKey
        {
            get
            {
                return SimpleAES.SimpleAesDecrypt(_userKey);
            }
            set
            {
                _userKey = SimpleAES.SimpleAesEncrypt(value);
            }
        }

        [DataMember(Name = "email_from")]
        public string EmailFrom { get; set; }

        [DataMember(Name = "email_subject_prefix")]
        public string EmailSubjectPrefix { get; set; }

        /// <summary>
        /// MemberwiseClone copies the fields as they are, so the clone receives the same
        /// already-encrypted _userKey without another encrypt call.
        /// </summary>
        public SmtpConfiguration Clone()
        {
            return (SmtpConfiguration)this.MemberwiseClone();
        }

        /// <summary>
        /// The explicit interface method forwards to the typed Clone, so both return the same kind
        /// of shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
}
