/*
 * Builds the properties tab for a trigger: CreateTrl creates an SAPHanaShowTrl that runs the
 * trigger information query, CreateControl supplies the property view, and trl_QueryDone relabels
 * the result columns once the query finishes.
 */
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.FastData;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    class TriggerTab
    {
        #region Public Functions

        public static ITrl CreateTrl(TriggerTrl trigger, IConnection conn)
        {
            // The schema parameter comes from TriggerData.TableSchema rather than from a parser,
            // and the name parameter comes from the trigger itself; the location gets /TRIGGERS
            // appended.
            var trl = new SAPHanaShowTrl(trigger.Location + "/TRIGGERS", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Properties"),
                Sql = InitSql.TriggerInfoSql,
                Parameters = new object[] { trigger.TriggerData.TableSchema, trigger.Name }
            };

            trl.QueryDone += new EventHandler(trl_QueryDone);
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            var trl = (SAPHanaShowTrl)sender;

            // The column names here are spelled in lower case, and Is_Enabled in mixed case. Any
            // change to the query's column aliases must be matched here.
            FastUtil.RenameCaption(trl.FastTable, "trigger_oid", Global.GetString("Trigger ID"));
            FastUtil.RenameCaption(trl.FastTable, "schema_name", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "trigger_name", Global.GetString("Trigger Name"));
            FastUtil.RenameCaption(trl.FastTable, "subject_table_name", Global.GetString("Table Name"));
            FastUtil.RenameCaption(trl.FastTable, "trigger_action_time", Global.GetString("Action Time"));
            FastUtil.RenameCaption(trl.FastTable, "trigger_event", Global.GetString("Trigger Event"));
            FastUtil.RenameCaption(trl.FastTable, "Is_Enabled", Global.GetString("Is Enable"));
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            var propertyControl = BasePropertyViewControl.CheckControl(trl, oldControl);
            propertyControl.Trl = trl;
            return propertyControl;
        }

        #endregion
    }
}
