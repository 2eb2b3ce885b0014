/*
 * One xUnit test runs LinkSQLFileEditor.EditValue on a SelectDataActivity with no real UI.
 * DismissedDropDown serves as both the type-descriptor context and the service provider: it hands
 * itself out as the editor service, DropDownControl returns at once and ShowDialog answers Cancel.
 * EditValue is expected to return the false it was given and to leave SqlScript as linked.sql.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Quest.Toad.Workflow.Activities;
using Quest.Toad.Workflow.Activities.Database;
using Xunit;

namespace Quest.Toad.Automation.Tests
{
    public class LinkSQLFileEditorMendTests
    {
        /// <summary>An editor host whose drop-down closes again before anything is picked.</summary>
        private sealed class DismissedDropDown : IWindowsFormsEditorService, ITypeDescriptorContext
        {
            public object Instance { get; set; }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            /// <summary>
            /// Only IWindowsFormsEditorService is served; any other service request gets null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
        }

        [Fact]
        public void ClosingTheDropDownWithoutAChoice_KeepsTheLinkedScript()
        {
            var activity = new SelectDataActivity { SqlScript = "linked.sql" };
            var host = new DismissedDropDown { Instance = activity };

            // The host is passed twice, as context and as provider, and false is the incoming
            // value.
            object value = new LinkSQLFileEditor().EditValue(host, host, false);

            Assert.Equal(false, value);
            Assert.Equal("linked.sql", activity.SqlScript);
        }
    }
}
