/*
 * Concrete module-objects grid for DB2. It adds the help topic, wires the grid's actions and
 * double click, and produces the DDL script for the focused member. The static CreateObject,
 * AlterObject and DropObject handlers take the grid as sender and resolve a location object: a new
 * empty one for create, or the first selected row for alter and drop. They then look up an action
 * name from the member type and open the matching editor form. GetNewTrlForType follows the base
 * class's row mapping but leaves the object name empty.
 */
using System;
using Quest.FastData;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Doe.Module;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Module
{
    public sealed class ModuleObjectsTrl : BaseModuleObjectsTrl
    {
        public ModuleObjectsTrl(String trl, IConnection conn)
            : base(trl, conn)
        {
        }

        public override String HelpTopic
        {
            get { return "1003"; }
        }

        protected override void InitControl(MasterScriptGridViewControl control)
        {
            // Sets the invocation point, attaches the extensible action support and routes double
            // clicks to AlterObject. The base Show calls this only for freshly created controls,
            // so the handler is attached once per grid.
            control.InvocationPoint = "DB2.MODULE.OBJECTS";
            new ActionManagement.SimpleExtensible(control, Connection);
            control.GridRowDoubleClick += control_GridDoubleClick;
        }

        private void control_GridDoubleClick(Object sender, EventArgs e)
        {
            // The grid is passed as sender because AlterObject requires it; the click arguments
            // are not used.
            AlterObject(sender, null);
        }

        /// <summary>
        /// Unlike the base row mapping, TYPE is not translated here because objectType already
        /// names a concrete type such as ROWTYPE. CONDITION also gets no SQL state or published
        /// suffix.
        /// </summary>
        private static ITrl GetNewTrlForType(IConnection connection, ITrl moduleTrl, String objectType)
        {
            switch (objectType)
            {
                case "FUNCTION":
                case "PROCEDURE":
                    // The specific name is empty because the routine does not exist yet.
                    String routineTrl = Quest.Toad.DB2.Trl.Subroutine.SubroutineTrl.GetTrlLocation(connection, objectType, moduleTrl.Parser.Schema, String.Empty, null, moduleTrl.Parser.DatabaseObject);
                    return new Quest.Toad.DB2.Trl.Subroutine.SubroutineTrl(routineTrl, connection);
            }

            TrlParser tp = new TrlParser(connection.TypeTrl);

            tp.Type = objectType;
            tp.Schema = moduleTrl.Parser.Schema;
            tp.DatabaseObject = String.Empty;
            tp.Extra = new[] {moduleTrl.Parser.DatabaseObject};

            switch (tp.Type)
            {
                case "ARRAYTYPE":
                    return new Quest.Toad.DB2.Trl.ArrayType.ArrayTypeTrl(tp.Trl, connection);
                case "CURSORTYPE":
                    return new Quest.Toad.DB2.Trl.CursorType.CursorTypeTrl(tp.Trl, connection);
                case "ROWTYPE":
                    return new Quest.Toad.DB2.Trl.RowType.RowTypeTrl(tp.Trl, connection);
                case "ASSOCIATIVEARRAYTYPE":
                    return new Quest.Toad.DB2.Trl.AssociativeArrayType.AssociativeArrayTypeTrl(tp.Trl, connection);
                case "DISTINCTTYPE":
                    return new Quest.Toad.DB2.Trl.DistinctType.DistinctTypeTrl(tp.Trl, connection);
                case "VARIABLE":
                    return new Quest.Toad.DB2.Trl.Variable.VariableTrl(tp.Trl, connection);
                case "CONDITION":
                    return new Quest.Toad.DB2.Trl.Condition.ConditionTrl(tp.Trl, connection);
            }
            return null;
        }

        /// <summary>
        /// Conditions are scripted directly from the row because their CREATE text needs the
        /// published flag and SQL state. Every other member goes through the DDL adapter using the
        /// resolved location's parser.
        /// </summary>
        protected override String GetModuleObjectScript(Object row)
        {
            if (row == null)
            {
                return null;
            }

            try
            {
                FastRow fr = (FastRow)row;

                ITrl tr = GetTrlForRowObject(row);
                if (tr == null)
                {
                    return null;
                }

                if (tr.Parser.Type == "CONDITION")
                {
                    bool published = (String)fr["PUBLISHED"] == "Yes";
                    String conditionName = (String)fr["OBJECTNAME"];
                    String sqlState = (String)fr["CONDSQLSTATE"];
                    // The module is passed as a double-quoted, schema-qualified name, together
                    // with the connection's statement terminator.
                    return DorleRia.Schema.DB2.DBModel.CNS2PairModule_LUW.GetConditionCreateScript(
                        DB2TrlParser.DoubleQuote(Parser.Schema) + "." + DB2TrlParser.DoubleQuote(Parser.DatabaseObject),
                        published,
                        conditionName,
                        sqlState,
                        Connection.StatementTerminator);
                }
                return ScriptGeneration.DDLScriptAdapter.GetDDLScript(Connection, tr.Parser, "DB2", false);
            }
            catch (Exception ex)
            {
                // Any failure is reported through the notification manager, and the grid gets null
                // instead of a script.
                Notification.NotificationManager.Exception(this, ex);

                return null;
            }
        }

        public static void CreateObject(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MasterScriptGridViewControl ctrl = sender as MasterScriptGridViewControl;

            if (ctrl == null)
            {
                return;
            }

            // A null result ends the command without creating anything.
            String objectType = SelectModuleObjectTypeForm.Execute();

            if (objectType == null)
            {
                return;
            }

            // ctrl.Trl is the module location that Show bound to the grid.
            ITrl tr = GetNewTrlForType(ctrl.Connection, ctrl.Trl, objectType);

            if (tr == null)
            {
                return;
            }

            // For example, ROWTYPE with "Create" gives DB2.CreateRowType; an unmapped type gives
            // null, and nothing opens.
            string actionName = GetActionName(objectType, "Create");

            if (actionName != null)
            {
                BaseDoeForm.Create(Toad.ActionManagement.ActionManager.GetActionByName(actionName), tr);
            }
        }

        public static void AlterObject(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MasterScriptGridViewControl ctrl = sender as MasterScriptGridViewControl;

            if (ctrl == null)
            {
                return;
            }

            ITrl[] trls = ctrl.GetDataTrls();

            if (trls == null || trls.Length == 0)
            {
                return;
            }

            // Only the first selected location is used, even when several rows are selected.
            ITrl tr = trls[0];

            string actionName = GetActionName(tr.Parser.Type, "Alter");

            if (actionName != null)
            {
                // Variables open in the controller-supporting form; every other type uses
                // BaseDoeForm.
                switch (tr.Parser.Type)
                {
                    case "VARIABLE":
                        DB2DoeFormWithControllerSupport.Alter(Toad.ActionManagement.ActionManager.GetActionByName(actionName), new[] {tr});
                        break;
                    default:
                        BaseDoeForm.Alter(Toad.ActionManagement.ActionManager.GetActionByName(actionName), new[] {tr});
                        break;
                }
            }
        }
        
        /// <summary>
        /// Inserts actionType into a per-type pattern; for example, PROCEDURE with "Alter" gives
        /// DB2.AlterProcedureLUW. Types with no pattern, TYPE included, return null.
        /// </summary>
        private static String GetActionName(String objectType, String actionType)
        {
            String format;

            switch (objectType)
            {
                case "CURSORTYPE" :
                    format = "DB2.{0}CursorType";
                    break;
                case "ROWTYPE":
                    format = "DB2.{0}RowType";
                    break;
                case "DISTINCTTYPE":
                    format = "DB2.{0}DistinctTypeLUW";
                    break;
                case "ARRAYTYPE":
                    format = "DB2.{0}ArrayTypeLUW";
                    break;
                case "ASSOCIATIVEARRAYTYPE":
                    format = "DB2.{0}AssociativeArrayTypeLUW";
                    break;
                case "VARIABLE":
                    format = "DB2.{0}VariableLUW";
                    break;
                case "PROCEDURE":
                    format = "DB2.{0}ProcedureLUW";
                    break;
                case "FUNCTION":
                    format = "DB2.{0}FunctionLUW";
                    break;
                case "CONDITION":
                    format = "DB2.{0}ConditionLUW";
                    break;
                default:
                    return null;
            }

            return String.Format(format, actionType);
        }


        public static void DropObject(Object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MasterScriptGridViewControl ctrl = sender as MasterScriptGridViewControl;

            if (ctrl == null)
            {
                return;
            }

            ITrl[] trls = ctrl.GetDataTrls();

            if (trls == null || trls.Length == 0)
            {
                return;
            }

            ITrl tr = trls[0];

            String actionName = GetActionName(tr.Parser.Type, "Drop");

            if (actionName != null)
            {
                // The drop action opens through BaseDoeForm.Alter with the first selected
                // location, the same way alter does.
                BaseDoeForm.Alter(Toad.ActionManagement.ActionManager.GetActionByName(actionName), new[] { tr });
            }
        }
    }
}
