// Stand-in for the desktop host's SMTP authentication options.
namespace Quest.Toad.Utils.Email
{
    public enum AuthenticationOptions
    {
        None = 0,
        PreferSimpleMethods = 1,
        TryAll = 2
    }
}
