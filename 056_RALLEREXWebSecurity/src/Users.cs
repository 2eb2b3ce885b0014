using System.Net;

namespace RALLEREX.Web.Security
{
    public class Users
    {
        /// <summary>
        /// result of Non AD login, true or false
        /// </summary>
        public bool IsAuthenticated { get; set; }

        // NetworkCredential of AD login
        public NetworkCredential Credential { get; set; }

        // result of AD login, true or false
        public bool IsWinAuthenticated { get; set; }

        /// <summary>
        /// user name
        /// </summary>
        public string Name { get; set; }
    }
}
