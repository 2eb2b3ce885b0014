/*
 * Builds a batch script that drops each selected join index and opens it, unrun, in a new editor.
 * The owner comes from the first parser extra field and the name from the node.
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

namespace Quest.Toad.SAP.Actions.SA.JoinIndex
{
    public sealed class JoinIndexActions
    {

        public static void DropJoinIndex(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                string name = trl.Name;
                string owner = trl.Parser.Extra[0];

                builder.DropJoinIndex(name, owner);
            }

            EditorForm form = new EditorForm();

            form.ReceiveSql(builder.ToString());

            // A palette sender with a non-empty current schema also chooses the editor's database.
            // Other senders leave the editor's default.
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
