using System;
using System.IO;
using Quest.Toad.CloudDB;
using Quest.Toad.MySQL;
using Xunit;

namespace ToadLocalDB.Tests
{
    public class HubGuardianMendTests
    {
        /// <summary>A guardian that cannot be started (none beside the application) is reported to the caller, not taken for a started hub.</summary>
        [Fact]
        public void StartGuardian_GuardianMissing_Throws()
        {
            string root = Path.Combine(Path.GetTempPath(), "guardian-test-" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.ThrowsAny<Exception>(() => HubGuardian.StartGuardian(Path.Combine(root, "tempdir"), Path.Combine(root, "data"), Path.Combine(root, "conf"), "", new MySqlConnectMediator()));
            }
            finally
            {
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }
    }
}
