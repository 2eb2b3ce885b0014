/*
 * Builds the tabs of a procedure node: a properties view, a parameter grid and a procedure-view
 * node, each queried by the procedure's schema and name. The properties and procedure-view nodes
 * are SAPHanaShowTrl instances shown in CreateControl's property view. The parameter list is a
 * ParameterListTrl whose SQL comes from ProcedureListTrl. trl_QueryDone gives procedure columns
 * readable captions, and trl_ParameterQueryDone reuses it, then adds parameter captions and hides
 * the columns that repeat the procedure's identity.
 */
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Parameter;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Util.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;

using System.Windows.Forms;
using Quest.FastData;

using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public static class ProcedureTab
    {
        #region Overview

        /// <summary>
        /// Shared by the properties and procedure-view nodes. The property view is bound to its
        /// node by setting Trl after CheckControl returns it.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ProcedureTrl procedureTrl, IConnection conn)
        {
            // The PROCEDUREINFO suffix separates this node from the PARAMS and PROCEDUREVIEW nodes
            // under the same procedure location.
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(procedureTrl.Location + @"/PROCEDUREINFO", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.ProcedureInformationSql;
            // Schema first, then procedure name, in the same order as the other schema-scoped
            // tabs.
            showTrl.Parameters = new object[] { procedureTrl.Parser.Schema, procedureTrl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            BaseSqlTrl trl = sender as BaseSqlTrl;
            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "PROCEDURE_NAME", Global.GetString("Procedure Name"));
            FastUtil.RenameCaption(trl.FastTable, "PROCEDURE_OID", Global.GetString("Procedure ID"));
            FastUtil.RenameCaption(trl.FastTable, "OWNER_NAME", Global.GetString("Owner"));
            FastUtil.RenameCaption(trl.FastTable, "PROCEDURE_TYPE", Global.GetString("Language"));
            FastUtil.RenameCaption(trl.FastTable, "DEFAULT_SCHEMA_NAME", Global.GetString("Default Schema"));
            FastUtil.RenameCaption(trl.FastTable, "READ_ONLY", Global.GetString("Read Only"));
        }

        /// <summary>
        /// Calls trl_QueryDone first so the procedure-level captions are applied, then renames the
        /// parameter columns. SCHEMA_NAME, PROCEDURE_NAME and PROCEDURE_OID are hidden last because
        /// the list is already filtered to one procedure, so these columns would only repeat it on
        /// every row.
        /// </summary>
        private static void trl_ParameterQueryDone(object sender, EventArgs e)
        {
            trl_QueryDone(sender, e);
            BaseSqlTrl trl = sender as BaseSqlTrl;
            FastUtil.RenameCaption(trl.FastTable, "PARAMETER_NAME", Global.GetString("Parameter Name"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_TYPE_ID", Global.GetString("Data Type ID"));
            FastUtil.RenameCaption(trl.FastTable, "DATA_TYPE_NAME", Global.GetString("Data Type name"));
            FastUtil.RenameCaption(trl.FastTable, "LENGTH", Global.GetString("Length"));
            FastUtil.RenameCaption(trl.FastTable, "SCALE", Global.GetString("Scale"));
            FastUtil.RenameCaption(trl.FastTable, "POSITION", Global.GetString("Position"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_TYPE_SCHEMA", Global.GetString("Table Type Schema"));
            FastUtil.RenameCaption(trl.FastTable, "TABLE_TYPE_NAME", Global.GetString("Table Type Name"));
            FastUtil.RenameCaption(trl.FastTable, "PARAMETER_TYPE", Global.GetString("Parameter Type"));
            FastUtil.RenameCaption(trl.FastTable, "HAS_DEFAULT_VALUE", Global.GetString("Has Default Value"));
            FastUtil.RenameCaption(trl.FastTable, "IS_NULLABLE", Global.GetString("Is Nullable"));
            FastUtil.HideColumn(trl.FastTable, "SCHEMA_NAME");
            FastUtil.HideColumn(trl.FastTable, "PROCEDURE_NAME");
            FastUtil.HideColumn(trl.FastTable, "PROCEDURE_OID");
        }

        #endregion

        #region Parameters

        /// <summary>
        /// Passes null where PrimaryKeysTab passes CreateConstraintTrl, so this grid is given no
        /// way to build a node from a row.
        /// </summary>
        public static Control CreateParametersControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, null);
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateParametersTrl(ProcedureTrl procedureTrl, IConnection connection)
        {
            // Unlike the other tabs, this node is a ParameterListTrl and receives no control
            // factory in its constructor.
            ParameterListTrl showTrl = new ParameterListTrl(procedureTrl.Location + @"/PARAMS", connection);
            showTrl.Name = Global.GetString("Parameters");
            showTrl.Sql = ProcedureListTrl.SqlListProcedureParameters;
            showTrl.Parameters = new object[] { procedureTrl.Parser.Schema, procedureTrl.Name };
            showTrl.QueryDone += new EventHandler(trl_ParameterQueryDone);
            return showTrl;
        }
        #endregion

        #region SQL View

        /// <summary>
        /// Uses the same property-view control and Properties caption as CreateTrl, but runs
        /// InitSql.ProcedureViewSql and attaches no QueryDone handler. Its columns therefore keep
        /// the names the query returns.
        /// </summary>
        public static ITrl CreateProcedureViewTrl(ProcedureTrl procedureTrl, IConnection conn)
        {
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(procedureTrl.Location + @"/PROCEDUREVIEW", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.ProcedureViewSql;
            showTrl.Parameters = new object[] { procedureTrl.Parser.Schema, procedureTrl.Name };
            return showTrl;
        }
        #endregion
    }
}
