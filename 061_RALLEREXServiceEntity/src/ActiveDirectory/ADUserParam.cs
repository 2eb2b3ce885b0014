/*
 * Pairs a user's distinguished name with a password for serialization. The private field holds the
 * password only in SimpleAesEncrypt form, and each read decrypts it again.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common.Encryption;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract]
    public class ADUserParam
    {
        private string _userKey;

        [DataMember(Name = "user_dn")]
        public string UserDN
        {
            get;
            set;
        }

        [DataMember(Name = "password")]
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
    }
}
