// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.FastETL;

namespace Quest.Toad.ETL
{
    /// <summary>Transform-and-cleanse helpers of the desktop program.</summary>
    public static class ETLHelper
    {
        /// <summary>The image of a step in the summary (one image for all steps here).</summary>
        public static int GetIcon(IETLStep step)
        {
            return 0;
        }
    }
}
