/*
 * Builds a batch script that drops each selected index and opens it in a new editor for review,
 * without running it. The drop builder gets the index name, the type from the third parser extra
 * field and the schema from the first, so one call handles every index node whatever its type
 * value.
 */
using System;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Gui;
using DevExpress.XtraBars;
using Quest.Toad.SAP.Trl;
using Quest.Toad.Dov;
using System.Windows.Forms;
using Quest.Toad.DatabaseBrowser;

namespace Quest.Toad.SAP.Actions.SA.Index
{
    public sealed class IndexActions
    {

        public static void DropIndex(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                string name = trl.Name;
                string type = trl.Parser.Extra[2];
                string schema = trl.Parser.Extra[0];

                builder.DropIQOrSAIndex(name, type, schema);
            }

            EditorForm form = new EditorForm();

            form.ReceiveSql(builder.ToString());

            // Only a palette sender sets the editor's database, and only when its current schema
            // is non-empty.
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
