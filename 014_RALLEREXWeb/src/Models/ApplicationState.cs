/*
 * Holds application-wide settings: a session timeout, a remember-me interval, and one 2048-bit RSA
 * provider created with the object.
 */
using System.Security.Cryptography;
using RALLEREX.Web.Interfaces;

namespace RALLEREX.Web.Models {
    public class ApplicationState : IApplicationState {

        public ApplicationState() {
            this.RSAProvider = new RSACryptoServiceProvider(2048);
        }

        public RSACryptoServiceProvider RSAProvider { get; private set; }

        public int SessionTimeout { get; set; }

        public int RememberMeInterval { get; set; }
    }
}
