// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
namespace Quest.Toad.Util
{
    /// <summary>Zip archives of folders (documents saved with their data).</summary>
    public static class Compression
    {
        /// <summary>Writes the folders into a new archive; each pair is a folder and its path inside the archive.</summary>
        public static void ZipFolder(KeyValuePair<string, string> folder, string zipFile)
        {
            ZipFolders(new[] { folder }, zipFile);
        }

        public static void ZipFolders(IEnumerable<KeyValuePair<string, string>> folders, string zipFile)
        {
            if (File.Exists(zipFile)) File.Delete(zipFile);
            using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                foreach (var folder in folders)
                {
                    var prefix = (folder.Value ?? string.Empty).Trim('/');
                    foreach (var file in Directory.GetFiles(folder.Key, "*", SearchOption.AllDirectories))
                    {
                        var relative = file.Substring(folder.Key.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                        zip.CreateEntryFromFile(file, prefix.Length == 0 ? relative : prefix + "/" + relative);
                    }
                }
            }
        }

        public static void UnzipArchive(string zipFile, string folder)
        {
            Directory.CreateDirectory(folder);
            using (var zip = ZipFile.OpenRead(zipFile))
            {
                foreach (var entry in zip.Entries)
                {
                    var target = Path.Combine(folder, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                    if (string.IsNullOrEmpty(entry.Name)) { Directory.CreateDirectory(target); continue; }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
