/*
 * Drives the automation designer through a toolbox drop made while a group is selected, then
 * checks where the database activity ends up. A main form is made global so that an AutomationForm
 * can be opened as its active document, and the designer is read from the form's private
 * uiDesigner field. The selection changes are then replayed by hand: first the new export activity
 * at the end of the script is selected, then the group is selected with the prior selection and
 * the toolbox flag set.
 */
using System.Collections;
using System.ComponentModel.Design;
using System.Linq;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Quest.Toad.Workflow.UI;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class DesignerMendTests
    {
        [Fact]
        public void Database_activity_dropped_while_a_group_is_selected_goes_into_a_connection_in_the_group()
        {
            Quest.Toad.Gui.ToadMainForm main = new Quest.Toad.Gui.ToadMainForm();
            Quest.Toad.Util.Global.MainForm = main;
            try
            {
                AutomationForm form = new AutomationForm();
                main.AddDocument(form);
                main.ActiveDocument = form;
                // The field is reached by reflection, so renaming it breaks this test when it
                // runs, not when it builds.
                Designer designer = (Designer)typeof(AutomationForm).GetField("uiDesigner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                IDesignerHost host = (IDesignerHost)designer.GetService(typeof(IDesignerHost));
                ToadAutomationScript script = designer.GetToadAutomationScript();
                GroupingActivity group = new GroupingActivity { Name = "Group_1" };
                script.Activities.Add(group);
                host.Container.Add(group);

                // the toolbox drop while the group was selected: the new activity lands at the end of the script
                // and is selected; it is placed when the selection moves on
                ISelectionService selection = (ISelectionService)designer.GetService(typeof(ISelectionService));
                ExportWizardActivity export = new ExportWizardActivity { Name = "Export_1" };
                script.Activities.Add(export);
                host.Container.Add(export);
                selection.SetSelectedComponents(new object[] { export });
                designer.PriorSelectedActs = new ArrayList { group };
                designer.AddedActivityFromToolBox = true;
                // This selection change is what places the export, because the prior selection and
                // the toolbox flag set just before mark the last selection as coming from a drop.
                selection.SetSelectedComponents(new object[] { group });

                // The export must be wrapped in a new DatabaseConnectionActivity, and that
                // connection must be the group's only child.
                DatabaseConnectionActivity connection = Assert.IsType<DatabaseConnectionActivity>(Assert.Single(group.Activities));
                Assert.Same(export, Assert.Single(connection.Activities));
                // The export must also be gone from the top level, which shows it was moved rather
                // than copied.
                Assert.DoesNotContain(export, script.Activities.Cast<object>());
                form.Close();
            }
            finally
            {
                // This runs even when an assertion fails, so the global main form never carries
                // over into other tests.
                main.Dispose();
                Quest.Toad.Util.Global.MainForm = null;
            }
        }
    }
}
