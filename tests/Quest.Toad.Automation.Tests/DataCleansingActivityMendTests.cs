/*
 * Checks that embedding a data-cleansing project reads the project file relative to the script
 * path. The project is written into the script folder, and the activity names it only as
 * cleansing.tdc. EmbedProjectFile must still copy the file's exact text into DataCleansingXml.
 */
using System;
using System.IO;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class DataCleansingActivityMendTests : IDisposable
    {
        private readonly MendScript folder = new MendScript();

        public void Dispose()
        {
            folder.Dispose();
        }

        [Fact]
        public void Embedding_reads_a_project_stored_relative_to_the_script()
        {
            const string project = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Steps />";
            File.WriteAllText(Path.Combine(folder.Dir, "cleansing.tdc"), project);
            ToadAutomationScript script = new ToadAutomationScript();
            script.Activities.Add(new DefaultDescriptionActivity { Name = "DefaultDescription1", EmbedSql = true });
            DataCleansingActivity activity = new DataCleansingActivity { Name = "DataCleansing_1", DataCleansingFileName = "cleansing.tdc" };
            script.Activities.Add(activity);
            Quest.Toad.Workflow.UI.ToadFile.CurrentScriptPath = folder.Dir;
            // With the process working elsewhere, only CurrentScriptPath can lead to the project
            // file.
            Directory.SetCurrentDirectory(Path.GetTempPath());

            script.EmbedProjectFile(true);

            Assert.Equal(project, activity.DataCleansingXml);
        }
    }
}
