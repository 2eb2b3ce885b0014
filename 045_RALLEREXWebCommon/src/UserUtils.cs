using System.Net;

namespace RALLEREX.Web.Common
{
    public class UserUtils
    {
        /// <summary>
        /// Extracts the username from the passed networkcredential. This method handles the domain\username entry.
        /// </summary>
        public static string GetUserName(NetworkCredential cred)
        {
            // Throws if cred is null.
            var userName = cred.UserName;
            //If the credential was entered as domain\username split it and retrieve only the username
            if (userName != null && userName.Contains("\\"))
            {
                userName = userName.Split('\\')[1];
            }
            return userName;
        }
    }
}
