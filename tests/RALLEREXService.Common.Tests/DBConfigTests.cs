/*
 * Checks that the database config reads its ports and data folder from install files, which it
 * finds relative to its own assembly. It must also read a file again after that file changes. The
 * test writes datahub.cnf and hubproxy/config.ini into the folder above the build output, then
 * asserts the parsed values.
 */
using System;
using System.IO;
using System.Reflection;
using RALLEREXService.Common.Config;
using Xunit;

namespace RALLEREXService.Common.Tests
{
    public class DBConfigTests
    {
        // DBConfig reads datahub.cnf and hubproxy/config.ini in the parent folder of the folder
        // that holds RALLEREXService.Common.dll, as in an install (appserver/ beside them).
        private static string InstallRoot
        {
            get
            {
                // CodeBase gives a URI; LocalPath turns it into a file path, and the parent of
                // that file's folder is the install root.
                string dll = new Uri(typeof(DBConfig).Assembly.CodeBase).LocalPath;
                return Directory.GetParent(Path.GetDirectoryName(dll)).FullName;
            }
        }

        [Fact]
        public void ReadsPortsAndDataFolderFromTheInstallFiles()
        {
            string root = InstallRoot;
            Directory.CreateDirectory(Path.Combine(root, "hubproxy"));
            // Spaces around '=' in this file, and a leading space with a capital 'P' in
            // config.ini, check that the parser accepts both forms.
            File.WriteAllText(Path.Combine(root, "datahub.cnf"), "[mysqld]\nport = 3307\ndatadir=" + Path.Combine(root, "hubdata", "data") + "\n");
            File.WriteAllText(Path.Combine(root, "hubproxy", "config.ini"), "[proxy]\n Port=3306\n");

            Assert.Equal(3307, DBConfig.InternalPort);
            Assert.Equal(3306, DBConfig.DataHubPort);
            // The data folder is the parent of datadir, so root/hubdata/data gives root/hubdata,
            // and the temp path is appserver/Temp under that folder.
            Assert.Equal(Path.Combine(root, "hubdata"), DBConfig.DataFolder);
            Assert.Equal(Path.Combine(root, "hubdata", "appserver", "Temp"), DBConfig.RALLEREXTempFolderPath);

            // a changed file is read again
            File.WriteAllText(Path.Combine(root, "hubproxy", "config.ini"), "port=4406\n");
            // Moving the write time a minute ahead gives the rewritten file a timestamp distinct
            // from the first write. The new text also has no [proxy] section and uses a lowercase
            // key.
            File.SetLastWriteTimeUtc(Path.Combine(root, "hubproxy", "config.ini"), DateTime.UtcNow.AddMinutes(1));
            Assert.Equal(4406, DBConfig.DataHubPort);
        }
    }
}
