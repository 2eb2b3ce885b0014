// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>The application's short name, sent to servers as the client application name.</summary>
        public static string ApplicationShortName { get { return "Toad"; } }
    }
}
