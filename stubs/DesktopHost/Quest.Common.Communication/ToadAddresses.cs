// Stand-in for the desktop application common library (Quest.Common, not in the repository): only the members the plug-ins call.
namespace Quest.Common.Communication
{
    /// <summary>Machine-wide names of the desktop application's interprocess objects and services.</summary>
    public static partial class ToadAddresses
    {
        /// <summary>Named semaphore that exists while a desktop application instance is starting.</summary>
        public const string DellToadAppStartingSemaphoreName = "DellToadAppStartingSemaphore";

        /// <summary>Named semaphore whose single slot is held by the instance that hosts the external services.</summary>
        public const string DellToadSingletonServicesSemaphoreName = "DellToadSingletonServicesSemaphore";

        /// <summary>Local named-pipe address of the external command service.</summary>
        public const string ToadExtCommandService = "net.pipe://localhost/ToadExtCommandService";
    }
}
