// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.DataVisualization
{
    /// <summary>The desktop program's visualization renderer (not here).</summary>
    public static class VisualizationExport
    {
        /// <summary>Refreshes the document from its query and saves it to the file (format by extension).</summary>
        public static void Export(string documentXml, string query, string outputFile)
        {
            throw new NotSupportedException("The visualization renderer of the desktop program is not available.");
        }
    }
}
