// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>True while controls are created by a designer rather than the running application.</summary>
        public static bool InDesignMode { get; set; }

        /// <summary>Whether the options let connections keep their passwords.</summary>
        public static bool AllowSavingPasswords { get; set; } = true;
    }
}
