// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.IO;
using System.IO.Compression;
using Quest.FastETL;

namespace Quest.Toad.ETL
{
    /// <summary>The transform-and-cleanse run's result panel.</summary>
    public static class ETLConfirmationControl
    {
        /// <summary>Zips the run's error files (its exception output folder); the zip file, or null when there is none.</summary>
        public static string ZipErrorFiles(ETLResultSummary summary)
        {
            if (summary == null || string.IsNullOrEmpty(summary.ExceptionOutputFolder) || !Directory.Exists(summary.ExceptionOutputFolder))
                return null;
            string zip = summary.ExceptionOutputFolder.TrimEnd(Path.DirectorySeparatorChar, '\\') + ".zip";
            if (File.Exists(zip))
                File.Delete(zip);
            ZipFile.CreateFromDirectory(summary.ExceptionOutputFolder, zip);
            return zip;
        }
    }
}
