/*
 * Builds one batched script that drops the selected engine groups and opens it in a new editor
 * document; the script is not run. The script is built against the current connection. When the
 * call comes from the object palette, the editor is set to that palette's schema.
 */
using Quest.Toad.Trl;
using Quest.Toad.ObjectManipulation;
using Quest.Toad.SAP.Trl.ASE.EngineGroup;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;

namespace Quest.Toad.SAP.Actions.EngineGroup
{
    public sealed class EngineGroupActions
    {
        #region public static void DropEngineGroup(object sender, ITrl[] trls)
        public static void DropEngineGroup(object sender, ITrl[] trls)
        {
            // Both guards return silently, so no editor opens.
            if (sender == null)
            {
                return;
            }

            if (trls == null || trls.Length == 0)
            {
                return;
            }

            AseSqlBuilder aseSqlBuilder = new AseSqlBuilder(Global.CurrentConnection);
            aseSqlBuilder.Batch = true;
            // The foreach casts every element to EngineGroupTrl, so an ITrl of another type throws
            // InvalidCastException; null elements are skipped.
            foreach (EngineGroupTrl trl in trls)
            {
                if (trl != null)
                {
                    string engineGroupName = trl.Name;
                    int engineNumber = trl.EngineGroupData.EngineNumber;
                    aseSqlBuilder.DropEngineGroup(engineGroupName, engineNumber);
                }
            }
            EditorForm form = new EditorForm();
            form.ReceiveSql(aseSqlBuilder.ToString());

            if (sender != null && sender is ObjectPaletteControl)
            {
                string database = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                if (string.IsNullOrEmpty(database) == false)
                {
                    form.SelectedDatabase = database;
                }
            }

            Global.MainForm.AddDocument(form);

        }
        #endregion
    }
}
