// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>The application name sessions identify themselves with.</summary>
        public static string ApplicationLongName { get { return "Toad Data Point"; } }
    }
}
