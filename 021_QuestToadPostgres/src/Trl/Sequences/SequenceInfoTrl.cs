/*
 * Supplies the Properties tab of a sequence. The statement is registered once by InitSql and is
 * keyed by this type and "SequenceInfo". It runs with the sequence's identifying values and is
 * shown in a property view control.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Dov.DD;
using Quest.Toad.Postgres.SQLs;
using Quest.Toad.Postgres.Trl.BaseTrls;
using Quest.Toad.Trl;
using Quest.Toad.Postgres.Trl.Utils;
using Quest.Toad.Util;

using Quest.FastData;
using Quest.Toad.Odbc.Scheme;

namespace Quest.Toad.Postgres.Trl.Sequences
{
    /// <summary>
    /// This tabrl implements the Tab Information for a sequence.
    /// </summary>
    public sealed class SequenceInfoTrl : PgBaseSqlTrl, ITrlShowExtended
    {
        /// <summary>
        /// This shared Sql carries no statement for Postgres until InitSql adds one.
        /// </summary>
        private static Sql SequenceInfo = new Sql(typeof(SequenceInfoTrl), "SequenceInfo", "Get information about a sequence");

        public SequenceInfoTrl(string uri, IConnection conn) : base(uri, conn)
        {
            Sql = SequenceInfo;
            string name = CommonUtils.GetFullName(Parser.Schema, Parser.DatabaseObject);
            // The parameter order must match the placeholders in SequenceInfoSql. The order is the
            // schema-qualified name twice, then the schema, then the bare sequence name.
            Parameters = new object[] { name, name, Parser.Schema, Parser.DatabaseObject };
            // Build up the Trl name
            Name = Global.GetString("Properties");
        }

        public static void InitSql()
        {
            SequenceInfo.Add(SelectStatements.SequenceInfoSql, PostgresProvider.PostgresType, PostgresProvider.MinVersion);
        }

        /// <summary>
        /// Completion is overridden without touching the result table, so the rows are shown as
        /// returned.
        /// </summary>
        protected override void OnQueryDone(object sender)
        {
            FastTable t = FastTable;
        }

        public Control Show(Control previous)
        {
            // CheckControl is given the previous control, which lets an existing property view be
            // reused. The control is then bound to this node.
            var control = BasePropertyViewControl.CheckControl(this, previous);
            control.Trl = this;
            return control;
        }

        public Control Show()
        {
            return Show(null);
        }
    }
}
