/*
 * Builds the Properties tab of a schema: a SAPHanaShowTrl that runs InitSql.SchemaInformationSql
 * for the schema name and shows the result in a property view. No QueryDone handler is attached,
 * so the captions stay as the query's column names.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class SchemaInfoTab
    {
        #region Control

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        #endregion

        public static ITrl CreateTrl(SchemaTrl schema, IConnection conn)
        {
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(schema.Location + @"/SCHEMAINFO", conn, CreateControl);
            showTrl.Name = Global.GetString("Properties");
            showTrl.Sql = InitSql.SchemaInformationSql;
            showTrl.Parameters = new object[] { schema.Name };
            return showTrl;
        }
    }

    #endregion
}
