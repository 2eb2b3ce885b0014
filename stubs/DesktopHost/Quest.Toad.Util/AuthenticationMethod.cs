// Stand-in for the desktop host's mail settings: how the SMTP server is signed in to.
namespace Quest.Toad.Util
{
    public enum AuthenticationMethod
    {
        /// <summary>No sign-in.</summary>
        None,
        /// <summary>User name and password over a connection secured with SSL from the start.</summary>
        AutomaticWithSSLOnConnect
    }
}
