/*
 * Checks that opening the recovery-point list editor for ToRBA and dismissing it leaves the value
 * unchanged. The connection answers every query with the listed column headings and no rows.
 * EditAndClose calls UITypeEditor.EditValue, which blocks while the list window is shown, and a
 * WinForms timer closes that window once it is visible so the call can return.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Quest.Toad.DB2.Utilities.Recover;
using Quest.Toad.Trl;
using Xunit;

namespace ToadDB2.Tests
{
    /// <summary>The z/OS recover options: the RBA picked from the list of recovery points.</summary>
    public class RecoverCmdPropertiesZOSMendTests
    {
        [Fact]
        public void ClosingTheRecoveryPointList_KeepsTheRbaAlreadySet()
        {
            DB2AnsweringConnection.Start();
            // The tablespace has no recovery points yet.
            var conn = DB2AnsweringConnection.Connect("DB2ZOS", "12.1.0", query => DB2AnsweringConnection.Rows(
                new[] { "DSNAME", "FILESEQNO", "DSVOLSER", "START_RBA", "ICTYPE", "TIMESTAMP" }));
            // ToRBA is set to 0x1234 before the editor opens. The options are built over a
            // TrlCollection holding the single tablespace TABLESPACE/DB1/TS1.
            var options = new RecoverCmdPropertiesZOS(conn, new TrlCollection(TrlScheme.CreateTrl(conn.TypeTrlPath + "TABLESPACE/DB1/TS1", conn))) { ToRBA = 0x1234 };
            // The editor comes from the property's own descriptor, the way a property grid finds
            // it.
            var editor = (UITypeEditor)TypeDescriptor.GetProperties(options)["ToRBA"].GetEditor(typeof(UITypeEditor));

            object value = EditAndClose(editor, options, options.ToRBA);

            // Closing without a choice must return the value that was passed in, boxed as UInt64.
            Assert.Equal((UInt64)0x1234, value);
        }

        /// <summary>Opens the property's editor and closes its list window without choosing, as a user does.</summary>
        internal static object EditAndClose(UITypeEditor editor, object instance, object value)
        {
            // The timer polls every 100 ms. Its Tick is raised from the message loop that runs
            // while the modal window is shown, so it can close that window.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only a visible RecoveryListZOSDialog is closed, and the timer is stopped
                    // first so the close happens once.
                    foreach (Form form in Application.OpenForms)
                        if (form is RecoveryListZOSDialog && form.Visible) { timer.Stop(); form.Close(); return; }
                };
                timer.Start();
                return editor.EditValue(new Context(instance), null, value);
            }
        }

        /// <summary>
        /// A bare ITypeDescriptorContext that carries only the instance; it offers no container, no
        /// property descriptor and no services.
        /// </summary>
        private sealed class Context : ITypeDescriptorContext
        {
            public Context(object instance) { Instance = instance; }
            public object Instance { get; }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }
    }
}
