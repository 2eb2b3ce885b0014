/*
 * Builds a TRIGGER EVENT script for the selected event nodes, asking the user for parameters once
 * per event. It then opens the script in a new editor and runs it at once. Nodes that are not
 * events are skipped, so a selection without events yields only the header lines.
 */
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.JoinIndex;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Search;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Actions.SA
{
    public sealed class EventActions
    {

        public static void TriggerEvent(object sender, ITrl[] trls)
        {

            SASqlBuilder builder = new SASqlBuilder(Global.CurrentConnection) { Batch = false };

            builder.AppendLine("/** Trigger Event Script **/");
            builder.AppendLine("");
            foreach (ITrl trl in trls)
            {
                if (trl is EventTrl)
                {
                    // The prompt appears once for each event. Blank input gives the statement
                    // without a parameter list, e.g. TRIGGER EVENT ev1; instead of TRIGGER EVENT
                    // ev1 (p=1);.
                    string parms = LineInputForm.Show("Enter Parameters", "Please supply event parameters if applicable.  Example: parm1=value1,parm2=value2,...", "");
                    if (string.IsNullOrEmpty(parms))
                        builder.AppendLine(String.Format("TRIGGER EVENT {0};", trl.Name));
                    else
                        builder.AppendLine(String.Format("TRIGGER EVENT {0} ({1});", trl.Name, parms));
                }
            }

            EditorForm form = new EditorForm();

            // Trim removes the surrounding line breaks, so the editor gets no empty first or last
            // line.
            form.ReceiveSql(builder.ToString().Trim());

            if (sender is ObjectPaletteControl)
            {
                string schema = ((ObjectPaletteControl)sender).CurrentTypeTrl.Parser.Schema;
                if (!string.IsNullOrEmpty(schema))
                    form.SelectedDatabase = schema;
            }

            Global.MainForm.AddDocument(form);
            // Execution comes after AddDocument, so the script runs in an editor that is already
            // shown and already has the database chosen above.
            form.ExecuteSqlScript();
        }

    }
}
