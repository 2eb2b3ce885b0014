/*
 * Builds a batch script that drops each selected text configuration object and opens it in a new
 * editor document without running it. Each object's name comes from its tree node and its schema
 * from the first parser extra field.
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

namespace Quest.Toad.SAP.Actions.SA.ConfigurationObject
{
    public sealed class TextConfigurationObjectActions
    {

        public static void DropConfigurationObject(object sender, ITrl[] trls)
        {
            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = true };


            foreach (ITrl trl in trls)
            {
                string name = trl.Name;
                string schema = trl.Parser.Extra[0];

                builder.DropTextConfigurationObject(name, schema);
            }

            EditorForm form = new EditorForm();

            form.ReceiveSql(builder.ToString());

            // When the action comes from the object palette, the editor's database follows the
            // palette's current schema. An empty schema leaves the editor's default in place.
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
