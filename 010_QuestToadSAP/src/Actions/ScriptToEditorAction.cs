/*
 * Copies the whole text of the editor control on the sending page into a new editor document on
 * that control's connection. Senders that are not ISimpleExtensible are ignored, and the page's
 * main control is cast to EditorControl.
 */
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Actions
{
    public sealed class ScriptToEditorAction
    {
        public static void SendScriptToEditor(object sender, ITrl[] trls)
        {
            if (sender is ISimpleExtensible)
            {
                ISimpleExtensible page = (ISimpleExtensible)sender;
                string sql = ((EditorControl)page.MainControl).Editor.Text;
                EditorForm editForm = new EditorForm();
                editForm.ReceiveSql(sql);
                editForm.Connection = ((EditorControl)page.MainControl).Connection;
                Global.MainForm.AddDocument(editForm);
            }
        }
    }
}
