/*
 * Runs DB2CLPServer.ExecCmd against a shell script named db2 that is put first on PATH. The script
 * echoes its arguments, prints each -f command file, then prints SQLCODE_OUT as its last line, and
 * exits with EXIT_OUT. Each test sets those variables before calling ExecCmd, and Dispose clears
 * them and restores PATH. The tests cover the connect-then-run argument form, a negative SQL code
 * read from the last line, a failing exit code, and reuse of an open connection followed by a
 * reset.
 */
using System;
using System.IO;
using Quest.Toad.DB2Wrapper;
using Xunit;

namespace Quest.Toad.DB2Wrapper.Tests
{
    /// <summary>
    /// The CLP helper's command job, run against a small stand-in "db2" program that echoes its
    /// arguments and the command file, then prints an SQLCODE as the real CLP does with -ec.
    /// </summary>
    public class DB2CLPServerTests : IDisposable
    {
        private readonly string dir;
        private readonly string oldPath;

        public DB2CLPServerTests()
        {
            // Each test gets a fresh folder, deleted in Dispose. TempDataDirectory points here
            // too, so the helper's command files land beside the script.
            dir = Path.Combine(Path.GetTempPath(), "db2clp-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "db2");
            File.WriteAllText(script,
                "#!/bin/sh\n" +
                "echo \"ARGS:$*\"\n" +
                // The helper names its command file with Windows separators; under MONO_IOMAP the file
                // itself is written with '/', so the stand-in reads it either way.
                "for a in \"$@\"; do case \"$a\" in -f*) f=\"${a#-f}\"; [ -f \"$f\" ] || f=$(printf '%s' \"$f\" | tr '\\\\' /); cat \"$f\"; echo; echo \"$SQLCODE_OUT\";; esac; done\n" +
                "exit ${EXIT_OUT:-0}\n");
            // Without the execute bit the script could not be started from PATH. WaitForExit makes
            // sure the bit is set before any test runs it.
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            oldPath = Environment.GetEnvironmentVariable("PATH");
            // Prepending puts the script ahead of any real db2 found later in PATH.
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + oldPath);
            // These settings are static and so outlive a test; each constructor sets them again.
            DB2CLPServer.DB2Directory = dir;
            DB2CLPServer.TempDataDirectory = dir;
            DB2CLPServer.DB2ServerNumber = "1";
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", oldPath);
            Environment.SetEnvironmentVariable("SQLCODE_OUT", null);
            Environment.SetEnvironmentVariable("EXIT_OUT", null);
            try { Directory.Delete(dir, true); } catch { }
        }

        [Fact]
        public void ExecCmd_ConnectsThenRunsTheCommandWithItsTerminator()
        {
            Environment.SetEnvironmentVariable("SQLCODE_OUT", "0");
            var server = new DB2CLPServer();

            DB2CLPResult result = server.ExecCmd("LIST TABLESPACES", DB2CLPServer.Required.Connection, "@", "SAMPLE", "", "db2inst1", "it's", "");

            Assert.False(result.Error);
            Assert.Equal(0, result.SQLCode);
            // The -td@ switch follows from the "@" terminator argument, and the command is written
            // to the file with that terminator appended.
            Assert.Contains("-td@ -ec -f", result.Result);
            Assert.Contains("LIST TABLESPACES@", result.Result);
            // Only a successful connect records the database name on the server.
            Assert.Equal("SAMPLE", server.Database);
        }

        [Fact]
        public void ExecCmd_NegativeSqlCodeOnTheLastLineIsAnError()
        {
            Environment.SetEnvironmentVariable("SQLCODE_OUT", "-204");
            var server = new DB2CLPServer();

            DB2CLPResult result = server.ExecCmd("DESCRIBE TABLE X;", DB2CLPServer.Required.None, ";", "SAMPLE", "", "u", "p", "");

            Assert.True(result.Error);
            Assert.Equal(-204, result.SQLCode);
            // The SQL code line is taken out of Result, so only the echoed output remains there.
            Assert.DoesNotContain("-204", result.Result);
        }

        [Fact]
        public void ExecCmd_ConnectEndingWithAnErrorExitCodeIsAnError()
        {
            Environment.SetEnvironmentVariable("EXIT_OUT", "4");
            var server = new DB2CLPServer();

            DB2CLPResult result = server.ExecCmd("LIST TABLESPACES", DB2CLPServer.Required.Connection, ";", "NOSUCHDB", "", "u", "p", "");

            Assert.True(result.Error);
            // SQLCODE_OUT is unset here, so the script prints an empty last line. Exit code 4
            // alone makes the call an error, and the failed connect leaves Database empty.
            Assert.Equal(4, result.ExitCode);
            Assert.Equal("", server.Database);
        }

        [Fact]
        public void ExecCmd_ReusedConnectionWithNothingToRun_ThenResetSucceeds()
        {
            var server = new DB2CLPServer();

            // No SQLCODE_OUT and exit code 0: an empty last line is not taken as an error.
            Assert.False(server.ExecCmd("", DB2CLPServer.Required.Connection, ";", "SAMPLE", "", "u", "p", "").Error);
            // Same database and user again: nothing is run.
            Assert.False(server.ExecCmd("", DB2CLPServer.Required.Connection, ";", "SAMPLE", "", "u", "p", "").Error);

            // The reset forgets the connected database, so Database reads empty afterwards.
            Assert.True(server.ResetConnection());
            Assert.Equal("", server.Database);
        }
    }
}
