/*
 * Builds a batch script that drops each selected text index and opens it, unrun, in a new editor.
 * Unlike the parser-based drop actions, the table name and owner come from each node's text index
 * data.
 */
using DevExpress.XtraBars;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.SA.JoinIndex;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;

namespace Quest.Toad.SAP.Actions.SA.TextIndex
{
    public sealed class TextIndexActions
    {

        public static void DropIndex(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                // The cast assumes every selected node is a text index node. Any other node type
                // throws InvalidCastException before an editor is opened.
                Trl.SA.TextIndex.TextIndexTrl textIndexTrl = (Trl.SA.TextIndex.TextIndexTrl)trl;
                string name = textIndexTrl.Name;
                string table = textIndexTrl.TextIndexData.TableName;
                string schema = textIndexTrl.TextIndexData.TableOwner;

                builder.DropTextIndex(name, table, schema);
            }

            EditorForm form = new EditorForm();

            form.ReceiveSql(builder.ToString());

            if (sender is ObjectPaletteControl)
            {
                String schema = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                if (!string.IsNullOrEmpty(schema))
                    form.SelectedDatabase = schema;
            }

            Global.MainForm.AddDocument(form);
        }
    }
}
