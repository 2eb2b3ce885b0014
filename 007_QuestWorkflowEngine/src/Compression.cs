/*
 * Packs a folder into a zip archive, optionally encrypting each entry with 256-bit AES under a
 * password, and unpacks such an archive back into a folder. ZipFolder writes the archive to a
 * sibling .tmp file and only then replaces the target, so an existing archive stays untouched
 * until the new one is complete.
 */
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Quest.WorkflowEngine
{
    /// <summary>
    /// The workbook file (.twf) is a password-protected (AES) zip of the workbook's temp folder.
    /// </summary>
    internal static class Compression
    {
        /// <summary>Zips the folder (Key) under the entry path (Value) into the file.</summary>
        public static void ZipFolder(KeyValuePair<string, string> folder, string zipFile, string password)
        {
            string tempFile = zipFile + ".tmp";
            using (var zip = new ZipOutputStream(File.Create(tempFile)))
            {
                zip.Password = password;
                // Trailing separators are removed so that root.Length + 1 below points just past
                // the separator in front of each relative path.
                string root = folder.Key.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string prefix = (folder.Value ?? "").Trim('/', '\\');
                foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                {
                    // The archive and its temp file may lie inside the folder being zipped, and
                    // they must not be packed into themselves.
                    if (string.Equals(Path.GetFullPath(file), Path.GetFullPath(zipFile)) || string.Equals(Path.GetFullPath(file), Path.GetFullPath(tempFile))) continue;
                    // For example, root C:\w, file C:\w\a\b.txt and prefix wb give the entry
                    // wb/a/b.txt; with no prefix the entry is a/b.txt.
                    string name = file.Substring(root.Length + 1).Replace('\\', '/');
                    var entry = new ZipEntry(prefix.Length == 0 ? name : prefix + "/" + name) { DateTime = File.GetLastWriteTime(file) };
                    // Without a password the entries are written unencrypted.
                    if (!string.IsNullOrEmpty(password)) entry.AESKeySize = 256;
                    zip.PutNextEntry(entry);
                    using (var input = File.OpenRead(file)) input.CopyTo(zip);
                    zip.CloseEntry();
                }
            }
            if (File.Exists(zipFile)) File.Delete(zipFile);
            File.Move(tempFile, zipFile);
        }

        /// <summary>Unpacks the archive into the folder.</summary>
        public static void UnzipArchive(string zipFile, string folder, string password)
        {
            using (var zip = new ZipFile(zipFile))
            {
                zip.Password = password;
                foreach (ZipEntry entry in zip)
                {
                    if (!entry.IsFile) continue;
                    string target = Path.GetFullPath(Path.Combine(folder, entry.Name));
                    // An entry whose name resolves outside the target folder, such as one
                    // containing ../, is skipped.
                    if (!target.StartsWith(Path.GetFullPath(folder))) continue;
                    // Parent folders are created per entry, because directory entries are skipped
                    // above.
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var input = zip.GetInputStream(entry))
                    using (var output = File.Create(target))
                        input.CopyTo(output);
                }
            }
        }
    }
}
