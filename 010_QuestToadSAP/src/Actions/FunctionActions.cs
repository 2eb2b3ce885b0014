/*
 * Alters a SQL Anywhere function. Only when the first trl is an SA FunctionTrl is anything done:
 * its properties are loaded, and if they could not be parsed the raw body goes into a new editor
 * as an alter script; otherwise the ASE.AlterSAFunctionDEO action opens the alter form.
 */
using System.Linq;
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.Trl;
using ActionManager = Quest.Toad.ActionManagement.ActionManager;

namespace Quest.Toad.SAP.Actions
{
	public sealed class FunctionActions
	{
        public static void AlterSAFunction(object sender, ITrl[] trls)
        {
            if (trls.Length > 0 && trls[0] is Quest.Toad.SAP.Trl.SA.Function.FunctionTrl)
            {
                Quest.Toad.SAP.Trl.SA.Function.FunctionTrl trl = trls[0] as Quest.Toad.SAP.Trl.SA.Function.FunctionTrl;
                var props = new Quest.Toad.SAP.Doe.SA.Function.FunctionProperties(trl);
                // Without parsed properties the alter form cannot be filled, so the body text is
                // handed to the editor for manual change.
                if (props.ParsingError)
                {
                    // The builder uses the current global connection, with Batch set to false.
                    var builder = new SQL.SASqlBuilder(Quest.Toad.Util.Global.CurrentConnection){Batch = false};
                    builder.AppendLine("/** Alter Function Script **/");
                    builder.AppendLine("");
                    builder.Append(props.Body);

                    Quest.Toad.Editor.EditorForm frm = new Editor.EditorForm();
                    frm.ReceiveSql(builder.ToString().Trim());

                    // A database is preselected only when the call comes from the object palette
                    // and the schema is non-empty.
                    if (sender is Quest.Toad.DatabaseBrowser.ObjectPaletteControl)
                    {
                        string db = ((Quest.Toad.DatabaseBrowser.ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                        if (!string.IsNullOrEmpty(db))
                        {
                            frm.SelectedDatabase = db;
                        }
                    }

                    Quest.Toad.Util.Global.MainForm.AddDocument(frm);
                }
                else
                {
                    var action = ActionManager.GetActionByName("ASE.AlterSAFunctionDEO");
                    Toad.Doe.BaseDoeForm.Alter(action, trls);
                }
            }
        }
	}
}
