// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>Shows a message with a title; the arguments are formatted into it.</summary>
        public static void DisplayMessage(string title, string message, object[] args) { DisplayMessage(title, args == null || args.Length == 0 || args[0] == null ? message : string.Format(message, args)); }
    }
}
