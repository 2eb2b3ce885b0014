// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.VersionControl
{
    public abstract partial class BaseVersionControlExtension
    {
        /// <summary>Variables a version-control path template may name: the object and the application.</summary>
        public const string VC_OBJECT_NAME = "$(ObjectName)";
        public const string VC_APPLICATION = "$(Application)";
    }
}
