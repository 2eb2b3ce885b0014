// The hub client's own code, missing from the sources; written from its callers.
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Quest.Toad.CloudDB.AppServer
{
    /// <summary>Whether the app server's TLS certificate is accepted: only when it validates.</summary>
    public static class CertificateValidation
    {
        public static bool IsAppServerCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
