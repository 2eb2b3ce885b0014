/*
 * Runs copy-file activities through the script engine from a temporary script folder and checks
 * where the copied files land. MendScript owns that folder. Its constructor creates it, and Run
 * writes the given activities into a script file there, points ToadFile.CurrentScriptPath at the
 * folder and blocks until the engine reports completion or a build failure. Dispose resets the
 * current directory and script path before deleting the folder. Each test class makes one
 * MendScript per test, so every test gets a fresh folder, and the other test classes in this
 * namespace reuse it.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using System.Threading;
using Quest.Toad.Workflow;
using Quest.Toad.Workflow.UI;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    /// <summary>A script file in its own folder, run by the script engine.</summary>
    internal sealed class MendScript : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no dashes) keeps test folders from colliding
        /// under the temp path, whether they run at the same time or were left behind.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "automation-mend-" + Guid.NewGuid().ToString("N"));

        public MendScript()
        {
            Directory.CreateDirectory(Dir);
        }

        /// <summary>Runs the activities as a script saved in Dir (the script's folder); false when it did not build.</summary>
        public bool Run(string activities, ToadWorkflowService service)
        {
            string file = Path.Combine(Dir, "script.xoml");
            // The activities string is spliced in raw, so callers must escape any attribute values
            // themselves with Attr, and a DefaultDescriptionActivity always comes before them.
            File.WriteAllText(file, "<ns0:ToadAutomationScript x:Name=\"Script1\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\""
                + " xmlns:ns0=\"clr-namespace:Quest.Toad.Automation;Assembly=Quest.Toad.Automation\""
                + " xmlns:ns1=\"clr-namespace:Quest.Toad.Workflow.Activities;Assembly=Quest.Toad.Automation\""
                + " xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/workflow\">"
                + "<ns1:DefaultDescriptionActivity x:Name=\"DefaultDescription1\" ScriptName=\"test\" />" + activities + "</ns0:ToadAutomationScript>");
            // This is set before the engine runs because the tests expect relative paths in the
            // script to resolve against Dir rather than the process's current directory.
            ToadFile.CurrentScriptPath = Dir;
            Engine engine = new Engine();
            ManualResetEvent done = new ManualResetEvent(false);
            bool built = true;
            // The service flagged here is the one the engine's own runtime holds, fetched when the
            // build starts, not the one passed to Run.
            engine.BuildStarted += e => engine.Runtime.GetService<ToadWorkflowService>().ExecutionStatus = ExecuteStatus.Executing;
            // Failure and built are written before the event is set, so the caller sees both once
            // WaitOne returns.
            engine.BuildFailed += e => { built = false; Failure = e; done.Set(); };
            engine.Complete += e => done.Set();
            engine.Run(file, service);
            // Waits up to 60000 ms (60 seconds). A timeout fails the assertion instead of
            // returning, so built is only read after a completion or build-failure event.
            Assert.True(done.WaitOne(60000), "the script did not finish");
            return built;
        }

        /// <summary>
        /// This overload is for tests that never inspect the log: an empty DataTable backs a
        /// throwaway service.
        /// </summary>
        public bool Run(string activities)
        {
            return Run(activities, new ToadWorkflowService(new DataTable()));
        }

        /// <summary>What the engine reported when the script did not build.</summary>
        public EngineEventArgs Failure { get; private set; }

        /// <summary>
        /// Escapes &amp;, &lt;, &gt;, quotes and apostrophes so that a path or XML fragment can sit
        /// inside a double-quoted XML attribute; for example, a &amp; in a path becomes &amp;amp;.
        /// </summary>
        public static string Attr(string value)
        {
            return SecurityElement.Escape(value);
        }

        public void Dispose()
        {
            // The process leaves Dir first because a folder that is the current directory may not
            // delete, and some tests change the current directory.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            ToadFile.CurrentScriptPath = null;
            // An IOException during the delete is swallowed so that cleanup never fails a test,
            // even though the folder may then remain.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class CopyFileActivityMendTests : IDisposable
    {
        private readonly MendScript script = new MendScript();

        public CopyFileActivityMendTests()
        {
            // Every test starts with a.txt containing hello in the script folder, and both copy
            // tests expect that content at the destination.
            File.WriteAllText(Path.Combine(script.Dir, "a.txt"), "hello");
        }

        public void Dispose()
        {
            script.Dispose();
        }

        [Fact]
        public void Wildcard_source_in_the_script_folder_is_copied()
        {
            string dst = Path.Combine(script.Dir, "out");

            // The wildcard source has no folder part, so the test expects it to match a.txt in the
            // script folder, while the destination is absolute.
            Assert.True(script.Run("<ns1:CopyFileActivity x:Name=\"Copy_1\" SourceFileName=\"*.txt\" DestinationFolder=\"" + MendScript.Attr(dst) + "\" />"));

            Assert.Equal("hello", File.ReadAllText(Path.Combine(dst, "a.txt")));
        }

        [Fact]
        public void Destination_folder_relative_to_the_script_is_created_in_the_script_folder()
        {
            // the process works elsewhere, e.g. after a file dialog changed its folder
            Directory.SetCurrentDirectory(Path.GetTempPath());

            // Only the destination is relative here and the source is absolute, so the assertion
            // checks nothing but how DestinationFolder is resolved.
            Assert.True(script.Run("<ns1:CopyFileActivity x:Name=\"Copy_1\" SourceFileName=\"" + MendScript.Attr(Path.Combine(script.Dir, "a.txt")) + "\" DestinationFolder=\"relout\" />"));

            // The file is expected under Dir, not under the temp folder the process now works in.
            Assert.Equal("hello", File.ReadAllText(Path.Combine(script.Dir, "relout", "a.txt")));
        }
    }
}
