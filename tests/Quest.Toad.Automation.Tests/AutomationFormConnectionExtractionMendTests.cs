/*
 * Checks that ExtractConnections reads an export activity's template when that template is only a
 * file path. With a template holding an empty export list, it finds no connections and reports
 * none as not found.
 */
using System.Collections.Generic;
using System.IO;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class AutomationFormConnectionExtractionMendTests
    {
        [Fact]
        public void Export_template_kept_only_as_a_file_is_read_for_its_connections()
        {
            string template = Path.GetTempFileName();
            try
            {
                // An export list with no entries, so the template file holds no connection to
                // extract.
                File.WriteAllText(template, "<ExportList />");
                ToadAutomationScript script = new ToadAutomationScript();
                script.Activities.Add(new DefaultDescriptionActivity { Name = "DefaultDescription1" });
                script.Activities.Add(new ExportWizardActivity { Name = "Export_1", ExportTemplate = template });

                List<string> notFound;
                // The second argument is false and the names not found come back through the out
                // list, which must also be empty.
                Assert.Empty(AutomationForm.ExtractConnections(script, false, out notFound));
                Assert.Empty(notFound);
            }
            finally
            {
                // The temporary template is deleted even when an assertion fails.
                File.Delete(template);
            }
        }
    }
}
