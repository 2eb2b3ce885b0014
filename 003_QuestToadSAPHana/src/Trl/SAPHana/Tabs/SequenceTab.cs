/*
 * Creates the property tab of a sequence, using the sequence node's own connection. CreateTrl sets
 * up a SAPHanaShowTrl that runs InitSql.SequenceInformationSql with the sequence's schema and
 * name, and CreateControl shows it as a property view. trl_QueryDone fires after the query and
 * gives each returned column a localized caption.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Util;

using System;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    #region Overview

    public static class SequenceTab
    {
        #region Control/Trl

        public static ITrl CreateTrl(SequenceTrl trl) 
        {
            IConnection conn = trl.Connection;
            SAPHanaShowTrl showTrl = new SAPHanaShowTrl(trl.Location + @"/SEQUENCEINFO", conn, CreateControl);
            showTrl.Name = Global.GetString("Property");
            showTrl.Sql = InitSql.SequenceInformationSql;
            // Sequences are schema-scoped, so the schema from the node's parser comes before the
            // name.
            showTrl.Parameters = new object[] { trl.Parser.Schema, trl.Name };
            showTrl.QueryDone += new EventHandler(trl_QueryDone);
            return showTrl;
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BasePropertyViewControl control = BasePropertyViewControl.CheckControl(trl, oldControl);
            control.Trl = trl;
            return control;
        }

        #endregion

        /// <summary>
        /// This handler only renames captions. It neither hides nor reorders columns, so every
        /// column the query returns stays visible.
        /// </summary>
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            SAPHanaShowTrl trl = sender as SAPHanaShowTrl;
            FastUtil.RenameCaption(trl.FastTable, "SCHEMA_NAME", Global.GetString("Schema Name"));
            FastUtil.RenameCaption(trl.FastTable, "SEQUENCE_NAME", Global.GetString("Sequence Name"));
            FastUtil.RenameCaption(trl.FastTable, "SEQUENCE_OID", Global.GetString("Sequence ID"));
            FastUtil.RenameCaption(trl.FastTable, "START_NUMBER", Global.GetString("Start Number"));
            FastUtil.RenameCaption(trl.FastTable, "MIN_VALUE", Global.GetString("Min Value"));
            FastUtil.RenameCaption(trl.FastTable, "MAX_VALUE", Global.GetString("Max Value"));
            FastUtil.RenameCaption(trl.FastTable, "INCREMENT_BY", Global.GetString("Incerment by"));
            FastUtil.RenameCaption(trl.FastTable, "IS_CYCLED", Global.GetString("Is Cycled"));
            FastUtil.RenameCaption(trl.FastTable, "RESET_BY_QUERY", Global.GetString("Reset by Query"));
            FastUtil.RenameCaption(trl.FastTable, "CACHE_SIZE", Global.GetString("Cache Size"));
        }
    }

    #endregion
}
