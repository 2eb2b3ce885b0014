/*
 * Collects refresh SQL for each selected statistics object into one script and opens it in a new
 * editor without running it. Objects of other types are skipped.
 */
using System.Text;
using Quest.Toad;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.Trl.SAPHana.Statistic;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.SAPHana.Trl.SAPHana.View;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Actions
{
    /// <summary>
    /// Builds the refresh statements for the selected statistics and opens them in an editor.
    /// </summary>
    public sealed class StatisticsAction
    {

        ///<summary>
        /// Refresh the Stats of the passed objects
        ///</summary>
        public static void RefreshStatistics(object sender, ITrl[] trls)
        {


            StringBuilder statementBuilder = new StringBuilder();
            foreach (ITrl trl in trls) {
                StatisticTrl eachTrl = trl as StatisticTrl;
                if (eachTrl != null) {
                    // Each statement is preceded by a block comment naming the object and is ended
                    // with ";" on its own line ending.
                    statementBuilder.AppendFormat("/** Refresh SQL Statement for: {0}**/\n", eachTrl.Name);
                    statementBuilder.Append(eachTrl.GetRefreshSql());
                    statementBuilder.AppendLine(";");
                }
            }

            // No editor is opened when no statistics object was selected.
            if (statementBuilder.Length > 0) {

                EditorForm newEditorForm = new EditorForm();

                newEditorForm.ReceiveSql(statementBuilder.ToString().Trim());

                // When called from the object palette, the schema of its current type object
                // becomes the editor's selected database, but only if that schema is not empty.
                if (sender is ObjectPaletteControl) {
                    //setting database for new flat script files
                    string database = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                    if (!string.IsNullOrEmpty(database)) {
                        newEditorForm.SelectedDatabase = database;
                    }
                }
                Global.MainForm.AddDocument(newEditorForm);
            }
        }

    }
}
