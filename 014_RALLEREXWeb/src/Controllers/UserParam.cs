/*
 * Holds simple parameter classes with settable properties. It also holds an equality comparer that
 * matches UserInfo records by the name returned from UserRepository.GetLegalUserName, called with
 * the credential given to the comparer.
 */
namespace RALLEREX.Web.Controllers
{
    #region Parameter Classes
    public class UserInfoComaprer : System.Collections.Generic.IEqualityComparer<RALLEREX.Web.Model.UserInfo>
    {
        private System.Net.NetworkCredential credential;

        public UserInfoComaprer(System.Net.NetworkCredential credential)
        {
            this.credential = credential;
        }

        public bool Equals(RALLEREX.Web.Model.UserInfo x, RALLEREX.Web.Model.UserInfo y)
        {
            // Both names go through GetLegalUserName first, and the results are compared with
            // ordinal, case-sensitive string Equals.
            return Repository.UserRepository.GetLegalUserName(x.User_Name, credential).Equals(Repository.UserRepository.GetLegalUserName(y.User_Name, credential));
        }

        public int GetHashCode(RALLEREX.Web.Model.UserInfo obj)
        {
            // The hash comes from the same converted name that Equals compares, so records judged
            // equal always get equal hash codes, as hash-based collections require.
            return Repository.UserRepository.GetLegalUserName(obj.User_Name, credential).GetHashCode();
        }
    }

    public class CreateADUsersParam
    {
        /// <summary>
        /// The ArrayConverter attribute means UserInfo is filled through that converter during
        /// Newtonsoft.Json deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(RALLEREX.Web.Util.ArrayConverter))]
        public string[] UserInfo { get; set; }
    }

    public class ChangePasswordParam
    {
        public string EncrOldPassword { get; set; }

        public string EncrNewPassword { get; set; }
    }

    public class UserParam
    {
        public string UserName
        {
            get;
            set;
        }

        public string FullName
        {
            get;
            set;
        }

        public string Email
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public string Role
        {
            get;
            set;
        }
    }

    public class SetUserRoleParam
    {
        public string Username
        {
            get;
            set;
        }

        public string Role
        {
            get;
            set;
        }
    }
    #endregion
}
