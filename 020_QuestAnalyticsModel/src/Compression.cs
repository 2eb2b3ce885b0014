/*
 * Packs a set of files into a zip archive and unpacks an archive into a folder. ZipFiles writes to
 * a temporary file and moves it over the target only once every entry is written. UnzipArchive
 * recreates each entry's folder path under the target folder and overwrites files that already
 * exist there.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// The workbook file is a zip of its temp folder: each file goes under the folder name it is
    /// listed with.
    /// </summary>
    internal static class Compression
    {
        public static void ZipFiles(Dictionary<string, string> fileList, string zipFile)
        {
            // If building the archive throws, the exception leaves the existing zip file as it was
            // and only the .tmp file is left.
            string tempFile = zipFile + ".tmp";
            using (ZipArchive zip = ZipFile.Open(tempFile, ZipArchiveMode.Create))
            {
                foreach (KeyValuePair<string, string> file in fileList)
                {
                    // The dictionary value is the folder inside the zip; its slashes are trimmed,
                    // so "/data/" gives "data/report.xml" and null or "" puts the file at the
                    // root.
                    string folder = (file.Value ?? string.Empty).Trim('/', '\\');
                    // Only the source file name is kept; its source directory is dropped.
                    string name = Path.GetFileName(file.Key);
                    zip.CreateEntryFromFile(file.Key, folder.Length == 0 ? name : folder + "/" + name);
                }
            }
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            File.Move(tempFile, zipFile);
        }

        public static void UnzipArchive(string zipFile, string folder)
        {
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    // Both slash styles are turned into the local separator before the path is
                    // joined with the target folder.
                    string target = Path.Combine(folder, entry.FullName.Replace('\\', '/').Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    // Entries with an empty Name are folder entries; for them only the folder is
                    // created.
                    if (entry.Name.Length > 0)
                        entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
