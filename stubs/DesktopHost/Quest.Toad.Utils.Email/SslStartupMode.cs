// Stand-in for the desktop host's SMTP TLS modes.
namespace Quest.Toad.Utils.Email
{
    public enum SslStartupMode
    {
        Manual = 0,
        SslTls = 1,
        Explicit = 2,
        UseStartTls = 3
    }
}
