/*
 * Generates editor scripts for the selected triggers. One method drops them; the other writes a
 * comment statement for each trigger with placeholder text for the user to replace. Both take the
 * trigger type from the third parser extra field and the schema from the first. Neither runs its
 * script; the user reviews it in the new editor.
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

namespace Quest.Toad.SAP.Actions.SA.Trigger
{
    public sealed class TriggerActions
    {

        public static void DropTrigger(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                string name = trl.Name;
                string type = trl.Parser.Extra[2];
                string schema = trl.Parser.Extra[0];

                builder.DropIQOrSATrigger(name, type, schema);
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

        public static void CommentTrigger(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                string name = trl.Name;
                string type = trl.Parser.Extra[2];
                string schema = trl.Parser.Extra[0];
                // Every trigger gets the same placeholder text, which the user overwrites in the
                // editor before running the batch.
                string comment = "/*Type trigger comment right here!*/";

                builder.CommentIQOrSATrigger(name, type, schema, comment);
            }

            EditorForm form = new EditorForm();

            form.ReceiveSql(builder.ToString());

            // As with dropping, a palette sender with a non-empty schema sets the editor's
            // database.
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
