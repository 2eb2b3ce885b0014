// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Map
{
    public static partial class MapValidation
    {
        /// <summary>This host is the data point edition (not the DB2-only application, not the analyst edition).</summary>
        public static ApplicationPlatformType ApplicationPlatformType { get { return ApplicationPlatformType.DataPoint; } }

        public static bool IsDB2App() { return ApplicationPlatformType == ApplicationPlatformType.DB2; }

        public static string AnalystAppTitle() { return "Analyst edition"; }

        /// <summary>Major and minor version, as the registry keys of the application name it.</summary>
        public static ApplicationVersion ApplicationShortVersion { get { return new ApplicationVersion("5.0"); } }

        /// <summary>The application's key under the user's software registry key.</summary>
        public static string AppRegistrySubKeyName { get { return @"Software\Quest Software\Toad Data Point"; } }
    }
}
