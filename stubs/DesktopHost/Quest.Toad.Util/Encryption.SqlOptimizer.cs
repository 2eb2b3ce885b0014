// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public static partial class Encryption
    {
        /// <summary>Encrypts the password handed to the SQL Optimizer on its command line (the application's own encryption).</summary>
        public static string EncryptSQLOptimizer(string text, string keyName) { return Encrypt(text); }
    }
}
