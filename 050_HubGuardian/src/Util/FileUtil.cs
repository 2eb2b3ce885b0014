/*
 * Recursive directory copying, with and without a list of files to skip, plus creation of a
 * uniquely named temporary folder. The string overloads wrap their paths in DirectoryInfo and hand
 * them to the recursive workers, which create each target folder, overwrite same-named files and
 * descend into every subfolder.
 */
using System.IO;
using System.Linq;

namespace HubGuardian.Util
{
    public static class FileUtil
    {
        public static void Copy(string sourceDirectory, string targetDirectory)
        {

            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget);
        }

        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // Creating the folder first allows the target to be missing; an existing target is
            // kept and merged into.
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        public static void CopyExceptSomeFiles(string sourceDirectory, string targetDirectory, System.Collections.Generic.List<string> noCopyfiles)
        {

            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAllExceptSomeFiles(diSource, diTarget, noCopyfiles);
        }

        public static void CopyAllExceptSomeFiles(DirectoryInfo source, DirectoryInfo target, System.Collections.Generic.List<string> noCopyfiles)
        {
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                // Matches the file's full source path case-insensitively, so the list must hold
                // full paths under the source, not bare file names.
                if (!noCopyfiles.Contains(fi.FullName, System.StringComparer.InvariantCultureIgnoreCase))
                {
                    fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
                }
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // Subfolders are created even when every file in them is skipped.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAllExceptSomeFiles(diSourceSubDir, nextTargetSubDir, noCopyfiles);
            }
        }
        public static string GetTemporaryDirectory()
        {
            // GetRandomFileName supplies a random name, so each call yields a new empty folder
            // under the user's temp path.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }
    }
}
