/*
 * Carries a domain login (domain name, username, password), a save flag and an ArtifactSchedule as
 * a serializable data contract. The password is never held as given: the UserKey setter stores the
 * output of SimpleAES.SimpleAesEncrypt in the private field, and the getter passes that value back
 * through SimpleAesDecrypt.
 */
using RALLEREXService.Common.Encryption;
using RALLEREXService.Entity.Schedule;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract]
    public class ADDomainCredentials
    {
        private string _userKey;

        [DataMember(Name = "domain_name")]
        public string DomainName
        {
            get;
            set;
        }

        [DataMember(Name = "username")]
        public string Username
        {
            get;
            set;
        }

        [DataMember(Name = "password")]
        public string UserKey
        {
            // DataMember sits on the property, so serialization reads this getter and writes the
            // "password" member in decrypted form.
            get
            {
                return SimpleAES.SimpleAesDecrypt(_userKey);
            }
            set
            {
                _userKey = SimpleAES.SimpleAesEncrypt(value);
            }
        }

        [DataMember(Name = "save_credentials")]
        public string SaveCredentials
        {
            get;
            set;
        }

        [DataMember(Name = "schedule")]
        public ArtifactSchedule Schedule
        {

           get;
            set;

        }
    }
}
