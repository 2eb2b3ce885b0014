/*
 * Describes how to authenticate to an artifact source as a serializable data contract. It carries
 * a user ID, a domain, a limit and an encryption key, along with flags for whether a user is
 * specified or edited. The password is held inside the object only in encrypted form.
 */
using System.Data.Common;
using System.Runtime.Serialization;
using RALLEREXService.Common.Encryption;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArifactAuthentication
    {
        /// <summary>
        /// Holds only the result of SimpleAesEncrypt; UserKey's getter decrypts it on every read.
        /// </summary>
        private string _userKey;
        
        [DataMember(Name = "SpecifyUser")]
        public bool SpecifyUser { get; set; }

        [DataMember(Name = "UserID")]
        public string UserID { get; set; }

        /// <summary>
        /// Serialization goes through these accessors, so the contract member "Password" carries
        /// whatever the getter returns, and an incoming value is encrypted by the setter before it
        /// is stored.
        /// </summary>
        [DataMember(Name = "Password")]
        public string UserKey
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

        [DataMember(Name = "EditedUser")]
        public bool EditedUser { get; set; }

        [DataMember(Name = "Domain")]
        public string Domain { get; set; }

        [DataMember(Name = "Limit")]
        public int Limit { get; set; }

        [DataMember(Name = "EncryptionKey")]
        public string EncryptionKey { get; set; }

        public ArifactAuthentication()
        {
            SpecifyUser = false;
            Limit = 0;
            EditedUser = false;
        }
    }
}
