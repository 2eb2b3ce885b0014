/*
 * Builds a properties tab for an execution class. CreateTrl makes a ShowTrl that runs the
 * execution-class information query with the class name, and it passes CreateControl to lay out a
 * vertical property view with a single category. When the query reports done, the handler renames
 * the captions of the four result columns that the view lists as fields.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid.Vertical;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.ExecutionClass;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class ExecutionClassTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);

            // Both collections are emptied before anything is added. The view then holds only the
            // General category and these four fields, whatever the given control carried before.
            control.Categories.Clear();
            control.Fields.Clear();

            VerticalGridCategory category = control.Categories.Add(Global.GetString("General"));
            control.DefaultCategory = category;

            // These field keys are the same column keys whose captions trl_QueryDone renames.
            control.Fields.Add("name", category);
            control.Fields.Add("priority", category);
            control.Fields.Add("timeSlice", category);
            control.Fields.Add("engineGroup", category);

            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ExecutionClassTrl execlassTrl, IConnection conn)
        {
            ShowTrl trl = new ShowTrl(execlassTrl.Location + "/EXECUTIONCLASSESINFO", conn, CreateControl);
            // The handler is attached before the trl is returned, so it is already in place when
            // the query raises QueryDone.
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = ExecutionClassTrl.ExecutionClassesInformation;
            trl.Parameters = new object[] { execlassTrl.Name };
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            FastUtil.RenameCaption(trl.FastTable, "name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "priority", Global.GetString("Priority"));
            FastUtil.RenameCaption(trl.FastTable, "timeSlice", Global.GetString("Time slice"));
            FastUtil.RenameCaption(trl.FastTable, "engineGroup", Global.GetString("Engine group"));
        }
    }
}
