// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
namespace Quest.Common
{
    /// <summary>Names shared by the desktop application and its helpers.</summary>
    public static partial class CommonConstants
    {
        /// <summary>File name of the desktop application's executable in its installation directory.</summary>
        public const string AppFileNameWExtention = "Toad.exe";
    }
}
