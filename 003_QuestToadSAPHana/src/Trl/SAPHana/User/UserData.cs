/*
 * Holds one user account's attributes as settable properties on top of TrlEntityData. Nothing is
 * validated or computed here, so unset values keep their defaults: null strings, 0 for the ints
 * and false for the flags. Times such as CreateTime and the connect, password and deactivation
 * times are kept as strings and are never parsed.
 */
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.User
{
    public class UserData : TrlEntityData
    {
        public UserData()
        {
        }

        public string Name { get; set; }

        public int ID { get; set; }

        public string Creator { get; set; }

        public string PassWord { get; set; }

        public string UserMode { get; set; }

        public string CreateTime { get; set; }

        public string VALID_FROM { get; set; }

        public string LAST_SUCCESSFUL_CONNECT { get; set; }

        public string LAST_INVALID_CONNECT_ATTEMPT { get; set; }

        /// <summary>
        /// Stays 0 unless a caller assigns a count.
        /// </summary>
        public int INVALID_CONNECT_ATTEMPTS { get; set; }

        public string PASSWORD_CHANGE_TIME { get; set; }

        public string DEACTIVATION_TIME { get; set; }

        public bool PASSWORD_CHANGE_NEEDED { get; set; }

        public bool USER_DEACTIVATED { get; set; }

        public bool IS_PASSWORD_ENABLED { get; set; }

        public bool IS_KERBEROS_ENABLED { get; set; }

        public bool IS_SAML_ENABLED { get; set; }

        public bool IS_X509_ENABLED { get; set; }

        public bool ADMIN_GIVEN_PASSWORD { get; set; }

        public string EXTERNAL_IDENTITY { get; set; }

        public bool IS_RESTRICTED { get; set; }
    }
}
