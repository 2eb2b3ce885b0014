/*
 * Runs the starter's entry point with a serialized script and checks its log file, which shows it
 * tried to run the script as the script's user and domain. With no logon for that user available,
 * the run must end with a nonzero exit code.
 */
using System;
using System.IO;
using Toad.Scheduler.Helpers;
using Xunit;

namespace Scheduler.TdpStarter.Tests
{
    public class StarterTests
    {
        [Fact]
        public void MainTakesTheScriptTheSchedulerPassesAndRunsItUnderItsUser()
        {
            // Script is created through its non-public constructor; passing true allows Activator
            // to call it.
            var script = (Script)Activator.CreateInstance(typeof(Script), true);
            script.Owner = "alice";
            script.ScriptId = "nightly";
            script.User = "bob";
            script.Domain = "WORK";
            script.FullName = Path.Combine(Path.GetTempPath(), "nightly.tas");
            script.TDPExecutable = Path.Combine(Path.GetTempPath(), "Toad.exe");
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scheduler.TdpStarter.log");
            // The log is deleted first so that the text read below comes only from this run.
            File.Delete(log);

            // The script goes in serialized as the first argument, followed by the two further
            // arguments the starter expects.
            int exitCode = Program.Main(new[] { Toad.Scheduler.Utils.Serialize(script), "true", "0" });

            // no Windows logon here: the run under the user fails, as the starter reports it
            Assert.NotEqual(0, exitCode);
            string written = File.ReadAllText(log);
            Assert.Contains("Executer.ExecuteUnderUser: user  - bob", written);
            Assert.Contains("Executer.ExecuteUnderUser: domain  - WORK", written);
        }
    }
}
