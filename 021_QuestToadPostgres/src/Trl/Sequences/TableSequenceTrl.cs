/*
 * Supplies the "Used By" tab of a sequence. It runs a registered query keyed by this type and
 * "SequenceInfo", with the schema-qualified sequence name as its one parameter. The result is
 * shown in a grid. CreateChildTrl turns a grid row into a TableTrl, so each listed table can be
 * opened as a node.
 */
using System;

using Quest.Toad.Db;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Postgres.Trl.Tables;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.Toad.Dov;
using System.Windows.Forms;
using Quest.Toad.Postgres.SQLs;

namespace Quest.Toad.Postgres.Trl.Sequences
{
    public class TableSequenceTrl : PgShowListTrl
    {
        /// <summary>
        /// This static Sql has no Postgres text until InitSql adds SequenceIsUsedIn.
        /// </summary>
        private static Sql SequenceIsUsed = new Sql(typeof(TableSequenceTrl), "SequenceInfo", "Get information about a sequence");

        /// <summary>
        /// The control factory and the row-to-node factory are handed to the base as static
        /// methods. This is why CreateChildTrl gets the parent and row as arguments instead of
        /// using instance state.
        /// </summary>
        public TableSequenceTrl(string location, IConnection connection) : base(location, connection, CreateControl, CreateChildTrl)
        {
            Sql = SequenceIsUsed;
            string name = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);
            Parameters = new object[] { name };
            // Build up the Trl name
            Name = Global.GetString("Used By");
        }

        internal static void InitSql()
        {
            SequenceIsUsed.Add(SelectStatements.SequenceIsUsedIn, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }

        /// <summary>
        /// The empty override leaves the result table exactly as the query returned it.
        /// </summary>
        protected override void OnQueryDone(object sender)
        {
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Passing CreateChildTrl to the grid lets it turn the selected row into a table node.
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateChildTrl);
            control.Trl = trl;
            return control;
        }


        private static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {

            try
            {
                // The parser starts as a copy of the parent's location. Schema and object are then
                // replaced from the row's "Schema" and "Name" columns, Type is switched to TABLE,
                // and Extra is cleared so no tab suffix remains.
                TrlParser tp = new TrlParser(parent);
                tp.Schema = row["Schema"].ToString();
                tp.DatabaseObject = row["Name"].ToString();
                tp.Type = "TABLE";
                tp.Extra = null;

                ITrl trl =new TableTrl(tp.Trl, parent.Connection);
                return trl;
            }
            catch
            {
                // Any exception while reading the row or building the node yields null for that
                // row.
                return null;
            }


        }
    }
}
