/*
 * Opens a job-scheduling wizard seeded with the SQL text of the active editor, and keeps the
 * matching menu item's state in step with that editor. ExecuteFromEditor picks the wizard by
 * provider type, while ExecuteFromEditorIdle decides when the action is available.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.SAP.Doe.ASE.ScheduleJob.Wizard;
using Quest.Toad.SAP.Doe.SA.Event.Wizard;
using Quest.Toad.Trl;
using DevExpress.XtraBars;

namespace Quest.Toad.SAP.Actions
{
    public sealed class JobWizardActions
    {
        #region Action Handler

        /// <summary>
        /// The context object and editor are found from either a MainForm entry or an
        /// MdiDocumentForm entry; for the latter, the main form is taken from its MdiParent, which
        /// the cast requires to be a MainForm.
        /// </summary>
        public static void ExecuteFromEditor(object sender, ItemClickEventArgs e)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null)
            {
                ITrl trl = null;
                EditorForm editor = null;
                if (entry.Instance is MainForm)
                {
                    var mainForm = (MainForm)entry.Instance;
                    trl = mainForm.GetContextTrl();
                    if (mainForm.ActiveDocument is EditorForm)
                    {
                        editor = mainForm.ActiveDocument as EditorForm;
                    }
                }
                if (entry.Instance is MdiDocumentForm)
                {
                    var docForm = (MdiDocumentForm)entry.Instance;
                    var mf = (MainForm)docForm.MdiParent;
                    trl = mf.GetContextTrl();
                    if (docForm.DocumentForm is EditorForm)
                    {
                        editor = docForm.DocumentForm as EditorForm;
                    }
                }
                // editor remains null when the instance is neither form type or the active
                // document is not an editor; the action then does nothing.
                if (editor == null || editor.Connection == null)
                {
                    return;
                }
                // Sybase connections get the ScheduleJobWizard, which also receives the context
                // object; any other provider gets the event wizard with only the script and
                // connection. Each wizard is shown modally and disposed once its dialog closes.
                if (editor.Connection.Provider is SybaseProvider)
                {
                    using (var wiz = new ScheduleJobWizard())
                    {
                        wiz.JobSQL = editor.Editor.Text;
                        wiz.Connection = (Connection)editor.Connection;
                        wiz.Trl = trl;
                        wiz.ShowDialog();
                    }
                }
                else
                {
                    using (var wiz = new EventCreatingWizardForm())
                    {
                        wiz.SqlEditorScript = editor.Editor.Text;
                        wiz.Connection = (Connection)editor.Connection;
                        wiz.ShowDialog();
                    }
                }

            }
        }

        public static void ExecuteFromEditorIdle(BarItem item)
        {
            var entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null)
            {
                item.Enabled = false;
                return;
            }
            MainForm mainForm = null;
            // Only a MainForm host is handled; for any other host the item's state is left
            // unchanged.
            if(entry.Instance is MainForm)
            {
                mainForm = (MainForm) entry.Instance;
            }
            if (mainForm != null)
            {
                EditorForm editor = null;
                if (mainForm.ActiveDocument is EditorForm)
                {
                    editor = mainForm.ActiveDocument as EditorForm;
                }
                if (editor == null || editor.Connection == null)
                {
                    item.Enabled = false;
                    return;
                }
                // With an editor and connection present, the editor decides the final enabled
                // state through ExecuteSqlStatementUpdate.
                if (editor != null) editor.ExecuteSqlStatementUpdate(item);
            }
        }
        #endregion
    }
}
