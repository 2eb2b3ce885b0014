using System.Collections.Generic;
using System.Net;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// User model contains User informations
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// Status code of the last back-end call; zero until set.
        /// </summary>
        public HttpStatusCode respStatusCode { get; set; }
        
        /// <summary>
        /// User Name
        /// </summary>
        public string UserName { get; set; }
        
        /// <summary>
        /// password
        /// </summary>
        public string HdnPassword { get; set; }

        /// <summary>
        /// A public field rather than a property, so model binding and serializers that only look
        /// at properties skip it.
        /// </summary>
        public HttpWebResponse response;

        /// <summary>
        /// Remember me flag
        /// </summary>
        public bool RememberMe { get; set; }
        
        /// <summary>
        /// Contains Login error message
        /// </summary>
        public string LoginError { get; set; }

        /// <summary>
        /// Contains list of Users
        /// </summary>
        public List<UserInfo> Users { get; set; }

        /// <summary>
        /// holds user role
        /// </summary>
        public string Role { get; set; }

        /// <summary>
        /// Text fields start empty so views can show them without null checks; Users and Role stay
        /// null.
        /// </summary>
        public UserModel()
        {
            // Empty rather than null so a blank login form binds cleanly.
            UserName = string.Empty;
            RememberMe = false;
            LoginError = string.Empty;
            // Starts empty so the hidden password field never renders as null.
            HdnPassword = string.Empty;
        }
    }
}
