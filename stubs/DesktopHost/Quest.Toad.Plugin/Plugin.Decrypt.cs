// Stand-in for the desktop application host framework: the member the DorleRia DB2 scripter (047) calls.
namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>A saved connection's password in clear text.</summary>
        public static string Decrypt(string text)
        {
            return Quest.Toad.Util.Encryption.Decrypt(text);
        }
    }
}
