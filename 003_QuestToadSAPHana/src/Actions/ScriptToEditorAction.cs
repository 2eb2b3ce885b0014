using System;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sap.Data.Hana;

namespace Quest.Toad.SAPHana.Actions
{
    /// <summary>
    /// Action to send a script to Editor
    /// </summary>
    public sealed class ScriptToEditorAction
    {
        /// <summary>
        /// To Load Script From the editor control to a new editor
        /// </summary>
        public static void SendScriptToEditor(object sender, ITrl[] trls)
        {
            // Any sender that is not an ISimpleExtensible is ignored. MainControl is assumed to be
            // an EditorControl.
            if (sender is ISimpleExtensible) {
                ISimpleExtensible extensible = (ISimpleExtensible)sender;
                string sqlStatement = ((EditorControl)extensible.MainControl).Editor.Text;
                EditorForm newEditorForm = new EditorForm();
                // The text is copied into a new editor on the same connection, and it is not
                // executed.
                newEditorForm.ReceiveSql(sqlStatement);
                newEditorForm.Connection = ((EditorControl)extensible.MainControl).Connection;
                Global.MainForm.AddDocument(newEditorForm);
            }
        }
    }
}
