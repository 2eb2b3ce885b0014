using System.Security.Cryptography;

namespace RALLEREX.Web.Interfaces {
    /// <summary>
    /// Application-wide state shared by all requests: the login RSA key pair and the session settings.
    /// </summary>
    public interface IApplicationState {
        RSACryptoServiceProvider RSAProvider { get; }

        int SessionTimeout { get; set; }

        int RememberMeInterval { get; set; }
    }
}
