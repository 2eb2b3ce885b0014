// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastETL;

namespace Quest.Toad.ETL
{
    /// <summary>The transform-and-cleanse options.</summary>
    public class ETLSettings
    {
        private static readonly ETLSettings instance = new ETLSettings();

        public static ETLSettings Instance { get { return instance; } }

        /// <summary>The default error options of new runs (null: the engine's defaults).</summary>
        public ETLExceptionOptions ErrorOptions { get; set; }
    }
}
