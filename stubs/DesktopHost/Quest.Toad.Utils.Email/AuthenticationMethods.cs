// Stand-in for the desktop host's SMTP authentication methods.
using System;

namespace Quest.Toad.Utils.Email
{
    [Flags]
    public enum AuthenticationMethods
    {
        None = 0,
        Plain = 1,
        Login = 2,
        CramMD5 = 4,
        CramSha1 = 8,
        NTLM = 16,
        DigestMD5 = 32,
        AuthExternal = 64,
        AuthAnonymous = 128,
        AuthGssApi = 256,
        AuthKrb4 = 512,
        AuthKrb5 = 1024,
        SecureLink = 2048,
        ActiveDirectoryMail = 4096
    }
}
