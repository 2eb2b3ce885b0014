// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ConnectionManager
{
    /// <summary>Reading connections out of saved object lists.</summary>
    public static class ValidateConnection
    {
        /// <summary>The connection part of an object's TRL (up to the last '/').</summary>
        public static string FindConnectionStr(string trl)
        {
            if (string.IsNullOrEmpty(trl))
                return string.Empty;
            int slash = trl.LastIndexOf('/');
            return slash > 0 ? trl.Substring(0, slash) : trl;
        }
    }
}
